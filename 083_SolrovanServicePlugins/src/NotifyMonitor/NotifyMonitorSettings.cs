using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solrovan.ServicePlugins.NotifyMonitor
{
	/// <summary>
	/// The monitor's stored state: its presets, the selected one and whether capture was on.
	/// </summary>
	class NotifyMonitorSettings
	{
		/// <summary>
		/// Id of the temporary preset that carries unsaved edits between sessions.
		/// </summary>
		public const string TempId = "TEMP";

		public List<NotifyMonitorPreset> Presets = new List<NotifyMonitorPreset>();
		public string SelectedId = TempId;
		public bool IsWork = true;

		public NotifyMonitorSettings()
		{
		}

		public NotifyMonitorSettings(XElement el)
		{
			SelectedId = (string)el.Element("SelectedId") ?? TempId;
			IsWork = (bool?)el.Element("IsWork") ?? IsWork;
			Presets = el.Elements("Preset").Select(x => new NotifyMonitorPreset(x)).ToList();
		}

		public XElement GetXml()
		{
			return new XElement("NotifyMonitorSettings",
				new XElement("SelectedId", SelectedId),
				new XElement("IsWork", IsWork),
				Presets.Select(x => x.GetXml()));
		}
	}
}
