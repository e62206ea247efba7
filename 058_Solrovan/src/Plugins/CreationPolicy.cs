namespace Solrovan.Plugins
{
    /// <summary>
    /// Whether an export is created once (Singleton) or on each import.
    /// </summary>
    public enum CreationPolicy
    {
        Any,
        Shared,
        Singleton,
    }
}
