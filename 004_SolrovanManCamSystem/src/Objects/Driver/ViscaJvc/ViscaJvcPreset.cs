/*
 * Extends ViscaPreset with the slot number under which the camera stores its position.
 * CameraPresetId is serialized through DataContract, and UpdateBy copies it after the base fields,
 * throwing InvalidCastException for other preset types.
 */
namespace Solrovan.ManCamSystem.Objects.Driver.ViscaJvc
{

    using System.Runtime.Serialization;

    [DataContract]
    public class ViscaJvcPreset : ViscaPreset
    {
        #region properties

        [DataMember]
        public int CameraPresetId { get; set; }

        #endregion // properties
        
        #region IDevicePreset Members

        public override void UpdateBy(IDevicePreset base_preset)
        {
            base.UpdateBy(base_preset);
            var viscaJvcPreset = (ViscaJvcPreset)base_preset;
            this.CameraPresetId = viscaJvcPreset.CameraPresetId;
        }

        #endregion IDevicePreset Members
    }
}
