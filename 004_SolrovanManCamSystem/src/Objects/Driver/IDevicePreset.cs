/*
 * Defines the serializable preset base exchanged with the camera driver service, together with the
 * group membership entry each preset carries. The KnownType attributes let the data contract
 * serializer send the listed protocol-specific presets through members typed as IDevicePreset.
 * UpdateBy copies every contract field from another preset, and the XML hooks are no-ops here.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// One group membership of a preset: the group name and the preset's position within it.
    /// </summary>
    [DataContract(Namespace = "solrovan.ru/group_preset_item")]
    public class GroupPresetItem
    {
        [DataMember]
        public int Order { get; set; }

        [DataMember]
        public string Name { get; set; }
    }

    [DataContract(Namespace = "solrovan.ru/camera_device_preset")]
    [KnownType(typeof(PrecissionControllerPreset))]
    [KnownType(typeof(ViscaPreset))]
    [KnownType(typeof(Panasonic.PanasonicPreset))]
    [KnownType(typeof(ViscaJvc.ViscaJvcPreset))]
    public abstract class IDevicePreset
    {
        [DataMember]
        public virtual string Id { get; set; }

        [DataMember]
        public virtual string InternalId { get; set; }

        [DataMember]
        public virtual string Name { get; set; }

        [DataMember]
        public virtual string CameraId { get; set; }

        [DataMember]
        public virtual int ScheduleId { get; set; }

        [DataMember]
        public virtual List<GroupPresetItem> Groups { get; set; }

        /// <summary>
        /// Returns an empty string in the base class.
        /// </summary>
        public virtual string ToXml()
        {
            return string.Empty;
        }

        public virtual void FromXml(string xml)
        {
        }

        /// <summary>
        /// Groups is assigned by reference, so both presets share one list afterwards and changes
        /// to it show in both.
        /// </summary>
        public virtual void UpdateBy(IDevicePreset preset)
        {
            Id = preset.Id;
            InternalId = preset.InternalId;
            Name = preset.Name;
            CameraId = preset.CameraId;
            ScheduleId = preset.ScheduleId;
            Groups = preset.Groups;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
