/*
 * Declares an empty plug-in class with a parameterless constructor.
 */
namespace Solrovan.Plugins
{
    public class ExternalPlugin
    {
        public ExternalPlugin()
        {
        }
    }
}
