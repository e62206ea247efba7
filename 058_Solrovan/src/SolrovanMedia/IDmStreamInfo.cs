namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// Format and information of one stream of a media source, destination or device.
    /// </summary>
    public interface IDmStreamInfo
    {
        IDmFormat Format { get; }
        IDmInfo Info { get; }
    }
}
