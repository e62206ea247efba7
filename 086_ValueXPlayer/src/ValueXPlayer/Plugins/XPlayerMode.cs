namespace ValueXPlayer.Plugins
{
    /// <summary>
    /// режим работы X-плеера: the MODE value of the player's PARAMS notification (0 no automation,
    /// 1 automation, 2 live; UNKNOWN, UInt32.MaxValue, reads as -1), and NoConnection while the
    /// player does not answer.
    /// </summary>
    public enum XPlayerMode
    {
        NoConnection = -1,
        Manual = 0,
        Auto = 1,
        Live = 2
    }
}
