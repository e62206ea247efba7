// Stand-in for the native host's media element in a schedule block (IMediaElem), read from a day
// file of the host's schedule stand-in (see HostSchedule). Its properties, free values and
// dynamic properties (GetProperty/SetProperty: values of its container) are key=value pairs
// (ScheduleItemValues); attributes and marks are kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Solrovan;
using Solrovan.ExtProperty;

namespace Host
{
    public class HostMediaElem : ValueNode, IMediaElem, IExtPropertyContainer
    {
        private readonly Dictionary<uint, KeyValuePair<Solrovan.Attribute, List<AttributeValue>>> _attributes = new Dictionary<uint, KeyValuePair<Solrovan.Attribute, List<AttributeValue>>>();

        public HostMediaElem() : base("elem") { }

        public MediaType Type { get; set; }
        public uint DbId { get; set; }
        public long ModifyFT { get; set; }
        public uint SamplingFrequency { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }
        public string FileName { get; set; }
        public string IdNumber { get; set; }
        public uint IdInScheduleBlock { get; set; }
        public PhonoTypes PhonoType { get; set; }
        public uint RemoteCmd { get; set; }
        public string DecroId { get; set; }
        public TypeCmd Cmd { get; set; }
        public TypeCmd2 Cmd2 { get; set; }
        public float MaxLvl { get; set; }
        public bool MaxLvlOk { get; set; }
        public float Gain { get; set; }
        public float Loudness { get; set; }
        public uint RadioID { get; set; }
        public string Rds { get; set; }
        public string LcCode { get; set; }
        public string Publisher { get; set; }
        public string CDId { get; set; }
        public uint CDTrackId { get; set; }
        public string FullMediaId { get; set; }
        public uint DDB_ID { get; set; }
        public long DdbTmStamp { get; set; }
        public string DDB_Owner { get; set; }
        public string OwnerName { get; set; }
        public Mood Mood { get; set; }
        public int Energy { get; set; }
        public Tempo TempoStart { get; set; }
        public Tempo TempoEnd { get; set; }
        public int TextureStart { get; set; }
        public int TextureEnd { get; set; }
        public int FadeIn { get; set; }
        public int FadeOut { get; set; }
        public int StartNext { get; set; }
        public int StartThis { get; set; }
        /// <summary>
        /// Fixed start in the day, milliseconds; negative when there is none.
        /// </summary>
        public int StartTime { get; set; } = -1;
        public int PlanStartTime { get; set; }
        /// <summary>
        /// Planned length, milliseconds.
        /// </summary>
        public int PlanSize { get; set; }
        public int RealSize { get; set; }
        public int Runtime { get; set; }
        public double BPM { get; set; }
        public int? Version => null;
        public List<AttributeValue> Category { get; set; }
        public List<AttributeValue> Artist { get; set; }
        public List<AttributeValue> Author { get; set; }
        public Markup CurrentMarkup { get; set; } = new Markup();
        public bool IsVideo { get; set; }
        public VideoFormat VideoFmt => null;
        public bool[][] DayTimeRestriction { get; set; }
        public IExtPropertyContainer DynamicData => this;

        public List<Solrovan.Attribute> GetAttibutes()
        {
            return _attributes.Values.Select(a => a.Key).ToList();
        }

        public List<AttributeValue> GetAttibuteValues(Solrovan.Attribute attrib)
        {
            KeyValuePair<Solrovan.Attribute, List<AttributeValue>> a;
            return _attributes.TryGetValue(attrib.DbId, out a) ? a.Value : null;
        }

        public List<AttributeValue> GetAttributeValuesByName(string name)
        {
            return _attributes.Values.Where(a => a.Key.Name == name).Select(a => a.Value).FirstOrDefault() ?? HostAttributeValues.FromValue(this, name);
        }

        public void SetAttibuteValues(Solrovan.Attribute attribute, List<AttributeValue> attib_values)
        {
            _attributes[attribute.DbId] = new KeyValuePair<Solrovan.Attribute, List<AttributeValue>>(attribute, attib_values);
        }

        public object GetProperty(string index)
        {
            return GetValue(index);
        }

        public void SetProperty(string index, object value)
        {
            SetValue(index, value);
        }

        public bool IsInRotation(long time)
        {
            throw new NotSupportedException("The host stand-in keeps no rotation.");
        }

        public bool LoadFileInfo()
        {
            throw new NotSupportedException("The host stand-in reads no media files.");
        }

        /// <summary>
        /// Takes the other item's pairs (and marks when audio_marks), keeping its own id in the
        /// block.
        /// </summary>
        public void ImportFrom(IMediaElem mediaElem, bool audio_marks)
        {
            var id = IdInScheduleBlock;
            foreach (var pair in ScheduleItemValues.Pairs((ValueNode)mediaElem))
                ScheduleItemValues.Set(this, pair.Key, pair.Value);
            IdInScheduleBlock = id;
            if (audio_marks)
                CurrentMarkup = mediaElem.CurrentMarkup;
        }

        public void SaveTo(IValueContainer dst, ISerializeOptions options)
        {
            ScheduleItemValues.SaveTo(this, dst);
        }

        public object Clone()
        {
            var copy = ScheduleItemValues.Copy(this);
            copy.CurrentMarkup = CurrentMarkup;
            return copy;
        }

        public void Dispose()
        {
        }
    }
}
