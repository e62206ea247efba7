using System;

namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// Data of one stream inside a media sample; the raw pointer is valid while the sample lives.
    /// </summary>
    public interface IDmBuffer
    {
        int DataSize { get; }
        IntPtr GetRawData();
        IDmStreamInfo StreamInfo { get; }
    }
}
