/*
 * Backs the settings tab that lists YouTube publish profiles held in a caller-supplied collection.
 * Add and Edit open the profile dialogs as modal windows through SettingsDialogManager, and Delete
 * removes the selected profile after confirmation. When a profile's Google authorization is
 * abandoned, by cancelling an add after connecting or by deleting, its user id is passed to
 * ReauthorizeAsync on a background task that only logs failures. Selection defaults to the profile
 * whose name sorts first.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using PodCasts.Infrastructure.Domain;
using PodCasts.Infrastructure.YouTube;
using PodCasts.Settings.Models.YouTube;
using WpfUtils.Notifiers;
using WpfUtils.Windows.Helpers;

namespace PodCasts.Settings.ViewModels.YouTube
{
    public class YouTubeTabViewModel : BaseTabEditorDialogViewModel
    {
        private YouTubePublishProfile _selectedItem;

        public YouTubeTabViewModel(ObservableCollection<YouTubePublishProfile> profiles) : base(
            HostingType.StrEnumYoutube.ToString())
        {
            AddCommand = new RelayCommand(Add);
            EditCommand = new RelayCommand(Edit, () => SelectedItem != null);
            DeleteCommand = new RelayCommand(Delete, () => SelectedItem != null);
            Items = profiles ?? new ObservableCollection<YouTubePublishProfile>();
            SetFirstOrDefaultSelection();
        }
        public ObservableCollection<YouTubePublishProfile> Items { get; }
        public YouTubePublishProfile SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(value, _selectedItem))
                    return;
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        public ICommand AddCommand { get; }
        private void Add()
        {
            // The "N" format gives 32 hex digits without hyphens; this id keys the new profile's
            // Google authorization.
            string user_id = Guid.NewGuid().ToString("N");
            using (var dlg = new AddYouTubePublishProfileViewModel(user_id)
            {
                WindowTitle = Properties.Resources.AddingPublishProfile
            })
            {
                if (SettingsDialogManager.ShowDialog(dlg, CurrentWindow, false) != true)
                {
                    // When the dialog is cancelled after a successful connect, the unused user id
                    // is handed to ReauthorizeAsync on a thread-pool task so the UI is not
                    // blocked; any failure is only logged.
                    if (dlg.IsConnected)
                    {
                        Task.Run(async () =>
                        {
                            try
                            {
                                await GoogleAuthorizationHelper.ReauthorizeAsync(user_id,
                                    ConfigRepository.GetFileStoreDirectory());
                            }
                            catch (Exception e)
                            {
                                PluginLog.LogException(e);
                            }
                        });
                    }
                    return;
                }
                var model = dlg.Model;
                Items.Add(model);
                SelectedItem = model;
            }
        }
        public ICommand EditCommand { get; }
        private void Edit()
        {
            // The dialog edits a copy, so cancelling leaves the selected profile unchanged; after
            // acceptance only the name, region and category are copied back, and the user id stays
            // as it was.
            var model = new YouTubePublishProfile
            {
                Name = SelectedItem.Name,
                UserId = SelectedItem.UserId,
                RegionCode = SelectedItem.RegionCode,
                DefaultCategoryId = SelectedItem.DefaultCategoryId
            };
            using (var dlg = new EditYouTubePublishProfileViewModel(model)
            {
                WindowTitle = Properties.Resources.EditingPublishProfile
            })
            {
                if (SettingsDialogManager.ShowDialog(dlg, CurrentWindow, false) != true)
                    return;
                SelectedItem.Name = model.Name;
                SelectedItem.RegionCode = model.RegionCode;
                SelectedItem.DefaultCategoryId = model.DefaultCategoryId;
            }
        }
        public ICommand DeleteCommand { get; }
        private void Delete()
        {
            MessageBoxHelper.AskToExecuteAction(Properties.Resources.DeleteWarningUndoneAction, () =>
            {
                // The id is read before the removal, because SetFirstOrDefaultSelection then
                // changes SelectedItem while the background task may still be starting.
                string user_id = SelectedItem.UserId;
                Task.Run(async () =>
                {
                    try
                    {
                        await GoogleAuthorizationHelper.ReauthorizeAsync(user_id,
                            ConfigRepository.GetFileStoreDirectory());
                    }
                    catch (Exception e)
                    {
                        PluginLog.LogException(e);
                    }
                });
                Items.Remove(SelectedItem);
                SetFirstOrDefaultSelection();
            });
        }
        public override string WindowTitle { get; set; }
        protected override void ModelToViewModel() => SetFirstOrDefaultSelection();
        protected override bool CheckViewModel() => true;
        protected override bool ViewModelToModel() => true;
        /// <summary>
        /// Returns null for an empty list, which disables Edit and Delete.
        /// </summary>
        private void SetFirstOrDefaultSelection() => SelectedItem = Items.OrderBy(x => x.Name).FirstOrDefault();
    }
}
