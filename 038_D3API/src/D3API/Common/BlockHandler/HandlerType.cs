namespace D3API.Common.BlockHandler
{
    /// <summary>
    /// What a block's handlers work on: the block's elements, or the songs of containers
    /// (elements flagged TypeCmd2.CONTAINER_SONG).
    /// </summary>
    public enum HandlerType
    {
        Block = 0,
        Containers = 1,
    }
}
