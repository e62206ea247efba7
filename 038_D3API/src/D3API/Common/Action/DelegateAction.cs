using System;
using Solrovan.Actions;

namespace D3API.Common.Action
{
    /// <summary>
    /// An action made of delegates: an optional check, the work, and an optional creator of the
    /// argument object that a caller fills in and hands to Do.
    /// </summary>
    public class DelegateAction : IAction, IActionDescription
    {
        private readonly Func<IAction, object, object, bool> _canDo;
        private readonly Action<IAction, object, object> _do;
        private readonly Func<IAction, ICloneable> _createArgs;

        public DelegateAction(Func<IAction, object, object, bool> can_do, Action<IAction, object, object> do_action,
            Func<IAction, ICloneable> create_args, string uid, string title, string description)
        {
            _canDo = can_do;
            _do = do_action;
            _createArgs = create_args;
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

        /// <summary>
        /// Without a check the action can always be done.
        /// </summary>
        public bool CanDo(object target, object arguments)
        {
            return _canDo == null || _canDo(this, target, arguments);
        }

        public void Do(object target, object arguments)
        {
            _do(this, target, arguments);
        }

        /// <summary>
        /// A new argument object for this action, or null when it takes none.
        /// </summary>
        public ICloneable CreateArgObject()
        {
            return _createArgs == null ? null : _createArgs(this);
        }
    }
}
