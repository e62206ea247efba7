namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// Kind of media a stream or device carries.
    /// </summary>
    public enum EDmType
    {
        Audio,

        // Name other parts use for Audio
        AT_AUDIO = Audio
    }
}
