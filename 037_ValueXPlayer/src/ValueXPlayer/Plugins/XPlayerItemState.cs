namespace ValueXPlayer.Plugins
{
    /// <summary>
    /// Enum describing XPlayer item states 
    /// </summary>
    public enum XPlayerItemState
    {
        Loaded,
        Playing,
        Finished,
    }
}
