/*
 * Edits the list of API users in a dialog. The constructor starts a background load of networks,
 * users and API users from ModelRepository. The results are mapped on the dispatcher captured at
 * construction, and each ApiUser model becomes an ApiUserViewModel in Items. Adding and deleting
 * only set model states on the view models. SaveChanges first validates the items that are not
 * deleted or detached, then maps back only the items whose state is not Ok and passes them to the
 * repository in one Save call. IsLoading is true from construction until mapping finishes or
 * loading fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using CommonUtils.Collections;
using CommonUtils.Log.Helpers;
using D23API.Base;
using MediaIntegration.BL;
using MediaIntegration.BL.Models;
using MediaIntegration.Properties;
using MediaIntegration.Utils;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace MediaIntegration.ViewModels.ApiUsers
{
    public class ApiUsersViewModel : BaseEditorDialogViewModel
    {
        private readonly ModelRepository _modelRepository;
        private readonly Dispatcher _dispatcher;

        private List<Network> _networks;
        private List<User> _users;
        private List<BL.Models.ApiUser> _apiUsers;

        private ApiUserViewModel _selectedItem;

        private bool _isLoading;

        public ApiUsersViewModel(ModelRepository model_repository) : base()
        {
            _modelRepository = model_repository;
            // Captured on the constructing thread; LoadAsync marshals ModelToViewModel and the
            // error dialog back to it, so this view model must be created on the UI thread.
            _dispatcher = Dispatcher.CurrentDispatcher;


            // Start empty so AddItemClick works before loading finishes: FirstOrDefault on an
            // empty list gives an id of 0.
            _networks = new List<Network>();
            _users = new List<User>();
            _apiUsers = new List<BL.Models.ApiUser>();

            Items = new TrulyObservableCollection<ApiUserViewModel>();
            Items.CollectionChanged += (s, a) => OnPropertyChanged(nameof(ApiUserViewModel));

            AddItemClickCommand = new RelayCommand(AddItemClick);
            DeleteItemClickCommand = new RelayCommand(DeleteItemClick, () => SelectedItem != null);

            IsLoading = true;
            // Not awaited, so the constructor returns immediately and the dialog shows while data
            // loads.
            Task.Run(async () => { await LoadAsync(); });
        }

        public sealed override string WindowTitle { get; set; }
        public TrulyObservableCollection<ApiUserViewModel> Items { get; }


        public ApiUserViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(value, _selectedItem)) return;
                _selectedItem = value;
                // Selecting an item also selects its first schedule that is not deleted or
                // detached, or null if it has none.
                if (_selectedItem != null)
                    _selectedItem.SelectedApiUserSchedule = _selectedItem.ApiUserSchedules.FirstOrDefault(x => x.NotDeletedNotDetached());

                OnPropertyChanged();
            }
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (value == _isLoading) return;
                _isLoading = value;
                OnPropertyChanged();
            }
        }

        public ICommand AddItemClickCommand { get;}
        public ICommand DeleteItemClickCommand { get; }

        public bool SaveChanges()
        {
            return ViewModelToModel();
        }
        
        private async Task LoadAsync()
        {
            try
            {
                // ConfigureAwait(false) lets the continuations run off the UI thread, which is why
                // the mapping is sent through _dispatcher. The three loads run one after another,
                // and a failure in any of them skips mapping entirely.
                _networks = await _modelRepository.GetExtendedNetworksAsync().ConfigureAwait(false);
                _users = await _modelRepository.GetUsers().ConfigureAwait(false);
                _apiUsers = await _modelRepository.GetExtendedApiUsersAsync().ConfigureAwait(false);
                await _dispatcher.InvokeAsync(ModelToViewModel);
            }
            catch (Exception e)
            {
                IsLoading = false;

                await _dispatcher.InvokeAsync(()=>
                {
                    Logger.DoDbgLog(Resources.MessageErrorLoadData + ": " + ExceptionExpander.Expand(e));
                    MessageBox.Show(Resources.MessageErrorLoadData, Resources.Error, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                });
            }
        }
        
        protected override void ModelToViewModel()
        {
            try
            {
                // An exception while mapping stops at that user. Items already added stay, and the
                // selection and IsLoading steps below still run.
                foreach (var apiUser in _apiUsers)
                {
                    var vm = new ApiUserViewModel(_modelRepository, CurrentWindow, ParentWindow, _networks, _users);
                    ModelMapper.Map(apiUser, vm);
                    Items.Add(vm);
                }
            }
            catch (Exception e)
            {
                Logger.DoDbgLog(Resources.MessageErrorLoadData + ": " + ExceptionExpander.Expand(e));
            }

            // The first item, or null when nothing was loaded.
            SelectedItem = Items.FirstOrDefault();
            IsLoading = false;
        }

        protected override bool CheckViewModel()
        {
            // Only live items are checked; each item with errors contributes its GetAllErrors
            // text, and these are joined one per line in the warning.
            var errors =
                Items.Where(x => x.NotDeletedNotDetached())
                    .Where(x => x.HasErrors)
                    .Select(x => x.GetAllErrors)
                    .ToList();

            if (errors.Count == 0) return true;

            MessageBox.Show(Resources.InputDataErrorsDD + Environment.NewLine + string.Join(Environment.NewLine, errors), Resources.Error, MessageBoxButton.OK,
                MessageBoxImage.Warning);

            return false;
        }

        protected override bool ViewModelToModel()
        {
            if (!CheckViewModel()) return false;

            try
            {
                // Unchanged items are skipped. Select is deferred, so the mapping runs while Save
                // enumerates the sequence, and any mapping exception is caught below.
                var apiUsers = Items.Where(x => x.ModelState != ModelStateEnum.Ok).Select(x => ModelMapper.Map(x));

              _modelRepository.Save(apiUsers);
                return true;
            }
            catch (Exception e)
            {
                Logger.DoDbgLog(Resources.MessageErrorSaveData + ": " + ExceptionExpander.Expand(e));
                MessageBox.Show(Resources.MessageErrorSaveData, Resources.Error, MessageBoxButton.OK,
                    MessageBoxImage.Error);

                return false;
            }
        }

        private void AddItemClick()
        {
            // The new user gets the first network and first user, or id 0 when those lists are
            // empty, along with a freshly generated key and a new default config.
            var newItem = new ApiUserViewModel(_modelRepository, CurrentWindow, ParentWindow, _networks, _users)
            {
                NetworkId = _networks.Select(n=>n.Id).FirstOrDefault(),
                Covenantee = new Covenantee
                {
                    UserId = _users.Select(u=>u.Id).FirstOrDefault(),
                    ModelState = ModelStateEnum.Added
                },
                Name = Resources.DefaultApiUserName,
                ApiKey = ApiKeyGenerator.Generate(),
                Config = ApiUserConfigViewModel.DefaultConfig
            };

            // The Added state makes ViewModelToModel include this item on save.
            newItem.SetModelState(ModelStateEnum.Added);
            Items.Add(newItem);
            SelectedItem = newItem;
        }

        private void DeleteItemClick()
        {
            if (MessageBox.Show(Resources.MessageDeleteApiUser, Resources.Warning, MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                return;
            
            // The item stays in Items; its state change makes CheckViewModel and the selection
            // below skip it. Selection then moves to the first remaining live item, or to null.
            SelectedItem.SetDeletedOrDetachedState();
            SelectedItem = Items?.FirstOrDefault(x => x.NotDeletedNotDetached());
        }
    }
}
