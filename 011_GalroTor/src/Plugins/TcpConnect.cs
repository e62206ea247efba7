/*
 * Plugin that hosts one DoTcpConnect under the plugin site's unique id and sets it up from
 * key/value config lines. SetSite creates the connection, ProcessConfig sets its host, port,
 * terminator and log format, ConfigFinished starts its reconnect loop, and Shutdown stops it and
 * detaches it from the event bus.
 */
using System;
using Solrovan;
using Solrovan.Events;
using Solrovan.Plugins;
using Solrovan.Sys;

namespace GalroTor.Plugins
{
    [DependsFrom(typeof(ExternalPlugin))]
    [System.ComponentModel.Browsable(false)]
    public class TcpConnect : IBasePlugin, IConfigMember, IConfigPart
    {
        #region Attributes
        private IPluginSite PluginSite;
        private String log_event_id = "DO_TCP_CONNECT";
        private Connection.Plugins.DoTcpConnect connection;

        #endregion Attributes

        #region IPlugin Methods
        /// <summary>
        /// Must run before ProcessConfig and ConfigFinished, because the connection is created
        /// here.
        /// </summary>
        public void SetSite(IPluginSite site)
        {
            PluginSite = site;
            connection = new Connection.Plugins.DoTcpConnect(EventEndPointName, log_event_id);
        }

        public void Shutdown()
        {
            if (connection != null)
                connection.Shutdown();

            PluginSite = null;
        }
        #endregion
        #region IConfig Members
        /// <summary>
        /// Takes exactly a key and a value. It returns false for any other count, an unknown key,
        /// or an address or port that can't be read.
        /// </summary>
        public bool ProcessConfig(string[] strings)
        {
            if (strings == null || strings.Length != 2)
                return false;

            string val = strings[1].Trim();

            #region add TCP connecting parameters
            switch (strings[0])
            {
                case "Address":
                    if (strings[1].Contains(":") == false)
                    {
                        DebugLog.DoDbgLog("MAIN", EventEndPointName, "Option Address and Port not correctly.", EVT_LOG_TYPE.DBG_ERR);
                        return false;
                    }
                    // A value such as ab:4001 gives Host ab and Port 4001; only the first two
                    // parts are read.
                    string[] Host_Port = val.Split(':');
                    connection.Host = Host_Port[0];
                    int port = 0;
                    if (!Int32.TryParse(Host_Port[1], out port))
                    {
                        DebugLog.DoDbgLog("MAIN", EventEndPointName, "Option Port not correctly.", EVT_LOG_TYPE.DBG_ERR);
                        return false;
                    }
                    connection.Port = port;


                    break;
                case "Terminator":
                    // Expects two hex digits per byte. For example, 0D0A gives the bytes 13 and
                    // 10; an odd length is rejected.
                    if (val.Length % 2 != 0)
                    {
                        DebugLog.DoDbgLog("MAIN", EventEndPointName, "Option Terminator not correctly.", EVT_LOG_TYPE.DBG_ERR);
                        return false;
                    }
                    System.Collections.Generic.List<byte> terminator = new System.Collections.Generic.List<byte>();
                    for (int i = 0; i < val.Length; i += 2)
                    {
                        var hex_pair = val.Substring(i, 2);
                        byte b = System.Convert.ToByte(int.Parse(hex_pair, System.Globalization.NumberStyles.HexNumber));
                        terminator.Add(b);
                    }
                    connection.Terminator = terminator.ToArray();
                    break;
                case "WriteToLog":
                    // Only a value starting with ASCII changes the log format; any other value
                    // keeps hex.
                    if (val.StartsWith("ASCII"))
                        connection.WriteLogBinary = false;
                    break;
                default:
                    return false;
            }

            #endregion
            return true;
        }

        public void ConfigFinished()
        {
            connection.Start();
        }
        #endregion
        #region Public methods

        /// <summary>
        /// Valid only while a site is set, between SetSite and Shutdown.
        /// </summary>
        public string EventEndPointName
        {
            get { return PluginSite.UniqueId; }
        }
        #endregion

    }

}
