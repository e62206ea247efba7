using System;
using System.Linq;
using Host;
using VisualRadioPlugin;
using VisualRadioPlugin.BL.Components.Common.Events;
using VisualRadioPlugin.BL.Components.Specific.Scenes.Events;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.BL.Models.Types;
using VisualRadioPlugin.Drivers;
using VisualRadioPlugin.Drivers.Visca;
using VisualRadioPlugin.Utils.EventManagers.Events;
using Xunit;

namespace VisualRadio.Tests
{
    /// <summary>
    /// The scene manager started from samples/visualradio.cfg over a config with a VISCA camera of
    /// the test's own: scene changes and source switches send the camera its presets.
    /// </summary>
    public class DevicePresetTests
    {
        private static DevicePresetConfig Preset(int id, int pan)
        {
            return new DevicePresetConfig { Id = id, Preset = new ViscaPreset { PanSpeed = 24, TiltSpeed = 20, PanPosition = pan, FocusAuto = true, WhiteBalanceType = CameraWhiteBalanceType.Auto } };
        }

        /// <summary>
        /// The next pan-tilt position the camera is sent: the first of the packets that apply a
        /// preset.
        /// </summary>
        private static string NextPanTilt(ViscaCameraPeer camera)
        {
            string packet;
            while ((packet = camera.Next()) != null && !packet.StartsWith("81 01 06 02"))
            {
            }
            return packet;
        }

        [Fact]
        public void SceneChangeSendsTheDefaultPresetAndEachSwitchToTheSourceAPresetOtherThanItsLast()
        {
            using (var camera = new ViscaCameraPeer())
            {
                var device = new DeviceConfig
                {
                    Id = 1, Name = "Cam 1", ProtocolType = CameraProtocolType.Visca, IpAddress = "127.0.0.1", Port = camera.Port.ToString(), CameraId = 1,
                    Presets = { Preset(1, 0x0100), Preset(2, 0x0200), Preset(3, 0x0300) }
                };
                device.SerializePresets();
                var source = new SceneSourceConfig { Id = 10, Name = "Host", Type = SceneSourceType.Camera, VideoSourceId = 5, DeviceId = 1, DeviceDefaultPresetId = 1 };
                source.DevicePresets.Add(new DevicePreset { PresetId = 2, ActivateLogicType = DevicePresetActivateLogicType.WithCurrentSceneSource });
                source.DevicePresets.Add(new DevicePreset { PresetId = 3, ActivateLogicType = DevicePresetActivateLogicType.WithCurrentSceneSource });
                using (var folder = new SampleFolder(new PluginConfig
                {
                    ConfigVersion = "1",
                    Mixers = { new MixerConfig { Id = 1, Name = "vMix", MixerType = MixerType.Vmix, IpAddress = "127.0.0.1", Sources = { new VideoSourceConfig { Id = 5, Name = "Camera 1" } } } },
                    Devices = { device },
                    Scenes = { new SceneConfig { Id = 7, Name = "Studio", MixerId = 1, Sources = { source } } }
                }))
                using (var host = new PluginHost())
                {
                    host.Load(folder.HostConfig);
                    Assert.Empty(host.Errors);
                    var plugin = (VisualRadioScenePlugin)host.Plugins.Single().Plugin;

                    // The host's "not licensed": the scene isn't loaded and the camera hears nothing.
                    plugin.EventManager.FireEvent(new ChangeSceneRequestCommonEvent(this, Guid.NewGuid(), 7));
                    Assert.Null(camera.Next(500));
                    Assert.Null(plugin.StateComponent.SceneState);

                    using (new GrantedLicence())
                    {
                        plugin.EventManager.FireEvent(new ChangeSceneRequestCommonEvent(this, Guid.NewGuid(), 7));
                        Assert.Equal("81 01 06 02 18 14 00 01 00 00 00 00 00 00 FF", NextPanTilt(camera));

                        // The new scene starts in auto mode, which puts its one source on air: one
                        // of the source's presets. Switched to by hand, the source takes the other.
                        var first = NextPanTilt(camera);
                        plugin.EventManager.FireEvent(new SceneStateChangeEvent(this, LocalEventType.Request, Guid.NewGuid(), "AutoMode", false));
                        plugin.EventManager.FireEvent(new SceneActionEvent(this, LocalEventType.Request, Guid.NewGuid(), SceneRequestActionType.ChangeActiveSource, 10));
                        var second = NextPanTilt(camera);
                        Assert.Equal(new[] { "81 01 06 02 18 14 00 02 00 00 00 00 00 00 FF", "81 01 06 02 18 14 00 03 00 00 00 00 00 00 FF" },
                            new[] { first, second }.OrderBy(x => x));
                    }
                }
            }
        }
    }
}
