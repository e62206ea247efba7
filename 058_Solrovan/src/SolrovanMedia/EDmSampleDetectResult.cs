namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// Verdict of a sample detector on one defect.
    /// </summary>
    public enum EDmSampleDetectResult
    {
        Fail
    }
}
