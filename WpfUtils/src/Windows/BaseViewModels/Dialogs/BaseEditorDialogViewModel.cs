using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using WpfUtils.Notifiers;

namespace WpfUtils.Windows.BaseViewModels.Dialogs
{
    /// <summary>
    /// An editor dialog: the model is copied to the view model, and on OK the view model is checked
    /// and written back; only then does the dialog close with true.
    /// </summary>
    public abstract class BaseEditorDialogViewModel : BaseWindowViewModel, INotifyDataErrorInfo
    {
        protected BaseEditorDialogViewModel()
        {
            OkCommand = new RelayCommand(Ok);
            CancelCommand = new RelayCommand(Cancel);
        }

        public ICommand OkCommand { get; }

        public ICommand CancelCommand { get; }

        /// <summary>
        /// The errors of each property that the editor's checks found (the view shows them).
        /// </summary>
        protected Dictionary<string, List<string>> PropertiesErrors { get; } = new Dictionary<string, List<string>>();

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasErrors => PropertiesErrors.Values.Any(errors => errors != null && errors.Count > 0);

        public IEnumerable GetErrors(string property_name)
        {
            List<string> errors;
            return property_name != null && PropertiesErrors.TryGetValue(property_name, out errors) ? errors : null;
        }

        protected void OnErrorsChanged(string property_name)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(property_name));
        }

        /// <summary>
        /// Whether the window may close now; an editor with unsaved changes asks the user.
        /// </summary>
        public virtual bool CanCloseWindow => true;

        protected abstract void ModelToViewModel();

        protected abstract bool CheckViewModel();

        protected abstract bool ViewModelToModel();

        private void Ok()
        {
            if (!CheckViewModel() || !ViewModelToModel())
                return;

            if (CurrentWindow != null)
                CurrentWindow.DialogResult = true;
        }

        private void Cancel()
        {
            if (CurrentWindow != null)
                CurrentWindow.DialogResult = false;
        }
    }
}
