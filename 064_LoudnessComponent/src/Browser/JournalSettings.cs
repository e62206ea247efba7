/*
 * Holds the journal view's filter settings (a time range, a flag per ControlState and a list of
 * selected id strings) and stores them in the plugin site's current-login settings node, under a
 * child named "JournalSettings". Load reads that child through the supplied VCSerializer and
 * always returns a usable object, falling back to a fresh instance. Save creates the child if it
 * is absent or clears it before writing, so no values from an earlier save remain.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Solrovan;
using Solrovan.Plugins;
using Solrovan.Serialization;
using static LoudnessComponent.Models.Journal;

namespace LoudnessComponent.Browser
{
    [DataContractAttribute(Namespace = "vendor.example/JournalSettings")]
    public class JournalSettings
    {
        const string JOURNAL_SETTINGS_PROP = "JournalSettings";

        [DataMemberAttribute]
        public int ScheduleId { get; set; }

        [DataMemberAttribute]
        public int StreamId { get; set; }

        [DataMemberAttribute]
        public DateTime TimeFrom { get; set; }

        /// <summary>
        /// Not a data member, so it is not stored itself; it reads and writes TimeFrom, and the
        /// getter writes back one day before now when TimeFrom is still unset (MinValue).
        /// </summary>
        public DateTime EndPicker
        {
            get
            {
                if (TimeFrom == DateTime.MinValue)
                {
                    TimeFrom = DateTime.Now.AddDays(-1);
                }

                return TimeFrom;
            }
            set { TimeFrom = value; }
        }

        /// <summary>
        /// Likewise maps onto TimeTo, filling it with the current time on first read when it is
        /// unset.
        /// </summary>
        public DateTime BeginPicker
        {
            get
            {
                if (TimeTo == DateTime.MinValue)
                {
                    TimeTo = DateTime.Now;
                }

                return TimeTo;
            }

            set { TimeTo = value; }
        }

        [DataMemberAttribute]
        public DateTime TimeTo { get; set; }

        [DataMemberAttribute]
        public Dictionary<ControlState, bool> Types { get; set; }

        [DataMemberAttribute]
        public List<string> SelectedIds { get; set; }

        public JournalSettings()
        {
            Types = new Dictionary<ControlState, bool>();
            SelectedIds = new List<string>();
        }

        private static IValueContainerEditable GetContainer(IPluginSite site)
        {
            return ((IPluginSitePersist)site).GetSettingsNode(SettingsScope.CURRENT_LOGIN) as IValueContainerEditable;
        }

        public static IValueContainerEditable GetJournalContainer(IPluginSite plugin_site)
        {
            var container = GetContainer(plugin_site);
            return (IValueContainerEditable)container.FindNode(JOURNAL_SETTINGS_PROP);
        }

        public static JournalSettings Load(VCSerializer vc_serializer, IPluginSite plugin_site)
        {
            JournalSettings settings = null;

            var container = GetJournalContainer(plugin_site);

            if (container != null)
            {
                settings = vc_serializer.Deserialize<JournalSettings>(container);
            }

            if (settings == null)
            {
                settings = new JournalSettings();
            }

            // A deserialized instance can carry a null list, so it is replaced to let callers use
            // SelectedIds without a null check.
            if (settings.SelectedIds == null)
            {
                settings.SelectedIds = new List<string>();
            }

            return settings;
        }

        public static void Save(JournalSettings settings, VCSerializer vc_serializer, IPluginSite plugin_site)
        {
            var cont = GetContainer(plugin_site);
            var journal_cont = (IValueContainerEditable)cont.FindNode(JOURNAL_SETTINGS_PROP);

            if (journal_cont == null)
            {
                journal_cont = (IValueContainerEditable)cont.CreateNode(JOURNAL_SETTINGS_PROP, null);
            }
            else
            {
                // Existing values are wiped so the serializer writes into an empty node.
                journal_cont.DeleteAllValues();
            }

            vc_serializer.Serialize(settings, journal_cont);
        }
    }
}
