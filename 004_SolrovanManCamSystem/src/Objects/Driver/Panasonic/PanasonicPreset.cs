/*
 * Extends the ViscaPreset data contract with the scene mode, shutter, gain and white balance
 * settings that the Panasonic driver saves and restores. UpdateBy copies the base fields first and
 * then these five. Passing any other preset type throws InvalidCastException at the cast, after
 * the base fields have already been copied.
 */
using System.Runtime.Serialization;

namespace Solrovan.ManCamSystem.Objects.Driver.Panasonic {
    [DataContract]
    public class PanasonicPreset : ViscaPreset
    {
        public PanasonicPreset() : base() { }

        [DataMember]
        public bool FullStateModeAuto { get; set; }

        [DataMember]
        public int ShutterPosition { get; set; }

        [DataMember]
        public int GainPosition { get; set; }

        [DataMember]
        public bool WhiteBalanceAuto { get; set; }

        [DataMember]
        public int WhiteBalanceValue { get; set; }

        public override void UpdateBy(IDevicePreset base_preset)
        {
            base.UpdateBy(base_preset);

            PanasonicPreset preset = (PanasonicPreset)base_preset;

            this.FullStateModeAuto = preset.FullStateModeAuto;
            this.ShutterPosition = preset.ShutterPosition;
            this.GainPosition = preset.GainPosition;
            this.WhiteBalanceAuto = preset.WhiteBalanceAuto;
            this.WhiteBalanceValue = preset.WhiteBalanceValue;
        }
    }
}
