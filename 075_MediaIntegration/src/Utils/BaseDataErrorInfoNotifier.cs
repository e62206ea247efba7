using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CommonUtils;
using FluentValidation;

namespace MediaIntegration.Utils
{
    /// <summary>
    /// A view model that reports the errors its validator finds, by property; setters announce
    /// that a property's errors may have changed.
    /// </summary>
    public abstract class BaseDataErrorInfoNotifier : BaseNotifier, INotifyDataErrorInfo
    {
        private readonly DataErrors _errors;

        protected BaseDataErrorInfoNotifier(IValidator validator)
        {
            _errors = new DataErrors(this, validator);
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasErrors => _errors.HasErrors;

        public string GetAllErrors => _errors.AllErrors;

        public IEnumerable GetErrors(string property_name) => _errors.GetErrors(property_name);

        protected void OnErrorsChanged([CallerMemberName] string property_name = null)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(property_name));
        }
    }
}
