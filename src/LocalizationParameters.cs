/// <summary>
/// Values that a term with parameters puts in place of its {itemX}.
/// </summary>
public static class LocalizationParameters
{
    public static string itemX;
}
