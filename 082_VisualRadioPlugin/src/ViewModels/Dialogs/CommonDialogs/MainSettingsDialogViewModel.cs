using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VisualRadioPlugin.BL.Components.Common;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.Properties;
using VisualRadioPlugin.Utils.EventManagers;
using VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs
{
    /// <summary>
    /// Вью-модель диалога настроек.
    /// </summary>
    public sealed class MainSettingsDialogViewModel : BaseEditorDialogViewModel
    {
        #region private members
        /// <summary>
        /// Текущее окно.
        /// </summary>
        private Window _currentWindow;

        /// <summary>
        /// Выбранная закладка.
        /// </summary>
        private BaseTabEditorDialogViewModel _selectedTab;
        #endregion

        #region Ctor
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="window_title">Заголовок окна</param>
        /// <param name="plugin_config">Модель конфигурации приложения.</param>
        /// <param name="state_component">Компонент управления камерами.</param>
        /// <param name="event_manager">Менеджер событий.</param>
        public MainSettingsDialogViewModel(string window_title, PluginConfig plugin_config, StateComponent state_component, ILocalEventManager event_manager)
        {
            Model = plugin_config;
            WindowTitle = window_title;

            // Older configs may lack an id storage; one is created so the tabs share a single id
            // provider.
            if(Model.IdStorage == null)
                Model.IdStorage = new ModelIdStorage();

            var id_provider = new ModelIdProvider(Model.IdStorage);

            // Tab order fixes the meaning of LastSettingsTabIndex. License-dependent tabs shift
            // the indexes of the tabs after them.
            Tabs = new List<BaseTabEditorDialogViewModel>
            {
                new MixersSettingTabViewModel(Resources.VideoMixers, Model, id_provider),
                new DetectorSettingTabViewModel(Resources.AudioDetectors, Model, id_provider),
            };

            if (VisualRadioPluginLicenseChecker.HasCameraControlLicense)
            {
                Tabs.Add(new DeviceSettingTabViewModel(Resources.Cameras, Model, id_provider, state_component, event_manager));
            }

            if (VisualRadioPluginLicenseChecker.HasSceneManagerLicense)
            {
                Tabs.Add(new ScenesSettingTabViewModel(Resources.Scenes, Model, id_provider));
            }

            if (VisualRadioPluginLicenseChecker.HasActionManagerLicense)
            {
                Tabs.Add(new ExternalActionSettingTabViewModel(Resources.ExternalActions, Model, event_manager, id_provider));
            }

            // The plugin settings tab is always added last, whatever licenses are present.
            Tabs.Add(new PluginSettingTabViewModel(Resources.PluginSettings, Model));
            ModelToViewModel();
        }
        #endregion Ctor

        #region Public properties
        /// <summary>
        /// Конфигурация приложения.
        /// </summary>
        public PluginConfig Model { get; }

        /// <summary>
        /// Заголовок окна.
        /// </summary>
        public override string WindowTitle { get; set; }

        /// <summary>
        /// Закладки.
        /// </summary>
        public List<BaseTabEditorDialogViewModel> Tabs { get; }

        /// <summary>
        /// Выбранная закладка.
        /// </summary>
        public BaseTabEditorDialogViewModel SelectedTab
        {
            get => _selectedTab;
            set
            {
                if (Equals(value, _selectedTab))
                    return;

                _selectedTab = value;
                // Every tab switch reloads that tab from the model, which sets it to null if the
                // value passed in is null.
                _selectedTab.TabModelToViewModel();
                OnPropertyChanged("SelectedTab");
            }
        }

        /// <summary>
        /// Текущее окно.
        /// </summary>
        public override Window CurrentWindow
        {
            get => _currentWindow;
            set
            {
                _currentWindow = value;
                // The window is passed on to every tab, so their message boxes have an owner.
                Tabs.ForEach(x => x.CurrentWindow = value);
            }
        }

        /// <summary>
        /// Возвращает или задает можно ли закрыть окно после клика по кнопке "Закрыть".
        /// </summary>
        public override bool CanCloseWindow
        {
            get
            {
                // При нажатии на крестик диал рерзалт бывает равен null, поэтому не проверяем крестик
                if (CurrentWindow?.DialogResult == true) return true;
                // Если данные закладок не отличаются, то окно закрыть, иначе спрашиваем у пользователя можно ли закрыть.
                return Tabs.All(x => !x.HasChanges) || 
                       MessageBox.Show(Resources.СloseWithoutSavingQuestion,
                           Resources.Warning, MessageBoxButton.YesNo, MessageBoxImage.Question,
                           MessageBoxResult.No) == MessageBoxResult.Yes;
            }
        }

        #endregion

        #region BaseEditorDialogViewModel implementation
        /// <summary>
        /// Конвертировать модель в ViewModel.
        /// </summary>
        protected override void ModelToViewModel()
        {
            Tabs.ForEach(x => x.TabModelToViewModel());

            // Index 0 is rejected by the strict comparison, but the else branch picks the first
            // tab anyway. An out-of-range stored index also falls back there.
            if (0 < Model.LastSettingsTabIndex && Model.LastSettingsTabIndex < Tabs.Count)
            {
                SelectedTab = Tabs[Model.LastSettingsTabIndex];
            }
            else
            {
                // With no tabs, SelectedTab would be set to null and the setter would throw.
                SelectedTab = Tabs.FirstOrDefault();
            }
        }

        /// <summary>
        /// Проверить ViewModel перед конвертацией в модель.
        /// </summary>
        /// <returns>true - проверка пройдена</returns>
        protected override bool CheckViewModel()
        {
            // All stops at the first tab that fails, so later tabs are not checked.
            return Tabs.All(x => x.TabCheckViewModel());
        }

        /// <summary>
        /// Конвертировать ViewModel в модель.
        /// </summary>
        /// <returns></returns>
        protected override bool ViewModelToModel()
        {
            // Tabs are written in order and writing stops at the first failure; tabs before it
            // have already updated the model.
            return Tabs.All(x => x.TabViewModelToModel());
        }

        /// <summary>
        /// Произошло освобождение неуправляемых ресурсов.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (!disposing)
                return;

            // The null check only guards against null entries in the list.
            foreach (var tab in Tabs)
                tab?.Dispose();
        }
        #endregion
    }
}
