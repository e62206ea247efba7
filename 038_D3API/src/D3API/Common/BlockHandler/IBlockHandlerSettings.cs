namespace D3API.Common.BlockHandler
{
    /// <summary>
    /// Arguments of a block handler that follow the handler type of the block they are set for.
    /// </summary>
    public interface IBlockHandlerSettings
    {
        HandlerType HandlerType { get; set; }
    }
}
