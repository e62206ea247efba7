/*
 * Holds the editable configuration of one API user: which blocks the user may use, plus a nested
 * API config view model. Validation runs through ApiUserConfigValidator, which hands the nested
 * config to IntegrationApiConfigValidator. Any property change inside the nested config is raised
 * again here as a change of ApiConfig, so bindings on this object see edits made deep inside it.
 */
using FluentValidation;
using MediaIntegration.BL;
using MediaIntegration.BL.Models;
using MediaIntegration.BL.Models.Configs;
using MediaIntegration.Utils;

namespace MediaIntegration.ViewModels.ApiUsers
{
    public class ApiUserConfigViewModel : BaseDataErrorInfoNotifier
    {
        private IntegrationApiConfigViewModel _apiConfig;
        private AllowedBlocks _allowedBlocks;

        public ApiUserConfigViewModel() : base(new ApiUserConfigValidator())
        {
        }

        /// <summary>
        /// Builds a new instance on every read, so callers never share or mutate one default
        /// object; limits come from the IntegrationApiConfig defaults and permissions from
        /// PermissionsFactory.
        /// </summary>
        public static ApiUserConfigViewModel DefaultConfig =>
            new ApiUserConfigViewModel
            {
                AllowedBlocks = AllowedBlocks.AllMedia,
                ApiConfig = new IntegrationApiConfigViewModel
                {
                    DaysLimit = IntegrationApiConfig.DEFAULT_DAYS_LIMIT,
                    ReserveIntervalLimit = IntegrationApiConfig.DEFAULT_RESERVE_INTERVAL_LIMIT,
                    Permissions = PermissionsFactory.DefaultPermissions
                }
            };

        public AllowedBlocks AllowedBlocks
        {
            get => _allowedBlocks;
            set
            {
                if (value == _allowedBlocks) return;
                _allowedBlocks = value;
                OnPropertyChanged();
            }
        }

        public IntegrationApiConfigViewModel ApiConfig
        {
            get => _apiConfig;
            set
            {
                // The handler is detached from the old config before the new one is stored, so a
                // replaced config stops forwarding its changes and the handler is never attached
                // twice to the same object.
                if (Equals(value, _apiConfig)) return;
                if (_apiConfig != null)
                    _apiConfig.PropertyChanged -= ApiConfigPropertyChanged;
                _apiConfig = value;
                if (_apiConfig != null)
                    _apiConfig.PropertyChanged += ApiConfigPropertyChanged;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Whatever inner property changed, it is reported only as a change of ApiConfig.
        /// </summary>
        private void ApiConfigPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(ApiConfig));
        }
    }

    public class ApiUserConfigValidator : BaseDataErrorInfoNotifierValidator<ApiUserConfigViewModel>
    {
        public ApiUserConfigValidator()
        {
            RuleFor(x => x.ApiConfig).SetValidator(new IntegrationApiConfigValidator());
        }
    }
}
