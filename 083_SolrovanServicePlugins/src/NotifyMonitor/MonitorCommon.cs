using System;
using System.IO;
using System.Xml.Linq;
using Solrovan.Sys;

namespace Solrovan.ServicePlugins.NotifyMonitor
{
	/// <summary>
	/// Ids, logging and the settings file (SYSTEM\NotifyMonitorSettings.xml beside the program) of
	/// the Notify Monitor, as NsCommon and NsSettingsHelper are for the Notify Sender.
	/// </summary>
	class MonitorCommon
	{
		static readonly string SettingsFileName = "NotifyMonitorSettings.xml";

		static string SettingsFile
		{
			get { return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SYSTEM"), SettingsFileName); }
		}

		public static string ShortId()
		{
			Int64 hashCode = 1;
			var id = Guid.NewGuid().ToByteArray();
			foreach (var a in id)
			{
				hashCode = hashCode * ((int)a + 1);
			}

			return string.Format("{0:x}", hashCode - DateTime.Now.Ticks);
		}

		public static void Error(string subId, Exception ex)
		{
			DebugLog.DoDbgLog("MAIN", subId, "\nMessage: " + ex.Message + " \nStack: " + ex.StackTrace, EVT_LOG_TYPE.DIGIERR_ERROR);
		}

		/// <summary>
		/// Default settings when the file is missing or unreadable.
		/// </summary>
		public static NotifyMonitorSettings LoadSettings(string pluginUID)
		{
			try
			{
				if (File.Exists(SettingsFile))
					return new NotifyMonitorSettings(XDocument.Load(SettingsFile).Root);
			}
			catch (Exception ex)
			{
				Error(pluginUID, ex);
			}
			return new NotifyMonitorSettings();
		}

		public static void SaveSettings(XElement settings)
		{
			var fi = new FileInfo(SettingsFile);
			if (!fi.Directory.Exists)
				fi.Directory.Create();
			new XDocument(settings).Save(SettingsFile);
		}
	}
}
