namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// Extra information about a media stream; it has no members.
    /// </summary>
    public interface IDmInfo
    {
    }
}
