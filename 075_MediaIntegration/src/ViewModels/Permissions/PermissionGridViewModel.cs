using CommonUtils;
using CommonUtils.Collections;

namespace MediaIntegration.ViewModels.Permissions
{
    /// <summary>
    /// The status-change table, one column a source status; a change of a cell is a change of
    /// PermissionColumns.
    /// </summary>
    public class PermissionGridViewModel : BaseNotifier
    {
        public PermissionGridViewModel()
        {
            PermissionColumns.CollectionChanged += (s, e) => OnPropertyChanged(nameof(PermissionColumns));
        }

        public TrulyObservableCollection<PermissionColumnViewModel> PermissionColumns { get; } = new TrulyObservableCollection<PermissionColumnViewModel>();
    }
}
