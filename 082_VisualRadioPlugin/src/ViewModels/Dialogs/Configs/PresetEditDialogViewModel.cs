using System.Collections.Generic;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace VisualRadioPlugin.ViewModels.Dialogs.Configs
{
    /// <summary>
    /// A camera preset's name and playback speed (one of the camera's speeds).
    /// </summary>
    public class PresetEditDialogViewModel : BaseEditorDialogViewModel
    {
        private string _name;

        private int _selectedSpeed;

        public PresetEditDialogViewModel(string window_title, List<int> speeds, int speed, string name)
        {
            WindowTitle = window_title;
            Speeds = speeds;
            _selectedSpeed = speed;
            _name = name;
        }

        public override string WindowTitle { get; set; }

        public List<int> Speeds { get; }

        public string Name
        {
            get => _name;
            set
            {
                if (value == _name) return;
                _name = value;
                OnPropertyChanged();
            }
        }

        public int SelectedSpeed
        {
            get => _selectedSpeed;
            set
            {
                if (value == _selectedSpeed) return;
                _selectedSpeed = value;
                OnPropertyChanged();
            }
        }

        protected override void ModelToViewModel()
        {
        }

        protected override bool CheckViewModel()
        {
            return !string.IsNullOrWhiteSpace(Name);
        }

        protected override bool ViewModelToModel()
        {
            return true;
        }
    }
}
