namespace RouterManualControl
{
    /// <summary>
    /// Matrix notices a window queues for its UI timer (MatrixStateQueue).
    /// </summary>
    public enum MatrixQueueState
    {
        Connected,
        Disconnected,
        ConfigLoaded,
        PflItemsLoaded,
        LayoutItemsLoaded,
        ItemsLoaded,
        IndicatorSettings,
    }
}
