// Stand-in for Prism 4's Microsoft.Practices.Prism.Commands.DelegateCommandBase: the common base of
// DelegateCommand and DelegateCommand<T>, with the members the program calls.
using System;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Tells the bound controls to ask CanExecute again.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecuteParameter(parameter);
        }

        void ICommand.Execute(object parameter)
        {
            ExecuteParameter(parameter);
        }

        protected abstract bool CanExecuteParameter(object parameter);

        protected abstract void ExecuteParameter(object parameter);
    }
}
