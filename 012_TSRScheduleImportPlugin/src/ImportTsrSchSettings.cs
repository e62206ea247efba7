/*
 * Settings object for one import action, copied and persisted through the value-container
 * interfaces. SaveTo and LoadFrom use the same five keys. The constructor values act as defaults
 * for any key that is missing when loading.
 */
using D3API.Common.ValueContainer;
using Solrovan;
using NetHelpers.Localized;
using System;
using TSRScheduleImportPlugin.Properties;

namespace TSRScheduleImportPlugin
{
    [Requirement("Sort", "No")]
    public class ImportTsrSchSettings : ICloneable, IVCSerializable, IVCDeserializable
    {
        [LocalizedDisplayName("ImportTsrSchSettings_ConnectionString_Title", typeof(Resources))]
        public string ConnectionString { get; set; }

        [LocalizedDisplayName("ImportTsrSchSettings_DayOffset_Title", typeof(Resources))]
        public int DayOffset { get; set; }

        [LocalizedDisplayName("ImportTsrSchSettings_TsrScheduleId_Title", typeof(Resources))]
        public string TsrScheduleId { get; set; }

        [LocalizedDisplayName("ImportTsrSchSettings_D2ScheduleId_Title", typeof(Resources))]
        public string D2ScheduleId { get; set; }

        [LocalizedDisplayName("ImportTsrSchSettings_BlockTemplateName_Title", typeof(Resources))]
        public string BlockTemplateName { get; set; }

        public ImportTsrSchSettings()
        {
            // 1 imports the schedule for tomorrow; the importer adds this many days to today's
            // date.
            DayOffset = 1;
            D2ScheduleId = "Default";
            ConnectionString = @"SERVER=<enter server name>;Trusted_Connection=yes;DATABASE=MIRINO";
            // Compared against StationShName when querying the external schedule table.
            TsrScheduleId = "РР";
            // Empty makes CreateBlk use the fixed block name "TSR Block" and skip its retry.
            BlockTemplateName = "";
        }

        public object Clone()
        {
            // Every member is a string or an int, so the shallow copy shares nothing mutable with
            // the original.
            return this.MemberwiseClone();
        }

        public void SaveTo(IValueContainer dst, ISerializeOptions options)
        {
            dst.SetValue("ConnectionString", ConnectionString);
            dst.SetValue("DayOffset", DayOffset);
            dst.SetValue("TsrScheduleId", TsrScheduleId);
            dst.SetValue("D2ScheduleId", D2ScheduleId);
            dst.SetValue("BlockTemplateName", BlockTemplateName);
        }

        public void LoadFrom(IValueContainer src)
        {
            // Each current value is passed as the fallback, so a key absent from src keeps the
            // value set by the constructor.
            ConnectionString = VCLoader.Load(src, "ConnectionString", ConnectionString);
            DayOffset = VCLoader.Load(src, "DayOffset", DayOffset);
            TsrScheduleId = VCLoader.Load(src, "TsrScheduleId", TsrScheduleId);
            D2ScheduleId = VCLoader.Load(src, "D2ScheduleId", D2ScheduleId);
            BlockTemplateName = VCLoader.Load(src, "BlockTemplateName", BlockTemplateName);
        }
    }
}
