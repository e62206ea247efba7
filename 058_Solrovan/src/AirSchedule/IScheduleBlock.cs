using System;
using System.Collections;

namespace Solrovan.AirSchedule
{
    /// <summary>
    /// A block of a schedule. Type holds a BlockType value, Flags a D23API.BlockFlags and
    /// RetrFlags a D23API.BlockRetrFlags value; Time is the start in the day in milliseconds.
    /// Elements yields IMediaElem items.
    /// </summary>
    public interface IScheduleBlock : IValueContainer, IVCSerializable, ICloneable
    {
        int Type { get; set; }
        uint Flags { get; set; }
        uint RetrFlags { get; set; }
        int ContentVersion { get; }
        int Time { get; set; }
        int DeltaTimeMin { get; set; }
        int DeltaTimeMax { get; set; }
        int Size { get; set; }
        int RealSize { get; set; }
        string Name { get; set; }
        string Comment { get; set; }
        string Description { get; set; }
        string FileName { get; }
        uint GlobalId { get; set; }
        IEnumerable Elements { get; }
        IBlockCloneInfo CloneInfo { get; set; }
        EBlockBehaviour BlockBehaviour { get; set; }
    }
}
