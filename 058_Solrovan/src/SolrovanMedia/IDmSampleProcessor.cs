namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// Receives the samples of a device or a file, between Start and Stop.
    /// </summary>
    public interface IDmSampleProcessor
    {
        void Start();
        void SetMediaSample(IDmSample ms);
        void Stop();
    }
}
