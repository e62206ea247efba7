using System.Collections.ObjectModel;
using System.Linq;
using CommonUtils.ModelProviders;
using Newtonsoft.Json;
using VisualRadioPlugin.BL.Components.Specific.Devices.Utils;

namespace VisualRadioPlugin.BL.Models.Configs.DeviceConfigs
{
    /// <summary>
    /// A PTZ camera: protocol, address (IP, port, camera id) and its presets. A preset is kept
    /// in the file as JSON of the protocol's preset class (SerializePresets before saving,
    /// DeserializePresets after loading).
    /// </summary>
    public class DeviceConfig : BaseNamedModel
    {
        [JsonProperty]
        public CameraProtocolType ProtocolType { get; set; }

        [JsonProperty]
        public string IpAddress { get; set; }

        [JsonProperty]
        public string Port { get; set; }

        [JsonProperty]
        public int CameraId { get; set; }

        [JsonProperty]
        public bool ErrorLog { get; set; }

        [JsonProperty]
        public ObservableCollection<DevicePresetConfig> Presets { get; set; } = new ObservableCollection<DevicePresetConfig>();

        /// <summary>
        /// The device's id as the drivers name their camera.
        /// </summary>
        public string UniqId => Id.ToString();

        public void SerializePresets()
        {
            foreach (var preset in Presets)
                preset.PresetJson = preset.Preset == null ? null : JsonConvert.SerializeObject(preset.Preset);
        }

        public void DeserializePresets()
        {
            if (Presets == null)
                Presets = new ObservableCollection<DevicePresetConfig>();

            var preset_type = DevicePresetFactory.Build(this)?.GetType();
            foreach (var preset in Presets)
                preset.Preset = preset_type == null || string.IsNullOrEmpty(preset.PresetJson)
                    ? null
                    : (Drivers.BaseDevicePreset)JsonConvert.DeserializeObject(preset.PresetJson, preset_type);
        }

        /// <summary>
        /// A copy to edit the connection on: the same presets, no subscribers.
        /// </summary>
        public DeviceConfig CloneConfig()
        {
            return new DeviceConfig
            {
                Id = Id,
                Name = Name,
                ProtocolType = ProtocolType,
                IpAddress = IpAddress,
                Port = Port,
                CameraId = CameraId,
                ErrorLog = ErrorLog,
                Presets = Presets
            };
        }

        /// <summary>
        /// True when the name and the connection are the same.
        /// </summary>
        public bool EqualConfig(DeviceConfig config)
        {
            return Name == config.Name && ProtocolType == config.ProtocolType && IpAddress == config.IpAddress &&
                   Port == config.Port && CameraId == config.CameraId && ErrorLog == config.ErrorLog;
        }

        /// <summary>
        /// Equal for configs that reach the same camera the same way.
        /// </summary>
        public int GetConnectionHashCode()
        {
            unchecked
            {
                var hash = (int)ProtocolType;
                hash = hash * 397 ^ (IpAddress?.GetHashCode() ?? 0);
                hash = hash * 397 ^ (Port?.GetHashCode() ?? 0);
                hash = hash * 397 ^ CameraId;
                return hash * 397 ^ ErrorLog.GetHashCode();
            }
        }

        /// <summary>
        /// Equal for configs with the same presets.
        /// </summary>
        public int GetPresetsHashCode()
        {
            unchecked
            {
                return Presets.Aggregate(17, (hash, p) => hash * 397 ^ p.Id ^ (p.Name?.GetHashCode() ?? 0) ^
                    (p.Preset == null ? 0 : JsonConvert.SerializeObject(p.Preset).GetHashCode()));
            }
        }
    }
}
