namespace Solrovan.AirSchedule
{
    /// <summary>
    /// Behaviour of a schedule block, stored as its int value in the native block. A null
    /// behaviour in ISchedule.FindBlock is passed to the host as -1 (any).
    /// </summary>
    public enum EBlockBehaviour
    {
        BeforeInBlock = 0,
        BLOCK_BEHAV_JINGLE_FOR_MUSIC = 1,
    }
}
