namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// How a module is reached, stored as its number: over the host event bus. The caption manager
    /// reads the addresses in use under the name Working.
    /// </summary>
    public enum ModuleAddressType
    {
        SolrovanEvt,
        Working = SolrovanEvt
    }
}
