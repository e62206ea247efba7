/*
 * Applies device presets on request. Each DeviceSetPresetEvent of Request type is handled on a
 * thread-pool task. That task finds or builds the device for the given id, applies the matching
 * preset through its driver, and fires a reply with the same Guid marked Done or Failed. Devices
 * are cached per id and kept in step with the cached configuration. A device removed from the
 * config is dropped and its driver disposed, a changed connection rebuilds the device, and changed
 * presets are updated in place.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using VisualRadioPlugin.BL.Components.Common;
using VisualRadioPlugin.BL.Components.Specific.Devices.Events;
using VisualRadioPlugin.BL.Components.Specific.Devices.Utils;
using VisualRadioPlugin.Drivers;
using VisualRadioPlugin.Utils;
using VisualRadioPlugin.Utils.EventManagers;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Specific.Devices.Brains
{
    public class DevicesBrain : BaseEventSubscriber
    {
        private readonly ConfigRepository _configRepository;

        private readonly ConcurrentDictionary<int, Device> _devices = new ConcurrentDictionary<int, Device>();

        public DevicesBrain(ILocalEventManager event_manager, ConfigRepository config_repository) : base(event_manager)
        {
            _configRepository = config_repository;
        }

        public override string LocalSubscriberName => nameof(DevicesBrain);

        public override void OnLocalEvent(ILocalEvent incoming)
        {
            var request = incoming as DeviceSetPresetEvent;
            if (request != null && incoming.Type == LocalEventType.Request)
            {
                // Task.Run keeps driver calls off the event thread; separate requests, even for
                // the same device, can run at the same time.
                Task.Run(() => OnDeviceSetPresetEvent(request));
            }
        }

        private void OnDeviceSetPresetEvent(DeviceSetPresetEvent evt)
        {
            var device = GetOrBuildDevice(evt.DeviceId);
            var preset = device?.Config.Presets.FirstOrDefault(x => x.Id == evt.PresetId);
            // Status starts as Failed, so a missing device, driver or preset leads to a Failed
            // reply.
            var status = LocalEventType.Failed;
            if (device?.Driver != null && preset?.Preset != null)
            {
                device.Driver.ApplyPreset(preset.Preset);
                status = LocalEventType.Done;
            }
            else
            {
                PluginLog.LogWarning($"Failed to activate camera preset. Preset not found: {$"DeviceId={evt.DeviceId}, PresetId={evt.PresetId}"}");
            }
            var done_event = new DeviceSetPresetEvent(this, status, evt.Guid, evt.DeviceId, evt.PresetId);
            EventManager.FireEvent(done_event);
        }

        private Device GetOrBuildDevice(int device_id)
        {
            var device_config = _configRepository.CachedConfig?.Devices?.FirstOrDefault(x => x.Id == device_id);
            // When the device is no longer in the config, or no config is cached, its cached
            // instance is removed and its driver disposed, so a deleted device releases its
            // connection.
            if (device_config == null)
            {
                if (_devices.TryRemove(device_id, out var old_device))
                {
                    old_device.Driver?.Dispose();
                }

                return null;
            }

            var device = _devices.GetOrAdd(device_id, i => BuildDevice(device_config));
            // A change in connection settings rebuilds the device, and the replaced driver is
            // disposed inside AddOrUpdate.
            if (device.Config.GetConnectionHashCode() != device_config.GetConnectionHashCode())
            {
                device = BuildDevice(device_config);
                _devices.AddOrUpdate(device_id,
                                     i => device,
                                     (i, old_device) =>
                                     {
                                         old_device.Driver?.Dispose();
                                         return device;
                                     });
            }

            // A change that touches only the presets keeps the existing driver and connection, and
            // UpdatePresets refreshes them from the new config.
            if (device.Config.GetPresetsHashCode() != device_config.GetPresetsHashCode())
            {
                device.UpdatePresets(device_config);
            }

            return device;
        }

        private Device BuildDevice(Models.Configs.DeviceConfigs.DeviceConfig device_config)
        {
            // The same callback receiver goes to both the driver and the Device that stores it.
            var callback = new LocalCallBackReceiver();
            var driver = DeviceDriverFactory.Build(device_config, callback);
            return new Device(device_config, driver, callback);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Disposes the driver of each cached device; the devices themselves stay in the
            // dictionary.
            foreach (var device in _devices.Values.ToList())
            {
                device.Driver?.Dispose();
            }
        }
    }
}
