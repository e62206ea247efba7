using Solrovan;
using Solrovan.Actions;

namespace D3API.Common.Action
{
    /// <summary>
    /// Base of an action that is its own description: its id, title and description are given
    /// when it is made; CanDo and Do are the action's own.
    /// </summary>
    public abstract class ActionWithDescription : IAction, IActionDescription, IDescription
    {
        protected ActionWithDescription(string uid, string title, string description)
        {
            UID = uid;
            Title = title;
            Description = description;
        }

        public string UID { get; private set; }
        public string Title { get; private set; }
        public string Description { get; private set; }

        public IActionDescription Info
        {
            get { return this; }
        }

        public abstract bool CanDo(object target, object arguments);
        public abstract void Do(object target, object arguments);
    }
}
