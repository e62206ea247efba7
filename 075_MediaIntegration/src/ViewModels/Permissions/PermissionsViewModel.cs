using System.ComponentModel;
using CommonUtils;

namespace MediaIntegration.ViewModels.Permissions
{
    /// <summary>
    /// The media plan permissions of an API user: a row for each action and the status-change
    /// table; a change inside any of them is announced as a change of that property.
    /// </summary>
    public class PermissionsViewModel : BaseNotifier
    {
        private PermissionRowViewModel _createMediaPlanPermissionsRow;
        private PermissionRowViewModel _modifyMediaPlanPermissionsRow;
        private PermissionRowViewModel _modifyMediaPlanSpotsPermissionsRow;
        private PermissionGridViewModel _changeMediaPlanStatusPermissionsGrid;

        public PermissionRowViewModel CreateMediaPlanPermissionsRow
        {
            get => _createMediaPlanPermissionsRow;
            set => Set(ref _createMediaPlanPermissionsRow, value, nameof(CreateMediaPlanPermissionsRow));
        }

        public PermissionRowViewModel ModifyMediaPlanPermissionsRow
        {
            get => _modifyMediaPlanPermissionsRow;
            set => Set(ref _modifyMediaPlanPermissionsRow, value, nameof(ModifyMediaPlanPermissionsRow));
        }

        public PermissionRowViewModel ModifyMediaPlanSpotsPermissionsRow
        {
            get => _modifyMediaPlanSpotsPermissionsRow;
            set => Set(ref _modifyMediaPlanSpotsPermissionsRow, value, nameof(ModifyMediaPlanSpotsPermissionsRow));
        }

        public PermissionGridViewModel ChangeMediaPlanStatusPermissionsGrid
        {
            get => _changeMediaPlanStatusPermissionsGrid;
            set => Set(ref _changeMediaPlanStatusPermissionsGrid, value, nameof(ChangeMediaPlanStatusPermissionsGrid));
        }

        private void Set<T>(ref T field, T value, string property_name) where T : class, INotifyPropertyChanged
        {
            if (Equals(value, field)) return;
            if (field != null)
                field.PropertyChanged -= PartPropertyChanged;
            field = value;
            if (field != null)
                field.PropertyChanged += PartPropertyChanged;
            OnPropertyChanged(property_name);
        }

        private void PartPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender == _createMediaPlanPermissionsRow) OnPropertyChanged(nameof(CreateMediaPlanPermissionsRow));
            if (sender == _modifyMediaPlanPermissionsRow) OnPropertyChanged(nameof(ModifyMediaPlanPermissionsRow));
            if (sender == _modifyMediaPlanSpotsPermissionsRow) OnPropertyChanged(nameof(ModifyMediaPlanSpotsPermissionsRow));
            if (sender == _changeMediaPlanStatusPermissionsGrid) OnPropertyChanged(nameof(ChangeMediaPlanStatusPermissionsGrid));
        }
    }
}
