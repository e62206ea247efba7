/*
 * Local event that asks the device with DeviceId to move to the preset with PresetId; the type and
 * guid go straight to the base event.
 */
using System;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Specific.Devices.Events
{
    public class DeviceSetPresetEvent : BaseLocalEvent
    {
        public int DeviceId { get; }

        public int PresetId { get; }

        public DeviceSetPresetEvent(object sender, LocalEventType type, Guid guid, int device_id, int preset_id)
            : base(sender, type, guid)
        {
            DeviceId = device_id;
            PresetId = preset_id;
        }

        public override string GetDescription()
        {
            // For device 3 and preset 7 this gives "DeviceSetPresetEvent - 3:7".
            return $"{nameof(DeviceSetPresetEvent)} - {DeviceId}:{PresetId}";
        }
    }
}
