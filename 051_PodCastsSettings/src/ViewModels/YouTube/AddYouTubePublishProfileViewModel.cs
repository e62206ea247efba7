/*
 * Drives a dialog that creates a new YouTube publish profile for a user id supplied by the caller.
 * ConnectAsync authorizes against Google, stores the credential and fills the region list.
 * Choosing a region then queues a category load on the UI dispatcher that reuses that credential,
 * so regions and categories only fill after a successful connect. A counter keeps overlapping
 * category loads from mixing their results. The dialog can only be accepted once it is connected
 * and the model has a name and region code, and disposing it cancels a connect that is still
 * running.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Google.Apis.Auth.OAuth2;
using PodCasts.Infrastructure.YouTube;
using PodCasts.Settings.Models.YouTube;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels.Dialogs;
using WpfUtils.Windows.Helpers;

namespace PodCasts.Settings.ViewModels.YouTube
{
    public class AddYouTubePublishProfileViewModel : BaseEditorDialogViewModel
    {
        private bool _isConnected;
        private UserCredential _credential;
        private bool _connectionInProgress;
        /// <summary>
        /// Exists only while ConnectAsync runs; Dispose uses it to cancel an authorization that is
        /// still in flight.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private KeyValuePair<string, string> _selectedRegionCode;
        private KeyValuePair<string, string> _selectedDefaultCategory;
        /// <summary>
        /// Incremented by each category load, so an older load can tell that a newer one has
        /// started.
        /// </summary>
        private int _categoriesLoadVersion;

        public YouTubePublishProfile Model { get; }

        public AddYouTubePublishProfileViewModel(string user_id)
        {
            Model = new YouTubePublishProfile
            {
                UserId = user_id,
                Name = Properties.Resources.NewProfile
            };
            RegionCodes = new ObservableCollection<KeyValuePair<string, string>>();
            Categories = new ObservableCollection<KeyValuePair<string, string>>();

            // CanConnect keeps the command disabled while a connect runs and after one succeeds,
            // so one dialog connects at most once.
            ConnectCommand = new RelayCommand(async () => await ConnectAsync(), CanConnect);
        }

        public bool IsConnected
        {
            get => _isConnected;
            set
            {
                if (value == _isConnected)
                    return;
                _isConnected = value;
                OnPropertyChanged(nameof(IsConnected));
            }
        }

        public bool ConnectionInProgress
        {
            get => _connectionInProgress;
            set
            {
                if (value == _connectionInProgress)
                    return;
                _connectionInProgress = value;
                OnPropertyChanged(nameof(ConnectionInProgress));
            }
        }

        public ObservableCollection<KeyValuePair<string, string>> RegionCodes { get; set; }

        public KeyValuePair<string, string> SelectedRegionCode
        {
            get => _selectedRegionCode;
            set
            {
                if (value.Equals(_selectedRegionCode))
                    return;
                _selectedRegionCode = value;
                // The category reload is queued on the dispatcher rather than awaited, so the
                // setter returns at once and the change notification goes out before any
                // categories arrive.
                Application.Current.Dispatcher.InvokeAsync(async () => await ActualizeCategories());
                OnPropertyChanged(nameof(SelectedRegionCode));
            }
        }

        public ObservableCollection<KeyValuePair<string, string>> Categories { get; set; }

        public KeyValuePair<string, string> SelectedDefaultCategory
        {
            get => _selectedDefaultCategory;
            set
            {
                if (value.Equals(_selectedDefaultCategory))
                    return;
                _selectedDefaultCategory = value;
                OnPropertyChanged(nameof(SelectedDefaultCategory));
            }
        }

        public ICommand ConnectCommand { get; }
        private bool CanConnect()
        {
            if (IsConnected)
                return false;
            if (ConnectionInProgress)
                return false;
            return true;
        }
        private async Task ConnectAsync()
        {
            try
            {
                // The 60-second limit covers both the authorization and the region download,
                // because both receive this token.
                _cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(60));
                var token = _cancellationTokenSource.Token;
                ConnectionInProgress = true;
                _credential = await GoogleAuthorizationHelper.AuthorizeAsync(Model.UserId,
                    ConfigRepository.GetSecretsPath(), ConfigRepository.GetFileStoreDirectory(), token);
                // Must run after the credential is assigned, since the publisher is built from
                // _credential.
                await FillRegionCodes(token);
                ConnectionInProgress = false;
                IsConnected = true;
            }
            catch (OperationCanceledException)
            {
                ConnectionInProgress = false;
                // PresentationSource.FromVisual returns null once the window is no longer shown,
                // so closing the dialog during a connect suppresses the message box.
                if (CurrentWindow != null && PresentationSource.FromVisual(CurrentWindow) != null)
                {
                    MessageBox.Show(CurrentWindow, Properties.Resources.OperationCanceledDueToTimeout, Properties.Resources.Warning,
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                ConnectionInProgress = false;
                if (CurrentWindow != null && PresentationSource.FromVisual(CurrentWindow) != null)
                {
                    PluginLog.LogError(ex.ToString());
                    MessageBox.Show(CurrentWindow, Properties.Resources.ErrorConnectionToGoogleOAuth2, Properties.Resources.Error,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            finally
            {
                // Runs on every path, so after any outcome _cancellationTokenSource is null and
                // Dispose finds nothing left to cancel.
                _cancellationTokenSource?.Dispose();
                _cancellationTokenSource = null;
            }
        }

        private async Task FillRegionCodes(CancellationToken token)
        {
            using (var publisher = new YouTubePublisher(_credential))
            {
                foreach (var region in await publisher.GetRegions(token))
                {
                    RegionCodes.Add(region);
                    // Preselects the region keyed "RU" when the list contains it; that assignment
                    // also starts the first category load.
                    if (region.Key == "RU")
                        SelectedRegionCode = region;
                }
            }
        }

        private async Task ActualizeCategories()
        {
            // Each category load gets only two seconds, separate from the 60-second connect limit.
            using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(2)))
            {
                var cancellationToken = cts.Token;
                try
                {
                    await FillCategories(cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    MessageBox.Show(Properties.Resources.OperationCanceledDueToTimeout, Properties.Resources.Warning, MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                }
                catch (Exception ex)
                {
                    PluginLog.LogException(ex);
                    MessageBox.Show(Properties.Resources.ErrorConnectionToGoogleOAuth2, Properties.Resources.Error, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                }
            }
        }

        private async Task FillCategories(CancellationToken token)
        {
            var version = ++_categoriesLoadVersion;
            Categories.Clear();

            // With no region selected, the list stays cleared and no request is made.
            if (SelectedRegionCode.Equals(default(KeyValuePair<string, string>)))
                return;

            using (var publisher = new YouTubePublisher(_credential))
            {
                try
                {
                    var categories = await publisher.GetCategories(SelectedRegionCode.Key, token);
                    // A newer load has started since this one began; its result takes precedence.
                    if (version != _categoriesLoadVersion)
                        return;
                    foreach (var region in categories)
                        Categories.Add(region);
                }
                catch (Exception ex)
                {
                    PluginLog.LogException(ex);
                    MessageBox.Show(Properties.Resources.ErrorConnectionToGoogleOAuth2, Properties.Resources.Error, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                }
            }
        }

        public override string WindowTitle { get; set; }
        protected override void ModelToViewModel()
        {
        }
        protected override bool CheckViewModel()
        {
            // Acceptance requires a non-blank name, a non-blank region code and a completed
            // connection.
            if (string.IsNullOrWhiteSpace(Model.Name))
                return false;
            if (string.IsNullOrWhiteSpace(Model.RegionCode))
                return false;
            if (!IsConnected)
                return false;
            return true;
        }
        protected override bool ViewModelToModel()
        {
            return true;
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Cleanup of the token source only happens for an explicit Dispose, not from a
            // finalizer.
            if (!disposing)
                return;
            // Cancellation is signalled only while a connect is running; otherwise the source is
            // just released.
            if (ConnectionInProgress)
                _cancellationTokenSource?.Cancel();
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = null;
        }

    }
}
