using System.Runtime.Serialization;

namespace NJM
{
    using NJM.Model;

    /// <summary>
    /// Settings of a zone of a button (its icon or its text).
    /// </summary>
    [DataContract(Namespace = ConstName.DataContractNamespace, Name = ConstName.ZoneSettingsName)]
    public class CommonZoneSettings
    {
    }
}
