using System.Collections;

namespace Solrovan.Plugins
{
    /// <summary>
    /// The extenders created for one extension point; Shutdown shuts them all down.
    /// </summary>
    public interface IExtenderSet : IEnumerable
    {
        void Shutdown();
    }
}
