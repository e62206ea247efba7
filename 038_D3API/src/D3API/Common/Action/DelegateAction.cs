using System;
using System.Collections.Generic;
using System.Linq;
using Solrovan;
using Solrovan.Actions;

namespace D3API.Common.Action
{
    /// <summary>
    /// An action made of delegates: whether it can run (none: always), the work (plain, or with a
    /// progress callback) and the creation of its arguments object. The work method's
    /// [Requirement] attributes (e.g. ("Thread", "Main")) are the action's requirements.
    /// </summary>
    public class DelegateAction : IProgressiveAction, IActionDescription, IActionWithArgs, IRequirementSource
    {
        private readonly Func<IAction, object, object, bool> _canDo;
        private readonly Action<IAction, object, object> _do;
        private readonly Action<IAction, object, object, IProgressCallback> _doProgressive;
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

        public DelegateAction(Func<IAction, object, object, bool> can_do, Action<IAction, object, object, IProgressCallback> do_action,
            Func<IAction, ICloneable> create_args, string uid, string title, string description)
            : this(can_do, (Action<IAction, object, object>)null, create_args, uid, title, description)
        {
            _doProgressive = do_action;
        }

        public DelegateAction(Action<IAction, object, object> do_action, string uid, string title, string description)
            : this(null, do_action, null, uid, title, description)
        {
        }

        public IActionDescription Info
        {
            get { return this; }
        }

        public string UID { get; private set; }
        public string Title { get; private set; }
        public string Description { get; private set; }

        public bool CanDo(object target, object arguments)
        {
            return _canDo == null || _canDo(this, target, arguments);
        }

        /// <summary>
        /// A progressive work method run this way gets a callback that reports nowhere.
        /// </summary>
        public void Do(object target, object arguments)
        {
            if (_do != null)
                _do(this, target, arguments);
            else
                _doProgressive(this, target, arguments, new ProgressCallbackProxy(null));
        }

        public void DoProgressive(object target, object arguments, IProgressCallback callback)
        {
            if (_doProgressive != null)
                _doProgressive(this, target, arguments, callback);
            else
                _do(this, target, arguments);
        }

        /// <summary>
        /// A new arguments object, or null for an action without arguments.
        /// </summary>
        public ICloneable CreateArgObject()
        {
            return _createArgs == null ? null : _createArgs(this);
        }

        public IEnumerable<Requirement> Requirements
        {
            get
            {
                Delegate work = (Delegate)_do ?? _doProgressive;
                return work.Method.GetCustomAttributes(typeof(Requirement), true).Cast<Requirement>().ToList();
            }
        }
    }
}
