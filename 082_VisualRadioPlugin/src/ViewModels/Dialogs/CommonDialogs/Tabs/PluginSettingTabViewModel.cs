using VisualRadioPlugin.BL.Models;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs
{
    /// <summary>
    /// The plug-in's own settings, edited on the config itself: the player whose notices drive
    /// the external actions.
    /// </summary>
    public class PluginSettingTabViewModel : BaseTabEditorDialogViewModel
    {
        private readonly PluginConfig _config;

        public PluginSettingTabViewModel(string tab_header, PluginConfig config) : base(tab_header)
        {
            _config = config;
        }

        public override string WindowTitle { get; set; }

        public string PlayerId
        {
            get => _config.PlayerId;
            set
            {
                if (value == _config.PlayerId) return;
                _config.PlayerId = value;
                HasChanges = true;
                OnPropertyChanged();
            }
        }

        protected override void ModelToViewModel()
        {
        }

        protected override bool CheckViewModel()
        {
            return true;
        }

        protected override bool ViewModelToModel()
        {
            return true;
        }
    }
}
