using CommonUtils;
using CommonUtils.Collections;

namespace MediaIntegration.ViewModels.Permissions
{
    /// <summary>
    /// The cells of one action, by status; a change of a cell is a change of Permissions.
    /// </summary>
    public class PermissionRowViewModel : BaseNotifier
    {
        public PermissionRowViewModel()
        {
            Permissions.CollectionChanged += (s, e) => OnPropertyChanged(nameof(Permissions));
        }

        public string Header { get; set; }

        public TrulyObservableCollection<PermissionViewModel> Permissions { get; } = new TrulyObservableCollection<PermissionViewModel>();
    }
}
