using System.Xml.Linq;

namespace Solrovan.ServicePlugins.NotifyMonitor
{
	/// <summary>
	/// An extra grid column that shows the value at ValuePath in each notification.
	/// </summary>
	class ValueColumnSettings
	{
		public string Name { get; set; }
		public string ValuePath { get; set; }

		public ValueColumnSettings()
		{
		}

		public ValueColumnSettings(XElement el)
		{
			Name = (string)el.Element("Name");
			ValuePath = (string)el.Element("ValuePath");
		}

		public XElement GetXml()
		{
			return new XElement("ValueColumn", new XElement("Name", Name), new XElement("ValuePath", ValuePath));
		}
	}
}
