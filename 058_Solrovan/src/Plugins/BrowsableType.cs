namespace Solrovan.Plugins
{
    /// <summary>
    /// Whether a component is shown in the host's lists; Default when its class does not say.
    /// </summary>
    public enum BrowsableType
    {
        Default,
        Yes,
        No,
    }
}
