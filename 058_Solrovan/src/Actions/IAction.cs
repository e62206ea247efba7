namespace Solrovan.Actions
{
    /// <summary>
    /// A command that an extender offers for a target object.
    /// </summary>
    public interface IAction
    {
        IActionDescription Info { get; }
        bool CanDo(object target, object arguments);
        void Do(object target, object arguments);
    }
}
