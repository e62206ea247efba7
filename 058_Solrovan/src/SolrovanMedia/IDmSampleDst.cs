using System;
using System.Collections.Generic;

namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// Destination of media samples, e.g. a media file being written.
    /// </summary>
    public interface IDmSampleDst : IDisposable
    {
        List<IDmStreamInfo> Streams { get; }
        bool AddStream(IDmFormat format, IDmInfo info);
        bool Start();
        void SetMediaSample(IDmSample ms);
    }
}
