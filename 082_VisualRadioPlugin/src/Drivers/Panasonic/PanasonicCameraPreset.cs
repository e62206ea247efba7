/*
 * Adds a JSON-serialized playback speed to the base preset; UpdateBy copies the base fields, then
 * the speed, and throws unless given a PanasonicCameraPreset.
 */
using Newtonsoft.Json;
using VisualRadioPlugin.Drivers.Visca;

namespace VisualRadioPlugin.Drivers.Panasonic
{
    [JsonObject(MemberSerialization.OptIn)]
    public class PanasonicCameraPreset : ViscaPreset
    {
        [JsonProperty(PropertyName = "playbackSpeed")]
        public int PlaybackSpeed { get; set; }

        public override void UpdateBy(BaseDevicePreset base_preset)
        {
            base.UpdateBy(base_preset);
            var panPreset = (PanasonicCameraPreset)base_preset;

            PlaybackSpeed = panPreset.PlaybackSpeed;
        }
    }
}
