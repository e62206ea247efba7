using System;
using System.Collections.Generic;

namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// An opened audio device; while started it hands each sample to its processors.
    /// </summary>
    public interface IDmDevice : IDisposable
    {
        List<IDmStreamInfo> Streams { get; }
        bool SetStreamFormat(int stream_index, IDmFormat format);
        bool IsStarted { get; }
        bool Start();
        void Stop();
        void AddProcessor(IDmSampleProcessor processor);
        void DelProcessor(IDmSampleProcessor processor);
    }
}
