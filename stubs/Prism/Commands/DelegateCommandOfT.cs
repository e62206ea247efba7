// Stand-in for Prism 4's Microsoft.Practices.Prism.Commands.DelegateCommand<T>: a command that
// passes its parameter to an action, enabled while an optional condition on it holds.
using System;

namespace Microsoft.Practices.Prism.Commands
{
    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> executeMethod)
            : this(executeMethod, null)
        {
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            if (executeMethod == null)
                throw new ArgumentNullException("executeMethod");
            _execute = executeMethod;
            _canExecute = canExecuteMethod;
        }

        public bool CanExecute(T parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(T parameter)
        {
            _execute(parameter);
        }

        protected override bool CanExecuteParameter(object parameter)
        {
            return CanExecute((T)parameter);
        }

        protected override void ExecuteParameter(object parameter)
        {
            Execute((T)parameter);
        }
    }
}
