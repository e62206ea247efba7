/*
 * Wraps a delegate as a WPF ICommand, with an optional predicate that decides whether the command
 * can run.
 */
using System;
using System.Windows.Input;

namespace MdbImportFromFileExtender.ViewModels
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        /// <summary>
        /// When this is null, CanExecute always returns true.
        /// </summary>
        private readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute) : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers go to CommandManager.RequerySuggested, so WPF asks CanExecute again
            // whenever it re-evaluates commands; the command never raises the event itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
