/*
 * Holds one schedule's report options, kept as a node named after the schedule in the plugin
 * host's static user settings. Only DataMember fields are serialized. Load reads the node and
 * validates it, and returns null when the node is missing or validation throws. Save replaces the
 * node's values. New settings default to today's full day, a 700 MB disk and 192 kbps.
 */
using System;
using System.Linq;
using Solrovan.Plugins;
using Solrovan.Serialization;
using MediaType = Solrovan.MediaType;
using System.Runtime.Serialization;
using FZ77.Properties;
using System.IO;
using Solrovan;

namespace FZ77
{
    [DataContract(Namespace="solrovan.ru/fz77")]
    public class ReportSettings
    {
        /// <summary>
        /// The schedule name keys the settings node and is not serialized; Load sets it.
        /// </summary>
        public string ScheduleName;

        [DataMember]
        public ReportType ReportType;

        [DataMember]
        public bool UpdateFromDB = true;

        [DataMember]
        public string AudioLogsFolderPath = "";

        [DataMember]
        public string TemplatePath = "";

        [DataMember]
        public string OutputFolderPath = "";

        /// <summary>
        /// Megabytes; CreateReport multiplies by 1024², and Validate requires at least 10.
        /// </summary>
        [DataMember]
        public int DiskSize = 700;

        [DataMember]
        public DateTime IntervalFrom = DateTime.Today;

        [DataMember]
        public DateTime IntervalUntil = DateTime.Today.EndOfDay();

        /// <summary>
        /// In kbps; Validate accepts only the values in GetAvailableBitrates.
        /// </summary>
        [DataMember]
        public int Bitrate = 192;

        [DataMember]
        public string CreatorAttribute = Resources.Creator;

        /// <summary>
        /// May be null; Validate checks its spacing and emptiness only when it is set.
        /// </summary>
        [DataMember]
        public string OnairProperty = Resources.Onair;

        [DataMember]
        public string SubmittedAttribute = Resources.Submitted;

        public ReportSettings(string scheduleName)
        {
            ScheduleName = scheduleName;
        }

        private static IValueContainerEditable GetContainer(IPluginSite site)
        {
            return ((IPluginSitePersist)site).GetSettingsNode(SettingsScope.StaticUserSettings) as IValueContainerEditable;
        }

        public static ReportSettings Load(string scheduleName, IPluginSite pluginSite)
        {
            var settings = new ReportSettings(scheduleName);
            var node = GetContainer(pluginSite).FindNode(scheduleName) as IValueContainerEditable;
            if (node == null)
                return null;
            // Deserialization replaces the object built above, so ScheduleName must be set again.
            settings = new VCSerializer().Deserialize<ReportSettings>(node);
            settings.ScheduleName = scheduleName;
            try
            {
                settings.Validate();
            }
            catch
            {
                return null;
            }
            return settings;
        }

        public void Save(IPluginSite pluginSite)
        {
            var parent = GetContainer(pluginSite);
            var node = parent.FindNode(ScheduleName) as IValueContainerEditable;
            if (node == null)
            {
                node = parent.CreateNode(ScheduleName) as IValueContainerEditable;
            }
            else
            {
                // Old values are cleared so fields no longer present do not linger in the node.
                node.DeleteAllValues();
            }
            new VCSerializer().Serialize(this, node);
        }

        public void Validate()
        {
            if (!Path.IsPathRooted(AudioLogsFolderPath))
                throw new InvalidReportSettingsException(Resources.InvalidAudioLogFolderPath);
            if (!Directory.Exists(AudioLogsFolderPath))
                throw new InvalidReportSettingsException(Resources.AudioLogFolderNotFound);
            if (!Path.IsPathRooted(TemplatePath))
                throw new InvalidReportSettingsException(Resources.InvalidTemplatePath);
            if (!File.Exists(TemplatePath))
                throw new InvalidReportSettingsException(Resources.TemplateNotFound);
            if (!Path.IsPathRooted(OutputFolderPath))
                throw new InvalidReportSettingsException(Resources.InvalidOutputFolderPath);
            if (DiskSize < 10)
                throw new InvalidReportSettingsException(Resources.InvalidDiskSize);
            if (IntervalFrom > IntervalUntil)
                throw new InvalidReportSettingsException(Resources.FromMustBeLessThanUntil);
            // Runs after the order check; if either bound is unset, both become today at midnight.
            if (IntervalFrom == DateTime.MinValue || IntervalUntil == DateTime.MinValue)
                IntervalFrom = IntervalUntil = DateTime.Today;
            if (!GetAvailableBitrates().Contains(Bitrate))
                throw new InvalidReportSettingsException(Resources.InvalidBitrate);
            // Attribute names must have no leading or trailing space and must not be blank.
            if (CreatorAttribute.StartsWith(" ") || CreatorAttribute.EndsWith(" "))
                throw new InvalidReportSettingsException(Resources.InvalidCreatorAttribute);
            if (CreatorAttribute.Trim()=="")
                throw new InvalidReportSettingsException(Resources.CreatorAttributIsEmpty);
            if (OnairProperty != null && (OnairProperty.StartsWith(" ") || OnairProperty.EndsWith(" ")))
                throw new InvalidReportSettingsException(Resources.InvalidOnairProperty);
            if (OnairProperty != null && OnairProperty.Trim() == "")
                throw new InvalidReportSettingsException(Resources.OnairPropertyIsEmpty);
            if (SubmittedAttribute.StartsWith(" ") || SubmittedAttribute.EndsWith(" "))
                throw new InvalidReportSettingsException(Resources.InvalidSubmittedAttribute);
            if (SubmittedAttribute.Trim() == "")
                throw new InvalidReportSettingsException(Resources.SubmittedAttributeIsEmpty);
        }

        public static int[] GetAvailableBitrates()
        {
            return new int[] { 64, 128, 160, 192, 256, 320 };
        }
    }
}
