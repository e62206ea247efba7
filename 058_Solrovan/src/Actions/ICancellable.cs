namespace Solrovan.Actions
{
    public interface ICancellable
    {
        void Cancel();
        bool IsCancelRequested { get; }
    }
}
