using System;
using System.Runtime.Serialization;

namespace LoudnessComponent.Models
{
    /// <summary>
    /// Entity of the schedules database model that SCHEDULES names as a known type of its
    /// serialized graph; this component reads none of its columns.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class SCHCOM_MESSAGES
    {
    }
}
