/*
 * Backs the YouTube publish settings form: profiles come from the saved config, privacy statuses
 * from the enum, and categories are fetched from YouTube whenever a profile is selected. Selecting
 * a profile queues a reload on the UI dispatcher, which authorizes through Google OAuth2 for the
 * profile's user, then lists the categories for its region and preselects the profile's default
 * category. A version counter makes a superseded reload stop before it touches the list. IsValid
 * requires both a profile and a selected category.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using CommonUtils;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Http;
using PodCasts.Infrastructure.YouTube;
using PodCasts.Settings;
using PodCasts.Settings.Models.YouTube;
using PodCasts.Settings.Properties;

namespace PodCasts.Publish.ViewModels.YouTube
{
  public class YouTubePublishSettingsViewModel : BaseNotifier
  {
    private PrivacyStatus _privacyStatus;
    private string _tags;
    private YouTubePublishProfile _publishProfile;
    private KeyValuePair<string, string> _selectedCategory;
    /// <summary>
    /// Incremented at the start of each reload; a reload whose captured number no longer matches
    /// has been superseded.
    /// </summary>
    private int _reloadVersion;

    public YouTubePublishSettingsViewModel()
    {
      var config = ConfigRepository.Load();
      // Falls back to an empty collection when no config loads or it holds no profiles.
      PublishProfiles = config?.YouTubePublishProfiles
                        ?? new ObservableCollection<YouTubePublishProfile>();
      Categories = new ObservableCollection<KeyValuePair<string, string>>();
      PrivacyStatuses = Enum.GetValues(typeof(PrivacyStatus))
                            .Cast<PrivacyStatus>()
                            .ToList();
      // Enum.GetValues orders by underlying value, so this picks the lowest-valued status.
      SelectedPrivacyStatus = PrivacyStatuses.FirstOrDefault();
    }

    public ObservableCollection<YouTubePublishProfile> PublishProfiles { get; }

    public YouTubePublishProfile SelectedPublishProfile
    {
      get { return _publishProfile; }
      set
      {
        if (Equals(value, _publishProfile)) return;
        _publishProfile = value;
        ActualizeProfile();
        OnPropertyChanged();
      }
    }

    public ObservableCollection<KeyValuePair<string, string>> Categories { get; set; }

    public KeyValuePair<string, string> SelectedCategory
    {
      get { return _selectedCategory; }
      set
      {
        if (value.Equals(_selectedCategory)) return;
        _selectedCategory = value;
        OnPropertyChanged();
      }
    }

    public List<PrivacyStatus> PrivacyStatuses { get; }

    public PrivacyStatus SelectedPrivacyStatus
    {
      get { return _privacyStatus; }
      set
      {
        if (value == _privacyStatus) return;
        _privacyStatus = value;
        OnPropertyChanged();
      }
    }

    public string Tags
    {
      get { return _tags; }
      set
      {
        if (value == _tags) return;
        _tags = value;
        OnPropertyChanged();
      }
    }

    private void ActualizeProfile()
    {
      // Clearing the selection leaves the previous categories in place.
      if (SelectedPublishProfile == null) return;
      // Queued on the dispatcher so the bound Categories collection is only changed on the UI
      // thread.
      Application.Current.Dispatcher.InvokeAsync(async () =>
      {
        await ReloadCategories();
      });
    }

    private async Task ReloadCategories()
    {
      // Example: selecting profile A takes version 1, then B takes 2; when A's authorization
      // completes, 1 != 2 and A's results are dropped.
      var version = ++_reloadVersion;
      // Captured so the later awaits use the profile this reload began with, even if the selection
      // changes meanwhile.
      var profile = SelectedPublishProfile;
      // Cleared before the network calls, so the list stays empty while loading or after a
      // failure.
      Categories.Clear();
      // One two-second budget covers authorization and the category request together.
      using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(2.0)))
      {
        var token = cts.Token;
        try
        {
          var credentials = await GoogleAuthorizationHelper.AuthorizeAsync(
            profile.UserId,
            ConfigRepository.GetSecretsPath(),
            ConfigRepository.GetFileStoreDirectory(),
            token);
          if (version != _reloadVersion) return;

          using (var publisher = new YouTubePublisher(credentials))
          {
            var categories = await publisher.GetCategories(profile.RegionCode, token);
            if (version != _reloadVersion) return;
            foreach (var pair in categories)
            {
              Categories.Add(pair);
              // If no key matches, the previous SelectedCategory value remains.
              if (pair.Key == profile.DefaultCategoryId)
              {
                SelectedCategory = pair;
              }
            }
          }
        }
        catch (OperationCanceledException)
        {
          // Reached when the two-second token expires; reported as a timeout warning and not
          // logged.
          MessageBox.Show(
            Resources.OperationCanceledDueToTimeout,
            Resources.Warning,
            MessageBoxButton.OK,
            MessageBoxImage.Warning);
        }
        catch (Exception ex)
        {
          // Any other failure is logged, then reported with the OAuth2 connection error message.
          ex.LogException();
          MessageBox.Show(
            Resources.ErrorConnectionToGoogleOAuth2,
            Resources.Error,
            MessageBoxButton.OK,
            MessageBoxImage.Error);
        }
      }
    }

    public bool IsValid()
    {
      // A default pair has null key and value, so this rejects the state where no category has
      // been selected.
      return SelectedPublishProfile != null &&
             !SelectedCategory.Equals(default(KeyValuePair<string, string>));
    }
  }
}
