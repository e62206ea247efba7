/*
 * Base for one tab of a tabbed editor dialog: it holds a header fixed at construction and exposes
 * the protected load, check and save steps publicly, so a parent view model can drive each tab.
 */
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace PodCasts.Settings.ViewModels
{
    public abstract class BaseTabEditorDialogViewModel : BaseEditorDialogViewModel
    {
        public string TabHeader { get; }

        protected BaseTabEditorDialogViewModel(string tab_header)
        {
            TabHeader = tab_header;
        }

        public void TabModelToViewModel()
        {
            ModelToViewModel();
        }

        public bool TabCheckViewModel()
        {
            return CheckViewModel();
        }

        public bool TabViewModelToModel()
        {
            return ViewModelToModel();
        }
    }
}
