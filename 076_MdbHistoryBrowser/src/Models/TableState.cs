namespace MdbHistoryBrowser.Models
{
    /// <summary>
    /// Result of the history table check (the components row 'mdb.ph_history', version 4 or newer).
    /// </summary>
    public enum TableState
    {
        OK,
        Ok = OK,
        ConnectionNotExists,
        TableNotExists,
        NeedUpdates,
    }
}
