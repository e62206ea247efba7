using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// A PTZ preset: pan/tilt/zoom/focus/iris positions and the speeds to reach them. It is kept
    /// in the CAMERA_PRESETS table as the XML of its data contract (ToXml/FromXml), so the
    /// Panasonic and JVC presets derived from it keep their own fields too.
    /// </summary>
    [DataContract(Namespace = "solrovan.ru/camera_device_preset_visca")]
    public class ViscaPreset : IDevicePreset
    {
        public ViscaPreset()
        {
            Id = Guid.NewGuid().ToString();
        }

        [DataMember]
        public int PanPosition { get; set; }

        [DataMember]
        public int PanSpeed { get; set; }

        [DataMember]
        public int TiltPosition { get; set; }

        [DataMember]
        public int TiltSpeed { get; set; }

        [DataMember]
        public int ZoomPosition { get; set; }

        [DataMember]
        public int ZoomSpeed { get; set; }

        [DataMember]
        public bool FocusAuto { get; set; }

        [DataMember]
        public int FocusPosition { get; set; }

        [DataMember]
        public int FocusSpeed { get; set; }

        [DataMember]
        public bool IrisAuto { get; set; }

        [DataMember]
        public int IrisPosition { get; set; }

        public override string ToXml()
        {
            var serializer = new DataContractSerializer(GetType());
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text))
            {
                serializer.WriteObject(writer, this);
            }
            return text.ToString();
        }

        /// <summary>
        /// Reads a preset of this type written by ToXml and takes its values.
        /// </summary>
        public override void FromXml(string xml)
        {
            var serializer = new DataContractSerializer(GetType());
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                UpdateBy((IDevicePreset)serializer.ReadObject(reader));
            }
        }

        public override void UpdateBy(IDevicePreset base_preset)
        {
            base.UpdateBy(base_preset);

            var preset = (ViscaPreset)base_preset;
            PanPosition = preset.PanPosition;
            PanSpeed = preset.PanSpeed;
            TiltPosition = preset.TiltPosition;
            TiltSpeed = preset.TiltSpeed;
            ZoomPosition = preset.ZoomPosition;
            ZoomSpeed = preset.ZoomSpeed;
            FocusAuto = preset.FocusAuto;
            FocusPosition = preset.FocusPosition;
            FocusSpeed = preset.FocusSpeed;
            IrisAuto = preset.IrisAuto;
            IrisPosition = preset.IrisPosition;
        }
    }
}
