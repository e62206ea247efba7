/*
 * Stores the list of NsEvent definitions as NotifySenderSettings.xml in the SYSTEM folder under
 * the application base directory, with one Event element per item under a NotifySenderSettings
 * root. Neither method throws: failures are logged with the plugin id, and loading then yields an
 * empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Solrovan.ServicePlugins.NotifySender
{
	class NsSettingsHelper
	{
		static readonly string SettingsFileName = "NotifySenderSettings.xml";

		public static List<NsEvent> LoadSettings(string pluginUID)
		{

			try
			{
				XElement XElSettings = null;

				string strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SYSTEM");
				string strFile = Path.Combine(strPath, SettingsFileName);

				// A missing folder or file is raised as an exception, so the catch below logs it
				// and an empty list is returned.
				if (!Directory.Exists(strPath) || !File.Exists(strFile))
					throw new FieldAccessException("Settings file is not found.");

				// load
				using (StreamReader sr = new StreamReader(strFile))
				{
					XElSettings = XDocument.Load(sr).Root;
				}

				List<NsEvent> retval = new List<NsEvent>();
				// One malformed Event element makes NsEvent's constructor throw, which discards
				// every event read so far and returns an empty list.
				XElSettings.Elements("Event").ToList().ForEach(x => { retval.Add(new NsEvent(x)); });

				return retval;
			}
			catch (Exception ex)
			{
				NsCommon.Error(pluginUID, "LoadSettings is faild.", ex);
			}

			return new List<NsEvent>();
		}

		public static void SaveSettings(List<NsEvent> items, string pluginUID)
		{
			try
			{
				List<XElement> itemsXEls = new List<XElement>();
				items.ForEach(x => { itemsXEls.Add(x.GetXml()); });
				XElement settings = new XElement("NotifySenderSettings", itemsXEls);

				string strPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SYSTEM"));
				string strFile = Path.Combine(strPath, SettingsFileName);

				FileInfo fi = new FileInfo(strFile);
				if (!fi.Directory.Exists) // create director if not exist
					fi.Directory.Create();

				XDocument doc = new XDocument(settings);
				doc.Save(strFile);
			}
			catch (Exception ex)
			{
				NsCommon.Error(pluginUID, "SaveSettings is faild.", ex);
			}
		}
	}
}
