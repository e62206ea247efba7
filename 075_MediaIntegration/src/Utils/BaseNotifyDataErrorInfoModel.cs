using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CommonUtils.ModelProviders;
using FluentValidation;

namespace MediaIntegration.Utils
{
    /// <summary>
    /// A model (id, state for saving, change notification) that reports the errors its validator
    /// finds, by property.
    /// </summary>
    public abstract class BaseNotifyDataErrorInfoModel : BaseModel, INotifyDataErrorInfo
    {
        private readonly DataErrors _errors;

        protected BaseNotifyDataErrorInfoModel(IValidator validator)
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
