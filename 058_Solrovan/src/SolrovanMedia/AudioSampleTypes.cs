namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// Sample encoding of an audio format; anything other than Float is integer PCM.
    /// </summary>
    public enum AudioSampleTypes
    {
        Float
    }
}
