namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// Sample processor that looks for defects and reports them to Result.
    /// </summary>
    public interface IDmSampleDetector : IDmSampleProcessor
    {
        IDmSampleDetectResult Result { get; set; }
    }
}
