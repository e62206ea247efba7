using System.Linq;
using Host;
using VisualRadioPlugin;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.Properties;
using VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs;
using VisualRadioPlugin.ViewModels.Dialogs.Configs;
using Xunit;

namespace VisualRadio.Tests
{
    /// <summary>
    /// The settings dialog's view models over the running scene manager's config (started from
    /// samples/visualradio.cfg), saved through its config repository. The dialog itself keeps
    /// its window in a WPF-typed field, which Mono can't load: its tabs are used as it joins them.
    /// </summary>
    public class SettingsDialogTests
    {
        [Fact]
        public void TheTabsLoadTheConfigADeviceWithoutANameIsRefusedAndAnAcceptedEditIsSaved()
        {
            using (var folder = new SampleFolder(new PluginConfig
            {
                ConfigVersion = "1",
                Detectors = { new DetectorConfig { Id = 3, Name = "Mic 1", SignalDetectorPluginId = "MIC1" } }
            }))
            using (var host = new PluginHost())
            {
                host.Load(folder.HostConfig);
                Assert.Empty(host.Errors);
                var plugin = (VisualRadioScenePlugin)host.Plugins.Single().Plugin;

                // As the plug-in opens the dialog: over the stored config, the tabs sharing one id
                // provider (a new storage for a config without one).
                var config = plugin.ConfigRepository.ForceLoadPluginConfig();
                config.IdStorage = new ModelIdStorage();
                var detectors = new DetectorSettingTabViewModel(Resources.AudioDetectors, config, new ModelIdProvider(config.IdStorage));
                detectors.TabModelToViewModel();
                Assert.Equal("Mic 1", detectors.SelectedItem.Name);

                // A new camera, as the cameras tab adds one: without a name it can't be checked or accepted.
                var connection = new DeviceConnectionEditDialogViewModel(config.Devices);
                connection.DeviceConfigModel.IpAddress = "127.0.0.1";
                connection.DeviceConfigModel.Port = "5678";
                connection.DeviceConfigModel.CameraId = 1;
                connection.DeviceConfigModel.Name = " ";
                Assert.False(connection.CheckConnectionCommand.CanExecute(null));
                connection.DeviceConfigModel.Name = "Cam A";
                Assert.True(connection.CheckConnectionCommand.CanExecute(null));

                // A detector added and named, the dialog's OK (check, write back), and the save.
                detectors.AddItemClickCommand.Execute(null);
                detectors.SelectedItem.Name = "Presenter";
                Assert.True(detectors.HasChanges);
                Assert.True(detectors.TabCheckViewModel() && detectors.TabViewModelToModel());
                plugin.ConfigRepository.StorePluginConfig(config);

                var stored = plugin.ConfigRepository.ForceLoadPluginConfig();
                Assert.Equal(new[] { "3 Mic 1", "1 Presenter" }, stored.Detectors.Select(x => x.Id + " " + x.Name));
                Assert.Equal(1, stored.IdStorage.LastIds["DetectorConfig"]);
                Assert.Equal(2, plugin.ConfigRepository.CachedConfig.Detectors.Count);
            }
        }
    }
}
