using System;
using System.Collections.Generic;

namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// A scene: its device maps, captions and view logic parameters.
    /// </summary>
    public interface ISceneItem
    {
        string Id { get; set; }

        string Name { get; set; }

        string Description { get; set; }

        UInt32 ScheduleId { get; set; }

        bool Active { get; set; }

        List<DeviceMap> DeviceMapItems { get; set; }

        List<TitrationItem> TitrationItems { get; set; }

        ViewLogicParam ViewLogicParam { get; set; }

        void LoadSettings(IValueContainer container);

        void SaveSettings(IValueContainer container);

        DeviceMap FindDevice(string deviceId);

        DeviceMap GetVirtualDevice(string virtualDeviceId);

        DeviceMap GetPhysicalDevice(string physDeviceId);

        DeviceMap GetFirstDeviceForDetector(string detectorId);

        List<DeviceMap> GetDevicesForDetector(string detectorId);
    }
}
