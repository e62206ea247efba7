namespace Solrovan.Db
{
    /// <summary>
    /// Log ids of the host's debug log.
    /// </summary>
    public static class DbLog
    {
        public const string MAIN = "MAIN";
    }
}
