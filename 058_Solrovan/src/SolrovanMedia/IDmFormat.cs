namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// Format of a media stream; an audio stream's format is an IDmAudioFormat.
    /// </summary>
    public interface IDmFormat
    {
        EDmType Type { get; }
    }
}
