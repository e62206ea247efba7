using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solrovan.ServicePlugins.NotifyMonitor
{
	/// <summary>
	/// A named set of monitor settings: filter, row limit, colour searches and value columns. A new
	/// preset is the temporary one until it is saved under a name.
	/// </summary>
	class NotifyMonitorPreset : ICloneable
	{
		public string Id = NotifyMonitorSettings.TempId;
		public string Name = "";
		public int MaxCount = 1000;
		public string From = "";
		public string To = "";
		public string Type = "";
		public string RedSearch = "";
		public string GreenSearch = "";
		public string BlueSearch = "";
		public List<ValueColumnSettings> ValueColumns = new List<ValueColumnSettings>();

		public NotifyMonitorPreset()
		{
		}

		public NotifyMonitorPreset(XElement el)
		{
			Id = (string)el.Element("Id");
			Name = (string)el.Element("Name") ?? "";
			MaxCount = (int?)el.Element("MaxCount") ?? MaxCount;
			From = (string)el.Element("From") ?? "";
			To = (string)el.Element("To") ?? "";
			Type = (string)el.Element("Type") ?? "";
			RedSearch = (string)el.Element("RedSearch") ?? "";
			GreenSearch = (string)el.Element("GreenSearch") ?? "";
			BlueSearch = (string)el.Element("BlueSearch") ?? "";
			ValueColumns = el.Elements("ValueColumn").Select(x => new ValueColumnSettings(x)).ToList();
		}

		public XElement GetXml()
		{
			return new XElement("Preset",
				new XElement("Id", Id),
				new XElement("Name", Name),
				new XElement("MaxCount", MaxCount),
				new XElement("From", From),
				new XElement("To", To),
				new XElement("Type", Type),
				new XElement("RedSearch", RedSearch),
				new XElement("GreenSearch", GreenSearch),
				new XElement("BlueSearch", BlueSearch),
				ValueColumns.Select(x => x.GetXml()));
		}

		/// <summary>
		/// The value columns are copied too, so editing the clone leaves the stored preset as it is.
		/// </summary>
		public object Clone()
		{
			var copy = (NotifyMonitorPreset)MemberwiseClone();
			copy.ValueColumns = ValueColumns.Select(x => new ValueColumnSettings { Name = x.Name, ValuePath = x.ValuePath }).ToList();
			return copy;
		}
	}
}
