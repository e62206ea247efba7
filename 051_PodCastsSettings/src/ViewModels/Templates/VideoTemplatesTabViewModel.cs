/*
 * Manages the list of video templates for the templates tab. It edits the collection it is given,
 * so adds, renames, deletions and clip path changes land in the caller's collection at once. Edit,
 * Delete and the four clip commands are enabled only while a template is selected. After loading
 * or after a deletion, the selection moves to the template whose name sorts first. Names are
 * entered through a string dialog that treats blank input as invalid, and clip paths come from a
 * video file picker and can be cleared after confirmation.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PodCasts.Settings.Models.Common;
using PodCasts.Settings.Models.Templates;
using PodCasts.Settings.Properties;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels.Dialogs;
using WpfUtils.Windows.Helpers;

namespace PodCasts.Settings.ViewModels.Templates
{
    public class VideoTemplatesTabViewModel : BaseTabEditorDialogViewModel
    {
        public VideoTemplatesTabViewModel(ObservableCollection<VideoTemplate> templates): base(Resources.VideoTemplates)
        {
        // Add has no can-execute check, so it is available even with an empty list.
        AddCommand = new RelayCommand(Add);
        // These can-execute checks keep SelectedItem non-null when Edit and Delete run.
        EditCommand = new RelayCommand(Edit, () => SelectedItem != null);
        DeleteCommand = new RelayCommand(Delete, () => SelectedItem != null);

        // The handlers need the owner Window from the command parameter; the can-execute argument
        // is ignored.
        SelectIntroFilenameCommand = new RelayCommand(window => SelectIntroFilename((Window)window), _ => SelectedItem != null);
        CleanIntroFilenameCommand = new RelayCommand(window => CleanIntroFilename((Window)window), _ => SelectedItem != null);

        SelectOutroFilenameCommand = new RelayCommand(window => SelectOutroFilename((Window)window), _ => SelectedItem != null);
        CleanOutroFilenameCommand = new RelayCommand(window => CleanOutroFilename((Window)window), _ => SelectedItem != null);

        // The collection is kept by reference, not copied, so the caller sees every change.
        Items = templates;
    }

        public ObservableCollection<VideoTemplate> Items { get; }

        private VideoTemplate _selectedItem;

        public VideoTemplate SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (Equals(value, _selectedItem)) return;
                _selectedItem = value;
                OnPropertyChanged();
            }
        }

        #region Add

        public ICommand AddCommand { get; }

        private void Add()
        {
            // The predicate treats null, empty and whitespace-only names as invalid.
            // NewVideoTemplate supplies the initial text.
            var dialog = new StringEditDialogViewModel(
                Resources.AddingVideoTemplate,
                Resources.NewVideoTemplate,
                Resources.NameDD, 
                (string s) => !string.IsNullOrWhiteSpace(s));

            // Any result other than true, including null, leaves the list unchanged.
            if (SettingsDialogManager.ShowDialog(dialog, CurrentWindow) != true) return;

            // Names are not checked against the others, so two templates can share a name.
            var template = new VideoTemplate() {Name =  dialog.Value};
            Items.Add(template);
            // Selecting the new template puts it straight into the editor and enables the
            // selection commands.
            SelectedItem = template;
        }

        #endregion

        #region Edit

        public ICommand EditCommand { get; }

        private void Edit()
        {
            var dialog = new StringEditDialogViewModel(Resources.EditingVideoTemplate, SelectedItem.Name, Resources.NameDD, (string s) => !string.IsNullOrWhiteSpace(s));
            if (SettingsDialogManager.ShowDialog(dialog, CurrentWindow) != true) return;

            // Renames in place. The collection keeps its order, and only the selection logic sorts
            // by name.
            SelectedItem.Name = dialog.Value;
        }

        #endregion

        #region Delete

        public ICommand DeleteCommand { get; }

        private void Delete()
        {
            MessageBoxHelper.AskToExecuteAction(
                Resources.DeleteTemplateQuestion,
                () =>
                {
                    // Runs only after confirmation. The selection then moves to the first template
                    // by name, or to null if the list is now empty, which disables the
                    // selection-dependent commands.
                    Items.Remove(SelectedItem);
                    SetFirstOrDefaultSelection();
                });
        }

        #endregion

        #region Select Intro File

        public ICommand SelectIntroFilenameCommand { get; }

        private void SelectIntroFilename(Window window)
        {
            // Passes the current intro path as the starting file. A null or empty result keeps the
            // existing path.
            var result = VideoFileTypeHelper.SelectOpenFilename(window, null, "", SelectedItem.IntroFilename);
            if (string.IsNullOrEmpty(result)) return;

            SelectedItem.IntroFilename = result;
        }

        #endregion

        #region Clean Intro File

        public ICommand CleanIntroFilenameCommand { get; }

        private void CleanIntroFilename(Window window)
        {
            // Uses the overload that takes the owner window, unlike Delete. Setting null marks the
            // template as having no intro clip.
            MessageBoxHelper.AskToExecuteAction(window, Resources.CleanClipPathQuestion,
                () => { SelectedItem.IntroFilename = null; });
        }

        #endregion
 
        #region Select Outro File

        public ICommand SelectOutroFilenameCommand { get; }

        private void SelectOutroFilename(Window window)
        {
            // Works like the intro picker; an empty result leaves OutroFilename as it was.
            var result = VideoFileTypeHelper.SelectOpenFilename(window, null, "", SelectedItem.OutroFilename);
            if (string.IsNullOrEmpty(result)) return;

            SelectedItem.OutroFilename = result;
        }

        #endregion

        #region Clean Outro File

        public ICommand CleanOutroFilenameCommand { get; }

        private void CleanOutroFilename(Window window)
        {
            MessageBoxHelper.AskToExecuteAction(window, Resources.CleanClipPathQuestion,
                () => { SelectedItem.OutroFilename = null; });
        }

        #endregion
 
        #region overrides

        public override string WindowTitle { get; set; }

        protected override void ModelToViewModel()
        {
            // On load, selects the template whose name sorts first so the editor is not empty.
            // With no templates the selection stays null.
            SetFirstOrDefaultSelection();
        }

        protected override bool CheckViewModel()
        {
            return true;
        }

        protected override bool ViewModelToModel()
        {
            return true;
        }

        #endregion

        #region internal methods

        private void SetFirstOrDefaultSelection()
        {
            // OrderBy only picks which item to select, and Items keeps its own order. For example,
            // names "Zed" and "Alpha" select "Alpha". A null name sorts before any text under the
            // default string comparer.
            SelectedItem = Items.OrderBy(x => x.Name).FirstOrDefault();
        }
        #endregion
    }
}
