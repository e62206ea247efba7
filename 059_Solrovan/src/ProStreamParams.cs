/*
 * Collects the plugin settings one config line at a time. Each LoadParams call gets a key and
 * value already split into strings, matches the key case-insensitively and fills the matching
 * field. Unknown keys and unrecognized values are ignored, so earlier values stay in place.
 * Failures to parse numbers are logged and not thrown. The device type picks the metadata output,
 * where Omnia is the default.
 */
using System;
using System.Collections.Generic;
using Solrovan.Sys;

namespace Solrovan
{
	/// <summary>
	/// ProStream device type
	/// </summary>
	public enum ProStreamDeviceType
	{
		/// <summary>
		/// Omnia is explicitly 0, so a default-initialized value of this enum is Omnia.
		/// </summary>
		Omnia = 0,
        Sound4
	}

	/// <summary>
	/// Parameters from config
	/// </summary>
	public class ProStreamParams
	{
		#region Properties

		/// <summary>
		/// Ip Address of ProStream server
		/// </summary>
		public string IpAddress;

		/// <summary>
		/// Port of ProStream server
		/// </summary>
		public int Port;

		/// <summary>
		/// Player Id
		/// </summary>
		public string PlayerId;

		/// <summary>
		/// Enable receiving commands
		/// </summary>
		public bool EnableCmd;

		/// <summary>
		/// Main source for commands
		/// </summary>
		public string MainCmdSourceId;

		/// <summary>
		/// Backup source for comamnds
		/// </summary>
		public string ReserveCmdSourceId;

		/// <summary>
		/// Destination for commands
		/// </summary>
		public string CmdDestinationId;

		/// <summary>
		/// ProStream device type
		/// </summary>
        public ProStreamDeviceType StreamDeviceType { get; set; }

		/// <summary>
		/// List of intresting media types
		/// </summary>
		public List<MediaType> MediaTypes = new List<MediaType>();

        /// <summary>
        /// True only for Omnia, so Sound4 counts as not a client.
        /// </summary>
        public bool IsClient
        {
            get { return StreamDeviceType == ProStreamDeviceType.Omnia; }
        }

		#endregion

		public ProStreamParams()
		{			
			StreamDeviceType = ProStreamDeviceType.Omnia;
		}

		public void LoadParams(string[] strings)
		{
			// Expects the key in strings[0] and, for every recognized key, a value in strings[1].
			switch (strings[0].ToLower()) {
				case "ip":
					IpAddress = strings[1];
					break;
				case "port":

					try {
						// On non-numeric text the exception is logged and Port keeps its previous
						// value.
						Port = Convert.ToInt32(strings[1]);
					}

					catch (Exception e) {
						DebugLog.DoDbgLog("ProStreamPlugin", "ProcessConfig", e.Message, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
					}

					break;
				case "player":
					PlayerId = strings[1];
					break;
				case "enablecmd":
					try {
						// Parsed as an integer first, so "1" or "5" enables and "0" disables,
						// while text such as "true" fails, is logged and leaves EnableCmd
						// unchanged.
						EnableCmd = Convert.ToBoolean(Convert.ToInt32(strings[1]));
					}

					catch (Exception e) {
						DebugLog.DoDbgLog("ProStreamPlugin", "ProcessConfig", e.Message, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
					}

					break;
				case "maincmdsource":
					MainCmdSourceId = strings[1];
					break;
				case "reservecmdsource":
					ReserveCmdSourceId = strings[1];
					break;
				case "cmddestination":
					CmdDestinationId = strings[1];
					break;
				case "metadata_elems":

					// Empty entries are dropped, so "music,,News" adds eMusic and eNews. Names
					// match case-insensitively and unknown names are skipped. A repeated key
					// appends to the list instead of replacing it, which can create duplicates.
					foreach (string elem in strings[1].Split(new char[]{ ',' }, StringSplitOptions.RemoveEmptyEntries)) {
						switch (elem.ToUpper()) {
							case "UNDEFINED":
								MediaTypes.Add(MediaType.eUndefined);
								break;
							case "COMMERCIALS":
								MediaTypes.Add(MediaType.eCommercials);
								break;
							case "JINGLES":
								MediaTypes.Add(MediaType.eJingles);
								break;
							case "MUSIC":
								MediaTypes.Add(MediaType.eMusic);
								break;
							case "PROGRAM":
								MediaTypes.Add(MediaType.eProgram);
								break;
							case "NEWS":
								MediaTypes.Add(MediaType.eNews);
								break;
						}
					}

					break;
				case "type":
                    // Any other value leaves the current type unchanged.
                    switch (strings[1].ToLower()) {
                        case "omnia":
                            StreamDeviceType = ProStreamDeviceType.Omnia;
                            break;
                        case "sound4":
                            StreamDeviceType = ProStreamDeviceType.Sound4;
                            break;
                    }
					break;
			}
		}
	}
}
