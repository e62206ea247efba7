/*
 * Adds the component's type and module name to its metadata and timestamps.
 */
using Solrovan.ConfigurationManager.Interfaces;


namespace Solrovan.ConfigurationManager.Interfaces
{
    public interface IComponent : IMetaData, IModification
    {
        string ComponentType { get; }
        string ModuleName { get; }

    }
}
