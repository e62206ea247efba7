namespace Solrovan.Actions
{
    /// <summary>
    /// An action that reports its progress and can be cancelled through the callback.
    /// </summary>
    public interface IProgressiveAction : IAction
    {
        void DoProgressive(object target, object arguments, IProgressCallback callback);
    }
}
