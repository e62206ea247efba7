using Solrovan.Sys;

namespace Solrovan
{
    /// <summary>
    /// The host's services as instances (the static facades' implementations).
    /// </summary>
    public static class ServiceLocator
    {
        public static IMdbEngine MdbEngine
        {
            get { return SolrovanEnvironment.MdbEngineImpl; }
        }
    }
}
