/// <summary>
/// The menus CanvasHelper tracks; None means no menu is open.
/// </summary>
public enum MenuType
{
    None,
    TradingPost,
    Wardrobe
}
