/*
 * Adds to the base preset the camera-side slot number, serialised as cameraPresetId.
 */
using VisualRadioPlugin.Drivers.Visca;
using Newtonsoft.Json;

namespace VisualRadioPlugin.Drivers.ViscaJvc
{
    [JsonObject(MemberSerialization.OptIn)]

    public class ViscaJvcPreset : ViscaPreset
    {
        [JsonProperty(PropertyName = "cameraPresetId")]
        public int CameraPresetId { get; set; }

        /// <summary>
        /// Base fields are copied before the cast, so a source of another preset type throws only
        /// after those fields are already updated.
        /// </summary>
        public override void UpdateBy(BaseDevicePreset base_preset)
        {
            base.UpdateBy(base_preset);
            var preset = (ViscaJvcPreset)base_preset;

            this.CameraPresetId = preset.CameraPresetId;
        }
    }
}
