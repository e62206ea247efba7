/*
 * Base class for the configurator's dialog view models. It tracks whether anything has been
 * edited, keeps a per-property table of error messages exposed through IDataErrorInfo, and enables
 * OK only once something has changed and no error is left. Derived view models add errors to
 * DataErrors from their setters and can register extra checks in _validatationMethodsGroup, which
 * run each time OK's availability is evaluated.
 */
namespace MatrixConfigurator.ViewModel.System
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Linq;
    using Microsoft.Practices.Prism.Commands;
    using Solrovan;
    using Solrovan.Practices.Prism.Extender.View;
    using Solrovan.Practices.Prism.Extender.ViewModel;
    using ViewModel;

    public abstract class MatrixDialogViewModel : DialogViewModelPosition, IDataErrorInfo
    {
        protected bool _isChanged;
        /// <summary>
        /// Optional extra checks run by _canExecuteOkCommand. They report problems only by writing
        /// to DataErrors.
        /// </summary>
        protected Action[] _validatationMethodsGroup;
        private bool _isEnabled = true;

        protected MatrixDialogViewModel(IDialogWindow view, IValueContainer confNode)
            : base(view, confNode)
        {
        }

        /// <summary>
        /// Inverse of IsEnabled: setting IsEdit to true makes IsEnabled false.
        /// </summary>
        public bool IsEdit
        {
            get { return !IsEnabled; }
            set { _isEnabled = !value; }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
        }

        /// <summary>
        /// Переопределённый метод ивента NotificationObject.PropertyChanged
        /// </summary>
        /// <param name="propertyName"></param>
        protected override void RaisePropertyChanged(string propertyName)
        {
            // The first property change marks the dialog as changed and refreshes OK once; later
            // changes only raise the notification.
            if (!_isChanged)
            {
                _isChanged = true;
                OkCommand.RaiseCanExecuteChanged();
            }
            base.RaisePropertyChanged(propertyName);
        }

        protected bool _canExecuteOkCommand()
        {
            // An unchanged dialog always returns false here.
            if (!_isChanged)
                return _isChanged;
            if (DataErrors.Any())
                return false;
            // The extra checks run only after existing errors have already failed the test, and
            // the final result reflects any errors they add.
            if (null != _validatationMethodsGroup)
            {
                // Выполняем заложенные методы для проверки
                foreach (var method in _validatationMethodsGroup)
                    method();
            }
            return !DataErrors.Any();
        }

        public override DelegateCommand OkCommand
        {
            get
            {
                if (_okCommand == null)
                    _okCommand = new DelegateCommand(() => CloseWindow(true), () => _canExecuteOkCommand());
                return _okCommand;
            }
        }
        /// <summary>
        /// Обязательный к реализации метод интерфейса IDataErrorInfo
        /// </summary>
        public virtual string Error { get { return string.Empty; } }

        private Dictionary<string, string> _dataErrors;

        protected Dictionary<string, string> DataErrors
        {
            get { return _dataErrors ?? (_dataErrors = new Dictionary<string, string>()); }
        }

        /// <summary>
        /// Обязательный к реализации метод интерфейса IDataErrorInfo
        /// </summary>
        public string this[string columnName]
        {
            get
            {
               // Returns null when a property has no error, which IDataErrorInfo bindings treat as
               // valid.
               return DataErrors.ContainsKey(columnName) ? DataErrors[columnName] : null;
            }
        }
    }
}
