using System;
using System.Collections.Generic;

namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// Source of media samples, e.g. an opened media file.
    /// </summary>
    public interface IDmSampleSrc : IDisposable
    {
        List<IDmStreamInfo> Streams { get; }
        DmTime Duration { get; }

        /// <summary>
        /// Fills the sample at its AudioPosition for its AudioDuration; false when nothing is left.
        /// </summary>
        bool GetMediaSample(IDmSample sample);
    }
}
