using CommonUtils;
using MediaIntegration.BL.Models.Enums;

namespace MediaIntegration.ViewModels.Permissions
{
    /// <summary>
    /// One cell of a permission table: the status it stands for, whether it is checked, whether
    /// the user may change it, and its tooltip.
    /// </summary>
    public class PermissionViewModel : BaseNotifier
    {
        private bool _isChecked;

        public MediaPlanStatus Status { get; set; }

        public bool IsEnabled { get; set; }

        public string ToolTip { get; set; }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (value == _isChecked) return;
                _isChecked = value;
                OnPropertyChanged();
            }
        }
    }
}
