using System.Windows.Input;
using WpfUtils.Notifiers;

namespace WpfUtils.Windows.BaseViewModels.Dialogs
{
    /// <summary>
    /// A selecting dialog: Select closes it with true while CanSelectClick allows; where the
    /// dialog can reset (it was opened with a selection), Reset chooses "none" and closes it with
    /// true.
    /// </summary>
    public abstract class BaseSelectDialogViewModel : BaseWindowViewModel
    {
        protected BaseSelectDialogViewModel(bool can_reset)
        {
            CanReset = can_reset;
            SelectCommand = new RelayCommand(() => Close(true), CanSelectClick);
            ResetCommand = new RelayCommand(Reset, () => CanReset);
            CancelCommand = new RelayCommand(() => Close(false));
        }

        public bool CanReset { get; }

        public ICommand SelectCommand { get; }

        public ICommand ResetCommand { get; }

        public ICommand CancelCommand { get; }

        protected virtual void ResetSelectedItem()
        {
        }

        protected abstract bool CanSelectClick();

        private void Reset()
        {
            ResetSelectedItem();
            Close(true);
        }

        private void Close(bool result)
        {
            if (CurrentWindow != null)
                CurrentWindow.DialogResult = result;
        }
    }
}
