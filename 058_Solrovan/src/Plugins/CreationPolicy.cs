namespace Solrovan.Plugins
{
    /// <summary>
    /// Whether an export is created once (Shared, Singleton) or on each import (Any).
    /// </summary>
    public enum CreationPolicy
    {
        Any,
        Shared,
        Singleton,
    }
}
