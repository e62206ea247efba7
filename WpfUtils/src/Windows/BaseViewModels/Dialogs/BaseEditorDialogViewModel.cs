using System.Windows.Input;
using WpfUtils.Notifiers;

namespace WpfUtils.Windows.BaseViewModels.Dialogs
{
    /// <summary>
    /// An editing dialog: OK is allowed while CheckViewModel passes, and closes the dialog with
    /// true once ViewModelToModel has written the edits.
    /// </summary>
    public abstract class BaseEditorDialogViewModel : BaseDialogViewModel
    {
        protected BaseEditorDialogViewModel()
        {
            OkCommand = new RelayCommand(OkClick, CheckViewModel);
        }

        public ICommand OkCommand { get; }

        protected abstract void ModelToViewModel();

        protected abstract bool CheckViewModel();

        protected abstract bool ViewModelToModel();

        private void OkClick()
        {
            if (ViewModelToModel())
                Close(true);
        }
    }
}
