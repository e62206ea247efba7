/*
 * Wraps either a bare preset id or a real IDevicePreset for display as a custom item. With a
 * preset attached, Id reads and writes go to the preset; without one they use the local id. Name
 * is empty and ignores writes until a preset is attached, and ToString shows Name.
 */
namespace Solrovan.ManCamSystem.Objects.Driver
{
    public class DevicePresetProxy : ICustomItem
    {
        private IDevicePreset devicePreset;

        private string id = string.Empty;

        public DevicePresetProxy(string id)
        {
            this.id = id;
        }

        public DevicePresetProxy(IDevicePreset devPreset)
        {
            devicePreset = devPreset;
        }

        public string Id
        {
            get
            {
                if (devicePreset == null)
                    return id;

                return devicePreset.Id;
            }
            set
            {
                if (devicePreset == null)
                {
                    id = value;
                    return;
                }

                devicePreset.Id = value;
            }
        }

        public string Name
        {
            get
            {
                if (devicePreset == null)
                    return "";

                return devicePreset.Name;
            }
            set
            {
                if (devicePreset == null)
                    return;

                devicePreset.Name = value;
            }
        }

        /// <summary>
        /// Attaching a preset later switches Id to the preset's value; the locally stored id is
        /// kept but no longer returned.
        /// </summary>
        public IDevicePreset DevicePreset
        {
            get { return devicePreset; }
            set { devicePreset = value; }
        }
        
        public override string ToString()
        {
            return Name;
        }
    }
}
