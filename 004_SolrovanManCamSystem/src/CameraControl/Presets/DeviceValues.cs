using System.Collections.Generic;
using D3API.Common.Generic;
using Solrovan.ManCamSystem.Objects.Driver;

namespace Solrovan.ManCamSystem.CameraControl.Presets
{
    /// <summary>
    /// What the camera control reported: its cameras, the active one, the presets and how many
    /// presets a camera can keep.
    /// </summary>
    public class DeviceValues
    {
        public DeviceValues()
        {
            Devices = new List<ICamera>();
            Presets = new ThreadSafeList<IDevicePreset>();
        }

        public List<ICamera> Devices { get; private set; }

        public ICamera ActiveDevice { get; set; }

        public ThreadSafeList<IDevicePreset> Presets { get; private set; }

        public int MaxPresetsCount { get; set; }
    }
}
