using System.Collections.Generic;

namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// Description of an audio device: its id, whether it records or plays, and its media types.
    /// </summary>
    public interface IDmDeviceInfo
    {
        string Id { get; }
        bool IsRecorder { get; }
        List<EDmType> MediaTypes { get; }
    }
}
