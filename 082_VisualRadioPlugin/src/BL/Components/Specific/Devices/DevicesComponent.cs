/*
 * Owns a DevicesBrain built from the event manager and config repository, and disposes it when the
 * component is disposed.
 */
using System;
using VisualRadioPlugin.BL.Components.Common;
using VisualRadioPlugin.BL.Components.Specific.Devices.Brains;
using VisualRadioPlugin.Utils.EventManagers;

namespace VisualRadioPlugin.BL.Components.Specific.Devices
{
    public class DevicesComponent : IDisposable
    {
        /// <summary>
        /// Exposed so callers work with the brain directly; the component itself only ties its
        /// lifetime to disposal.
        /// </summary>
        public DevicesBrain Brain { get; }

        public DevicesComponent(ILocalEventManager event_manager, ConfigRepository config_repository)
        {
            Brain = new DevicesBrain(event_manager, config_repository);
        }

        public void Dispose()
        {
            Brain?.Dispose();
        }
    }
}
