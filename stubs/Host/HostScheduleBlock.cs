// Stand-in for the native host's schedule block (IScheduleBlock), read from a day file of the
// host's schedule stand-in (see HostSchedule). Its properties and free values are key=value
// pairs (ScheduleItemValues); Elements are HostMediaElem items.
using System;
using System.Collections;
using System.Collections.Generic;
using Solrovan;
using Solrovan.AirSchedule;

namespace Host
{
    public class HostScheduleBlock : ValueNode, IScheduleBlock
    {
        public HostScheduleBlock() : base("block") { }

        public int Type { get; set; } = (int)BlockType.Common;
        public uint Flags { get; set; }
        public uint RetrFlags { get; set; }
        public int ContentVersion { get; set; }
        /// <summary>
        /// Start in the day, milliseconds.
        /// </summary>
        public int Time { get; set; }
        public int DeltaTimeMin { get; set; }
        public int DeltaTimeMax { get; set; }
        /// <summary>
        /// Planned size, milliseconds.
        /// </summary>
        public int Size { get; set; }
        public int RealSize { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }
        public string Description { get; set; }
        public uint GlobalId { get; set; }
        public EBlockBehaviour BlockBehaviour { get; set; }
        public IBlockCloneInfo CloneInfo { get; set; }

        /// <summary>
        /// As the host names a block's file: &lt;schedule folder&gt;\&lt;yyyy-MM-dd&gt;\&lt;block&gt;.blk.
        /// </summary>
        public string FileName { get; internal set; }

        public List<HostMediaElem> Items { get; } = new List<HostMediaElem>();

        public IEnumerable Elements => Items;

        /// <summary>
        /// Writes the block's pairs, and with ScheduleSerializeOptions.SaveChildren its elements as
        /// child nodes "Elem0000", "Elem0001", ...
        /// </summary>
        public void SaveTo(IValueContainer dst, ISerializeOptions options)
        {
            ScheduleItemValues.SaveTo(this, dst);
            if ((options as ScheduleSerializeOptions)?.SaveChildren == true)
                for (int i = 0; i < Items.Count; i++)
                    Items[i].SaveTo(dst.CreateNode("Elem" + i.ToString("D4"), ""), options);
        }

        public object Clone()
        {
            var copy = ScheduleItemValues.Copy(this);
            copy.FileName = FileName;
            copy.CloneInfo = CloneInfo;
            foreach (var elem in Items)
                copy.Items.Add((HostMediaElem)elem.Clone());
            return copy;
        }
    }
}
