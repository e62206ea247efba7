namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// Collects what sample detectors find.
    /// </summary>
    public interface IDmSampleDetectResult
    {
        void AddLog(string description);
        void DefectDetected(IDmSampleDetectDefect defect);
    }
}
