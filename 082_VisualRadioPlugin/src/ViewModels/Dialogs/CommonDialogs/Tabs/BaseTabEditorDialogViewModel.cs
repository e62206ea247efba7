/*
 * Base for one tab of an editor dialog. It holds the tab's header text and two flags, error and
 * changes, that raise a notification only when their value really changes. It also exposes the
 * dialog base's protected load, check and save steps as public calls, so an owning dialog can run
 * them tab by tab.
 */
using VisualRadioPlugin.Utils;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs
{
    public abstract class BaseTabEditorDialogViewModel : BaseEditorDialogViewModel
    {
        private bool _hasChanges;

        private bool _hasError;


        public string TabHeader { get; }

        public bool HasError
        {
            get => _hasError;
            set
            {
                if (value == _hasError) return;
                _hasError = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Virtual so a tab can report changes from child view models instead of the stored flag.
        /// </summary>
        public virtual bool HasChanges
        {
            get => _hasChanges;
            set
            {
                if (value == _hasChanges) return;
                _hasChanges = value;
                OnPropertyChanged();
            }
        }

        protected BaseTabEditorDialogViewModel(string tab_header)
        {
            TabHeader = tab_header;
        }

        public void TabModelToViewModel() => ModelToViewModel();
        public bool TabCheckViewModel() => CheckViewModel();
        public bool TabViewModelToModel() => ViewModelToModel();
    }
}
