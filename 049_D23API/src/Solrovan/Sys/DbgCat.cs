namespace Solrovan.Sys
{
    /// <summary>
    /// Log ids (the first argument of DebugLog.DoDbgLog).
    /// </summary>
    public static class DbgCat
    {
        public const string MAIN = "MAIN";
    }
}
