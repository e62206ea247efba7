/*
 * Edits a CommonSettings instance in place for the common settings tab. Three commands each open a
 * folder picker for one directory setting and write the chosen path straight into the model.
 * Because changes go directly to the shared model, ModelToViewModel, CheckViewModel and
 * ViewModelToModel have nothing to copy or validate and simply succeed.
 */
using System.Windows;
using System.Windows.Input;
using PodCasts.Settings.Models.Common;
using PodCasts.Settings.Properties;
using WpfUtils.Notifiers;

namespace PodCasts.Settings.ViewModels.Common
{
    public class CommonTabViewModel : BaseTabEditorDialogViewModel
    {
        public CommonTabViewModel(CommonSettings common_settings) : base(Resources.Common)
        {
            Model = common_settings;

            // The command parameter is cast to Window, so the binding must pass the owning window.
            // Another object type throws InvalidCastException, while null passes through as a null
            // owner.
            SelectDefaultRecordDirectoryCommand = new RelayCommand(window => SelectDefaultRecordDirectory((Window)window));
            SelectSourceArchiveDirectoryCommand = new RelayCommand(window => SelectSourceArchiveDirectory((Window)window));
            SelectDefaultRenderDirectoryCommand = new RelayCommand(window => SelectDefaultRenderDirectory((Window)window));
        }

        public CommonSettings Model { get; }

        #region Command: SelectDefaultRecordDirectory

        public ICommand SelectDefaultRecordDirectoryCommand { get; }

        private void SelectDefaultRecordDirectory(Window window)
        {
            // Model is set once in the constructor, so this guard matters only if null was passed
            // in.
            if (Model == null) return;
            var result = CommonSettingsHelper.SelectDirectory(window, Model.DefaultRecordDirectory);
            // An empty or null picker result is stored as null rather than an empty string.
            Model.DefaultRecordDirectory = string.IsNullOrEmpty(result) ? null : result;
        }

        #endregion

        #region Command: SelectSourceArchiveDirectory

        public ICommand SelectSourceArchiveDirectoryCommand { get; }

        private void SelectSourceArchiveDirectory(Window window)
        {
            if (Model == null) return;
            var result = CommonSettingsHelper.SelectDirectory(window, Model.SourceArchiveDirectory);
            // The same null-for-empty rule applies to the archive folder.
            Model.SourceArchiveDirectory = string.IsNullOrEmpty(result) ? null : result;
        }

        #endregion

        #region Command: SelectDefaultRenderDirectory

        public ICommand SelectDefaultRenderDirectoryCommand { get; }

        private void SelectDefaultRenderDirectory(Window window)
        {
            if (Model == null) return;
            var result = CommonSettingsHelper.SelectDirectory(window, Model.DefaultRenderDirectory);
            Model.DefaultRenderDirectory = string.IsNullOrEmpty(result) ? null : result;
        }

        #endregion

        #region overrides

        public override string WindowTitle { get; set; }

        protected override void ModelToViewModel()
        {
        }

        protected override bool CheckViewModel()
        {
            return true;
        }

        /// <summary>
        /// Returns success: edits are already in Model, so there is nothing to commit.
        /// </summary>
        protected override bool ViewModelToModel()
        {
            return true;
        }

        #endregion
    }
}
