namespace MdbHistoryBrowser.Models
{
    /// <summary>
    /// The action of a history row, stored as its OP_Code (a byte): 2 is an insert, as 013's
    /// history viewer reads it. ph_updated and ph_deleted share OP_Code 0 in the table (a deletion
    /// is an update of "Deleted" to 1); attr_deleted (3) and attr_inserted (4) in one group make
    /// attrs_changed. The values past the OP_Codes are the ones the browser makes itself.
    /// </summary>
    public enum PH_HISTORY_ACTION : byte
    {
        ph_updated = 0,
        ph_destroyed = 1,
        ph_inserted = 2,
        attr_deleted = 3,
        attr_inserted = 4,
        ph_deleted = 5,
        attrs_changed = 6,
        ph_moved_to_trash = 7,
    }
}
