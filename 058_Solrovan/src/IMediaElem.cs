using System;
using System.Collections.Generic;

namespace Solrovan
{
    /// <summary>
    /// A media library item, alone or as an element of a schedule block. StartTime, PlanStartTime
    /// and PlanSize are in milliseconds. Category, Artist and Author, like GetAttibuteValues, give
    /// null when the item has no such value.
    /// </summary>
    public interface IMediaElem : IValueContainer, IVCSerializable, ICloneable, IDisposable
    {
        MediaType Type { get; set; }
        uint DbId { get; set; }
        long ModifyFT { get; set; }
        uint SamplingFrequency { get; }
        string Name { get; set; }
        string Comment { get; }
        string FileName { get; }
        string IdNumber { get; set; }
        /// <summary>
        /// Id of the element inside its schedule block.
        /// </summary>
        uint IdInScheduleBlock { get; }
        PhonoTypes PhonoType { get; set; }
        uint RemoteCmd { get; set; }
        string DecroId { get; }
        TypeCmd Cmd { get; set; }
        TypeCmd2 Cmd2 { get; set; }
        float MaxLvl { get; set; }
        bool MaxLvlOk { get; set; }
        float Gain { get; set; }
        float Loudness { get; set; }
        uint RadioID { get; set; }
        string Rds { get; }
        string LcCode { get; }
        string Publisher { get; }
        string CDId { get; }
        uint CDTrackId { get; set; }
        string FullMediaId { get; }
        uint DDB_ID { get; set; }
        long DdbTmStamp { get; set; }
        string DDB_Owner { get; }
        string OwnerName { get; }
        Mood Mood { get; set; }
        int Energy { get; set; }
        Tempo TempoStart { get; set; }
        Tempo TempoEnd { get; set; }
        int TextureStart { get; set; }
        int TextureEnd { get; set; }
        int FadeIn { get; set; }
        int FadeOut { get; set; }
        int StartNext { get; set; }
        int StartThis { get; set; }
        /// <summary>
        /// Fixed start time in the day; negative when the item has none.
        /// </summary>
        int StartTime { get; set; }
        int PlanStartTime { get; set; }
        int PlanSize { get; set; }
        int RealSize { get; }
        int Runtime { get; }
        double BPM { get; set; }
        int? Version { get; }
        List<AttributeValue> Category { get; set; }
        List<AttributeValue> Artist { get; set; }
        List<AttributeValue> Author { get; set; }
        Markup CurrentMarkup { get; set; }
        bool IsVideo { get; }
        VideoFormat VideoFmt { get; }
        /// <summary>
        /// 7 days by 24 hours; true where the item may be aired.
        /// </summary>
        bool[][] DayTimeRestriction { get; set; }
        Solrovan.ExtProperty.IExtPropertyContainer DynamicData { get; }

        List<Attribute> GetAttibutes();
        List<AttributeValue> GetAttibuteValues(Attribute attrib);
        /// <summary>
        /// Values of the attribute with this name; null when the item has none.
        /// </summary>
        List<AttributeValue> GetAttributeValuesByName(string name);
        void SetAttibuteValues(Attribute attribute, List<AttributeValue> attib_values);
        /// <summary>
        /// Property kept with the item by plug-ins (see DynamicData); null when not set.
        /// </summary>
        object GetProperty(string index);
        void SetProperty(string index, object value);
        bool IsInRotation(long time);
        bool LoadFileInfo();
        /// <summary>
        /// Copies the item data of another item of the same host; audio_marks also copies the
        /// marks.
        /// </summary>
        void ImportFrom(IMediaElem mediaElem, bool audio_marks);
    }
}
