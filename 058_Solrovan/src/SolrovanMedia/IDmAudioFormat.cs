using System;

namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// Audio stream format; it holds a native format block, so it must be disposed.
    /// </summary>
    public interface IDmAudioFormat : IDmFormat, IDisposable
    {
        object FormatId { get; }
        int SamplesPerSec { get; }
        int Channels { get; }
        int BitsPerSample { get; }
        AudioSampleTypes SampleType { get; }
    }
}
