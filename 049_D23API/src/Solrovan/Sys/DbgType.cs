namespace Solrovan.Sys
{
    /// <summary>
    /// Log sub ids (the second argument of DebugLog.DoDbgLog).
    /// </summary>
    public static class DbgType
    {
        public const string PLUGINS = "PLUGINS";
    }
}
