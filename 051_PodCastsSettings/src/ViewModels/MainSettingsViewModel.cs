/*
 * View model for the main settings dialog, owning four tab view models that are each built over
 * one part of the config. Loading, checking and saving fan out to every tab. The current window
 * and disposal are also passed down to each tab. Selecting a tab reloads that tab from its model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PodCasts.Settings.Models;
using PodCasts.Settings.ViewModels.Common;
using PodCasts.Settings.ViewModels.Templates;
using PodCasts.Settings.ViewModels.YouTube;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace PodCasts.Settings.ViewModels
{
    public sealed class MainSettingsViewModel : BaseEditorDialogViewModel
    {
        public List<BaseTabEditorDialogViewModel> Tabs { get; }

        public BaseTabEditorDialogViewModel SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                // Reselecting the current tab does nothing; assigning null throws on the next
                // line.
                if (object.Equals(value, _selectedTab))
                    return;

                _selectedTab = value;
                _selectedTab.TabModelToViewModel();

                OnPropertyChanged(nameof(SelectedTab));
            }
        }

        public MainSettingsViewModel(PodCastsConfig pod_casts_config)
        {
            Tabs = new List<BaseTabEditorDialogViewModel>
                   {
                       new CommonTabViewModel(pod_casts_config.CommonSettings),
                       new VideoEncodingTemplatesTabViewModel(pod_casts_config.VideoEncodingTemplates),
                       new VideoTemplatesTabViewModel(pod_casts_config.VideoTemplates),
                       new YouTubeTabViewModel(pod_casts_config.YouTubePublishProfiles)
                   };

            // This selection loads the first tab. ModelToViewModel then loads it again with the
            // rest, and its own reselection is a no-op because that tab is already selected.
            SelectedTab = Tabs.FirstOrDefault();
            ModelToViewModel();
        }

        public override String      WindowTitle { get; set; }
        public override Window      CurrentWindow
        {
            get => _currentWindow;
            set
            {
                _currentWindow = value;
                foreach (var tab in Tabs)
                    tab.CurrentWindow = value;
            }
        }

        protected override void ModelToViewModel()
        {
            Tabs.ForEach(x => x.TabModelToViewModel());
            SelectedTab = Tabs.FirstOrDefault();
        }

        protected override Boolean CheckViewModel()
        {
            // All stops at the first tab that fails, so the tabs after it are not checked.
            return Tabs.All(x => x.TabCheckViewModel());
        }

        protected override Boolean ViewModelToModel()
        {
            // This also short-circuits: if a tab returns false, the tabs after it do not write
            // back, while the ones before it already have.
            return Tabs.All(x => x.TabViewModelToModel());
        }

        protected override void Dispose(Boolean disposing)
        {
            base.Dispose(disposing);

            if (!disposing)
                return;

            foreach (var tab in Tabs)
                tab?.Dispose();
        }

        private Window                       _currentWindow;
        private BaseTabEditorDialogViewModel _selectedTab;
    }
}
