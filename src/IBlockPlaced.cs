public interface IBlockPlaced
{
    /// <summary>
    /// Called when a block finishes placement, on it and its active children.
    /// </summary>
    void OnBlockPlacedInterface();
}
