using System.Collections.Generic;

namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// A piece of media: its position and length, and one buffer per stream.
    /// </summary>
    public interface IDmSample
    {
        DmTime AudioPosition { get; set; }
        DmTime AudioDuration { get; set; }
        List<IDmBuffer> Buffers { get; }
    }
}
