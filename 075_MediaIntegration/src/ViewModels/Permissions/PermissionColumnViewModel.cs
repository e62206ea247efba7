using CommonUtils;
using CommonUtils.Collections;
using MediaIntegration.BL.Models.Enums;

namespace MediaIntegration.ViewModels.Permissions
{
    /// <summary>
    /// The cells of one source status of the status-change table, by destination status; a change
    /// of a cell is a change of Permissions.
    /// </summary>
    public class PermissionColumnViewModel : BaseNotifier
    {
        public PermissionColumnViewModel()
        {
            Permissions.CollectionChanged += (s, e) => OnPropertyChanged(nameof(Permissions));
        }

        public MediaPlanStatus Status { get; set; }

        public TrulyObservableCollection<PermissionViewModel> Permissions { get; } = new TrulyObservableCollection<PermissionViewModel>();
    }
}
