/*
 * A preset that groups other presets; the constructor starts it with an empty list so callers can
 * add to it directly.
 */
using System.Collections.Generic;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    public class GroupPreset : IDevicePreset
    {
        public GroupPreset()
        {
            DevicePresets = new List<IDevicePreset>();
        }

        public List<IDevicePreset> DevicePresets { get; set; }
    }
}
