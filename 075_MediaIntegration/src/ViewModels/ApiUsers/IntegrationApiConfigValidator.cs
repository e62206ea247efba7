/*
 * An editable view model for the integration API limits and permissions, with its FluentValidation
 * rules. Both numeric setters raise errors-changed before property-changed on each real change, so
 * the validation state refreshes together with the value. Permission changes are raised again as a
 * change of Permissions, and ApiUserConfigViewModel in turn reports them as ApiConfig. The rules
 * allow days from 0 to MAX_DAYS_LIMIT and a reserve interval from 1 to MAX_RESERVE_INTERVAL_LIMIT.
 */
using FluentValidation;
using MediaIntegration.BL.Models.Configs;
using MediaIntegration.Properties;
using MediaIntegration.Utils;

namespace MediaIntegration.ViewModels.ApiUsers
{
    public class IntegrationApiConfigViewModel : BaseDataErrorInfoNotifier
    {
        private int _daysLimit;
        private int _reserveIntervalLimit;
        private Permissions.PermissionsViewModel _permissions;

        public int DaysLimit
        {
            get => _daysLimit;
            set
            {
                if (value == _daysLimit) return;
                _daysLimit = value;
                OnErrorsChanged();
                OnPropertyChanged();
            }
        }

        public int ReserveIntervalLimit
        {
            get => _reserveIntervalLimit;
            set
            {
                if (value == _reserveIntervalLimit) return;
                _reserveIntervalLimit = value;
                OnErrorsChanged();
                OnPropertyChanged();
            }
        }

        public Permissions.PermissionsViewModel Permissions
        {
            get => _permissions;
            set
            {
                if (Equals(value, _permissions)) return;
                // The old permissions object is unhooked first, so a replaced instance stops
                // forwarding its changes.
                if (_permissions != null)
                    _permissions.PropertyChanged -= PermissionsPropertyChanged;
                _permissions = value;
                if (_permissions != null)
                    _permissions.PropertyChanged += PermissionsPropertyChanged;
                OnPropertyChanged();
            }
        }

        private void PermissionsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(Permissions));
        }

        public IntegrationApiConfigViewModel() : base(new IntegrationApiConfigValidator())
        {
        }
    }

    public class IntegrationApiConfigValidator : BaseDataErrorInfoNotifierValidator<IntegrationApiConfigViewModel>
    {
        public IntegrationApiConfigValidator()
        {
            // InclusiveBetween accepts both ends, so a DaysLimit of 0 or of exactly the maximum
            // passes. WithName puts the resource text into error messages in place of the property
            // name.
            RuleFor(x => x.DaysLimit).InclusiveBetween(0, IntegrationApiConfig.MAX_DAYS_LIMIT).WithName(Resources.MediaPlanningDaysLimit);
            // The lower bound is 1, so a reserve interval of 0 fails even though 0 is valid for
            // DaysLimit.
            RuleFor(x => x.ReserveIntervalLimit).InclusiveBetween(1, IntegrationApiConfig.MAX_RESERVE_INTERVAL_LIMIT).WithName(Resources.MediaPlanReserveIntervalLimit);
        }
    }
}
