/*
 * Descriptive fields shared by applications and components; only Name is read-only.
 */
namespace Solrovan.ConfigurationManager.Interfaces
{
    public interface IMetaData
    {
        string Version { get; set; }
        string Name { get; }
        string Description { get; set; }
        string HelpUri { get; set; }
    }
}
