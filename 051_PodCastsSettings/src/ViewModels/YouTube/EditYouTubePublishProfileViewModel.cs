/*
 * Drives a dialog that edits an existing YouTube publish profile passed in by the caller.
 * Construction queues a load on the UI dispatcher that authorizes with the profile's user id,
 * fills the region list and preselects the stored region. That selection in turn queues a category
 * load, which preselects the stored default category. A timeout or error during these loads is
 * reported in a message box and closes the window, and a version counter keeps only the newest
 * category load's results.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Google.Apis.Auth.OAuth2;
using PodCasts.Infrastructure.YouTube;
using PodCasts.Settings.Models.YouTube;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace PodCasts.Settings.ViewModels.YouTube
{
    public sealed class EditYouTubePublishProfileViewModel : BaseEditorDialogViewModel
    {
        private UserCredential _credential;
        private KeyValuePair<string, string> _selectedRegionCode;
        private KeyValuePair<string, string> _selectedDefaultCategory;
        private int _categoriesLoadVersion;
        public YouTubePublishProfile Model { get; }

        public EditYouTubePublishProfileViewModel(YouTubePublishProfile model)
        {
            Model = model;
            RegionCodes = new ObservableCollection<KeyValuePair<string, string>>();
            Categories = new ObservableCollection<KeyValuePair<string, string>>();
            // Starts the Google loads as soon as the view model exists; the work itself runs
            // later, when the dispatcher processes the queued call.
            ModelToViewModel();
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
        private async Task FillRegionCodes()
        {
            // Five seconds covers both the authorization and the region request, since both take
            // this token.
            using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(5)))
            {
                var token = cts.Token;

                try
                {
                    _credential = await GoogleAuthorizationHelper.AuthorizeAsync(Model.UserId,
                        ConfigRepository.GetSecretsPath(), ConfigRepository.GetFileStoreDirectory(), token);

                    using (var publisher = new YouTubePublisher(_credential))
                    {
                        foreach (var region in await publisher.GetRegions(token))
                        {
                            RegionCodes.Add(region);
                            // Matching Model.RegionCode restores the saved region, and setting it
                            // triggers the category load.
                            if (region.Key == Model.RegionCode)
                                SelectedRegionCode = region;
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    MessageBox.Show(Properties.Resources.OperationCanceledDueToTimeout, Properties.Resources.Warning, MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    // A failed region load closes the editor instead of leaving it open with empty
                    // lists.
                    CurrentWindow.Close();
                }
                catch (Exception ex)
                {
                    PluginLog.LogException(ex);
                    MessageBox.Show(Properties.Resources.ErrorConnectionToGoogleOAuth2, Properties.Resources.Error, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    CurrentWindow.Close();
                }
            }
        }

        private async Task ActualizeCategories()
        {
            // Each category load is limited to two seconds, separate from the five-second region
            // load.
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
                    CurrentWindow.Close();
                }
                catch (Exception ex)
                {
                    PluginLog.LogException(ex);
                    MessageBox.Show(Properties.Resources.ErrorConnectionToGoogleOAuth2, Properties.Resources.Error, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    CurrentWindow.Close();
                }
            }
        }

        private async Task FillCategories(CancellationToken token)
        {
            var version = ++_categoriesLoadVersion;
            Categories.Clear();

            // A default KeyValuePair means no region is selected yet, so only the cleared list
            // remains.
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
                    foreach (var category in categories)
                    {
                        Categories.Add(category);
                        // Restores the stored default category when the newly loaded region offers
                        // a category with that key.
                        if (category.Key == Model.DefaultCategoryId)
                            SelectedDefaultCategory = category;
                    }
                }
                catch (Exception ex)
                {
                    PluginLog.LogException(ex);
                    MessageBox.Show(Properties.Resources.ErrorConnectionToGoogleOAuth2, Properties.Resources.Error, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    CurrentWindow.Close();
                }
            }
        }

        public override string WindowTitle { get; set; }
        protected override void ModelToViewModel()
        {
            // Queued rather than awaited because ModelToViewModel is synchronous, so the
            // constructor returns before any request is made.
            Application.Current.Dispatcher.InvokeAsync(async () => await FillRegionCodes());
        }
        protected override bool CheckViewModel()
        {
            if (string.IsNullOrWhiteSpace(Model.Name))
                return false;
            if (string.IsNullOrWhiteSpace(Model.RegionCode))
                return false;
            // Unlike the add dialog, no connection state is checked, so the dialog can be accepted
            // before the loads finish.
            return true;
        }
        protected override bool ViewModelToModel() => true;
    }
}
