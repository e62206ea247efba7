// Stand-in for the native host's schedule block (IScheduleBlock), read from a day file of the
// host's schedule stand-in (see HostSchedule). Its properties and free values are key=value
// pairs (ScheduleItemValues); Elements are HostMediaElem items. An edit (BeginEdit .. EndEdit)
// changes the block in place; EndEdit has its schedule write the day file when disposed,
// CancelEdit puts back the block and its elements as they were at BeginEdit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solrovan;
using Solrovan.AirSchedule;

namespace Host
{
    public class HostScheduleBlock : ValueNode, IScheduleBlock, IScheduleBlockEditable
    {
        private HostScheduleBlock _saved;

        public HostScheduleBlock() : base("block") { }

        /// <summary>
        /// The schedule the block belongs to, which writes it back.
        /// </summary>
        internal HostSchedule Schedule { get; set; }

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

        /// <summary>
        /// False while an edit is already open.
        /// </summary>
        public bool BeginEdit(FileEditInfo info)
        {
            if (_saved != null)
                return false;
            _saved = (HostScheduleBlock)Clone();
            return true;
        }

        public bool IsEdit()
        {
            return _saved != null;
        }

        public void EndEdit()
        {
            _saved = null;
            Schedule?.MarkChanged();
        }

        public void CancelEdit()
        {
            var saved = _saved;
            _saved = null;
            if (saved == null)
                return;
            foreach (var p in typeof(HostScheduleBlock).GetProperties().Where(p => p.GetSetMethod() != null && p.GetIndexParameters().Length == 0))
                p.SetValue(this, p.GetValue(saved));
            DeleteAllValues();
            foreach (IValue v in saved.Values)
                SetValue(v.Name, v.Value);
            Items.Clear();
            Items.AddRange(saved.Items);
        }

        /// <summary>
        /// Puts elem (a media element of the host) before the element before_elem_id, at the end
        /// when there is none with that id (0); in_block_id 0 gives it the next free id.
        /// </summary>
        public void InsertElement(IMediaElem elem, uint before_elem_id, uint in_block_id)
        {
            if (in_block_id != 0 && Items.Any(e => e.IdInScheduleBlock == in_block_id))
                throw new ArgumentException($"The block already has an element with id {in_block_id}.");
            var item = (HostMediaElem)elem;
            item.IdInScheduleBlock = in_block_id != 0 ? in_block_id : Items.Select(e => e.IdInScheduleBlock).DefaultIfEmpty(0u).Max() + 1;
            int at = Items.FindIndex(e => e.IdInScheduleBlock == before_elem_id);
            Items.Insert(at < 0 ? Items.Count : at, item);
        }

        public void InsertElement(IMediaElem elem, uint before_elem_id)
        {
            InsertElement(elem, before_elem_id, 0);
        }

        public void RemoveElement(uint mediaElemId)
        {
            Items.RemoveAll(e => e.IdInScheduleBlock == mediaElemId);
        }
    }
}
