using System;
using System.Linq;
using Host;
using VisualRadioPlugin;
using VisualRadioPlugin.BL.Components.Specific.Devices.Events;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.Drivers;
using VisualRadioPlugin.Drivers.Visca;
using VisualRadioPlugin.Utils.EventManagers.Events;
using Xunit;

namespace VisualRadio.Tests
{
    /// <summary>
    /// A camera's preset applied through the devices component of the scene manager, started from
    /// samples/visualradio.cfg over a config with the camera, as a scene or an action asks for it.
    /// </summary>
    public class DeviceDriverTests
    {
        /// <summary>
        /// The devices component's answer to a request for the camera's one preset; the host then
        /// shuts the plug-in down, with no error.
        /// </summary>
        private static LocalEventType? ApplyPreset(DeviceConfig device, BaseDevicePreset preset)
        {
            device.Presets.Add(new DevicePresetConfig { Id = 1, Preset = preset });
            device.SerializePresets();
            using (var folder = new SampleFolder(new PluginConfig { ConfigVersion = "1", Devices = { device } }))
            using (var host = new PluginHost())
            {
                host.Load(folder.HostConfig);
                Assert.Empty(host.Errors);
                var plugin = (VisualRadioScenePlugin)host.Plugins.Single().Plugin;
                var local = new LocalCatcher(plugin.EventManager);
                var guid = Guid.NewGuid();
                plugin.EventManager.FireEvent(new DeviceSetPresetEvent(null, LocalEventType.Request, guid, device.Id, 1));
                var reply = local.Next<DeviceSetPresetEvent>(10000, e => e.Guid == guid && e.Type != LocalEventType.Request);
                host.Shutdown();
                Assert.Empty(host.Errors);
                return reply?.Type;
            }
        }

        [Fact]
        public void ACameraWhoseDriverTheFactoryRefusesIsAnsweredFailed()
        {
            // VISCA addresses go from 1 to 7.
            var device = new DeviceConfig { Id = 1, Name = "Cam 8", ProtocolType = CameraProtocolType.Visca, IpAddress = "127.0.0.1", Port = "5678", CameraId = 8 };
            Assert.Equal(LocalEventType.Failed, ApplyPreset(device, new ViscaPreset()));
        }
    }
}
