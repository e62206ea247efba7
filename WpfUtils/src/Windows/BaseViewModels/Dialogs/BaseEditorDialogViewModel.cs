using System.Windows.Input;
using WpfUtils.Notifiers;

namespace WpfUtils.Windows.BaseViewModels.Dialogs
{
    /// <summary>
    /// An editor dialog: the model is copied to the view model, and on OK the view model is checked
    /// and written back; only then does the dialog close with true.
    /// </summary>
    public abstract class BaseEditorDialogViewModel : BaseWindowViewModel
    {
        protected BaseEditorDialogViewModel()
        {
            OkCommand = new RelayCommand(Ok);
            CancelCommand = new RelayCommand(Cancel);
        }

        public ICommand OkCommand { get; }

        public ICommand CancelCommand { get; }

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
