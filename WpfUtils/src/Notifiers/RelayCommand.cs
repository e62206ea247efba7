using System;
using System.Windows.Input;

namespace WpfUtils.Notifiers
{
    /// <summary>
    /// A command that runs a delegate, with or without the command parameter, and asks a predicate
    /// whether it can run; WPF re-asks on its requery events.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        public RelayCommand(Action execute, Func<bool> can_execute = null)
            : this(_ => execute(), can_execute == null ? (Func<object, bool>)null : _ => can_execute())
        {
        }

        public RelayCommand(Action<object> execute, Func<object, bool> can_execute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = can_execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
