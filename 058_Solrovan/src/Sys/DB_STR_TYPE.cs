namespace Solrovan.Sys
{
    /// <summary>
    /// Which database connection string MdbEngine.GetDbConnectionString returns.
    /// </summary>
    public enum DB_STR_TYPE
    {
        MDB,
        ACTUAL_DB_STR,
        DST_IN_USE,
        DS_DB_READ,
        DDBWriter,
        ODBC,
        CONFIG,
        cfgstrAdmins,
        DB_STR_OFFIS,
        DB_STR_D3SHARED,
        DB_STR_TYPE_D3NPF,
        MEDIASERVERDB,
        DT_CAMERA_CONTROL,
        BROADCASTBL
    }
}
