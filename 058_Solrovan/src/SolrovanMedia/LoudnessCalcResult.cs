namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// Outcome of a loudness calculation; Result is null when there is no data for the interval.
    /// </summary>
    public class LoudnessCalcResult
    {
        public bool IsSuccess { get; set; }
        public double? Result { get; set; }
        public string ErrMsg { get; set; }
    }
}
