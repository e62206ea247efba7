/*
 * Sync event kinds, stored as integers; None is 0 and ContractorSync is 1.
 */
namespace MediaPlanner.ObjectModel
{
    public enum SyncEventType
    {
        None,
        ContractorSync
    }
}
