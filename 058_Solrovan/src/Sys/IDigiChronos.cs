namespace Solrovan.Sys
{
    /// <summary>
    /// The host's timing service: calls each registered scheduler's items at their time.
    /// </summary>
    public interface IDigiChronos
    {
        void AddScheduler(ImScheduler scheduler);
        void RemoveScheduler(string id);
        void RefreshScheduler(string id);
    }
}
