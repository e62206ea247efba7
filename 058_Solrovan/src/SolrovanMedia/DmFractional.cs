namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// Length of one time tick in seconds, as the fraction Num/Den (e.g. 1/44100).
    /// </summary>
    public struct DmFractional
    {
        public int Num;
        public int Den;
    }
}
