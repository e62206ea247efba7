// Stand-in for the native host's schedule of a day (ISchedule). The host stand-in keeps a
// schedule folder as a folder with one text file a day, named yyyy-MM-dd.txt:
//   # comment
//   block Time=10:00:00 Size=00:30:00 Type=Music Name="Morning show"
//   elem Type=Music Name="Song" PlanSize=00:03:30 FileName=song.wav ARTIST="Some Artist"
//   block Time=10:30:00 Size=00:00:10 BlockBehaviour=BLOCK_BEHAV_JINGLE_FOR_MUSIC
// A "block" line starts a block, the "elem" lines under it are its elements; the words after
// the keyword are key=value pairs (see ScheduleItemValues). A day without a file has no blocks.
// Blocks without a GlobalId, and elements without an IdInScheduleBlock, are numbered in order.
// A schedule changed through its own members is written back when it is disposed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using Solrovan.AirSchedule;

namespace Host
{
    public class HostSchedule : ISchedule
    {
        private readonly string _fullPath;
        private bool _changed;

        public HostSchedule(HostScheduleFolder folder, DateTime date)
        {
            Date = date.Date;
            Path = System.IO.Path.Combine(folder.Path, FileNameOf(Date));
            _fullPath = System.IO.Path.Combine(folder.FullPath, FileNameOf(Date));
            DbId = folder.DbId;
            if (File.Exists(_fullPath))
                Read(File.ReadAllLines(_fullPath));
            uint id = 0;
            foreach (var block in Items)
            {
                block.Schedule = this;
                if (block.GlobalId == 0)
                    block.GlobalId = Items.Max(b => b.GlobalId) + 1;
                block.FileName = System.IO.Path.Combine(folder.Path, Date.ToString("yyyy-MM-dd"), block.GlobalId.ToString("D4") + ".blk");
                foreach (var elem in block.Items.Where(e => e.IdInScheduleBlock == 0))
                    elem.IdInScheduleBlock = block.Items.Max(e => e.IdInScheduleBlock) + 1;
            }
        }

        public static string FileNameOf(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + ".txt";
        }

        public DateTime Date { get; private set; }
        public string Path { get; private set; }
        public uint DbId { get; private set; }
        public uint MainScheduleId => 0;
        public bool ReadOnly => false;
        public List<HostScheduleBlock> Items { get; } = new List<HostScheduleBlock>();
        public IEnumerable Blocks => Items;

        private void Read(string[] lines)
        {
            for (int i = 0; i < lines.Length; i++)
            {
                var line = lines[i].Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                var words = PluginHost.SplitLine(line);
                try
                {
                    if (words[0] == "block")
                    {
                        Items.Add(new HostScheduleBlock());
                        ScheduleItemValues.Read(Items.Last(), words.Skip(1));
                    }
                    else if (words[0] == "elem" && Items.Count > 0)
                    {
                        Items.Last().Items.Add(new HostMediaElem());
                        ScheduleItemValues.Read(Items.Last().Items.Last(), words.Skip(1));
                    }
                    else
                        throw new FormatException("expected a block line, or an elem line under a block");
                }
                catch (Exception ex)
                {
                    throw new FormatException($"{_fullPath}({i + 1}): {ex.Message}", ex);
                }
            }
        }

        private string Text()
        {
            var text = new StringBuilder();
            foreach (var block in Items)
            {
                text.AppendLine(ScheduleItemValues.Line("block", block));
                foreach (var elem in block.Items)
                    text.AppendLine(ScheduleItemValues.Line("elem", elem));
            }
            return text.ToString();
        }

        public bool SaveAsTXT(string path)
        {
            File.WriteAllText(path, Text());
            return true;
        }

        /// <summary>
        /// The blocks as nodes "Block0000", ... with their elements; the stand-in has one XML form.
        /// </summary>
        public string GetAsXML()
        {
            var root = new ValueNode("schedule");
            root.SetValue("Date", Date);
            root.SetValue("Path", Path);
            var options = new ScheduleSerializeOptions { SaveChildren = true };
            for (int i = 0; i < Items.Count; i++)
                Items[i].SaveTo(root.CreateNode("Block" + i.ToString("D4"), ""), options);
            return root.SaveToXmlStr();
        }

        public string GetAsXMLSimple()
        {
            return GetAsXML();
        }

        /// <summary>
        /// The blocks as an array of objects with their pairs, each with an "Elements" array.
        /// </summary>
        public string GetAsJSON()
        {
            var blocks = Items.Select(b =>
            {
                var o = ScheduleItemValues.Pairs(b).ToDictionary(p => p.Key, p => p.Value);
                o["Elements"] = b.Items.Select(e => ScheduleItemValues.Pairs(e).ToDictionary(p => p.Key, p => p.Value)).ToList();
                return o;
            }).ToList();
            return new JavaScriptSerializer().Serialize(blocks);
        }

        public bool SetByXML(string xml)
        {
            throw new NotSupportedException("The host stand-in reads schedules from its day files only.");
        }

        public bool SetByJSON(string str)
        {
            throw new NotSupportedException("The host stand-in reads schedules from its day files only.");
        }

        public void UpdateTimeValues(bool ignore_wrong_state)
        {
            throw new NotSupportedException("The host stand-in keeps the times its day files give.");
        }

        public bool DeleteBlock(uint global_id, FileEditInfo editInfo)
        {
            _changed |= Items.RemoveAll(b => b.GlobalId == global_id) > 0;
            return _changed;
        }

        /// <summary>
        /// Puts a block among the others by its time, after those that start at the same time.
        /// </summary>
        internal void Insert(HostScheduleBlock block)
        {
            block.GlobalId = Items.Count == 0 ? 1 : Items.Max(b => b.GlobalId) + 1;
            block.FileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Path), Date.ToString("yyyy-MM-dd"), block.GlobalId.ToString("D4") + ".blk");
            Items.Insert(Items.Count(b => b.Time <= block.Time), block);
            block.Schedule = this;
            _changed = true;
        }

        /// <summary>
        /// A block's edit ended: the day file is written when the schedule is disposed.
        /// </summary>
        internal void MarkChanged()
        {
            _changed = true;
        }

        /// <summary>
        /// The first block, after the block find_after if given, that holds time_in_day (a block
        /// of size 0 holds its start) and has the type and behaviour asked for.
        /// </summary>
        public IScheduleBlock FindBlock(uint? find_after, TimeSpan time_in_day, BlockType? type, EBlockBehaviour? behaviour)
        {
            var ms = (int)time_in_day.TotalMilliseconds;
            var after = find_after == null ? Items : Items.SkipWhile(b => b.GlobalId != find_after).Skip(1);
            return after.FirstOrDefault(b => (b.Time == ms || b.Time <= ms && ms < b.Time + b.Size)
                && (type == null || b.Type == (int)type) && (behaviour == null || b.BlockBehaviour == behaviour));
        }

        public void Dispose()
        {
            if (_changed)
                File.WriteAllText(_fullPath, Text());
            _changed = false;
        }
    }
}
