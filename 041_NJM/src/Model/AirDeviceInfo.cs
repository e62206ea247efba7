/*
 * Serializable record pairing a name with a remote device name, input number and trigger state,
 * without change notification.
 */
using System.Runtime.Serialization;

namespace NJM.Model
{
    [DataContract]
    public class AirDeviceInfo
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string RemoteDeviceName { get; set; }
        [DataMember] public uint InputNumber { get; set; }
        [DataMember] public bool TriggerState { get; set; }
    }
}
