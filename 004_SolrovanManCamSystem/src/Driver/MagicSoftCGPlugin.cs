/*
 * Adapts a MagicSoftCGManager to the plugin host: each configuration line sets one manager
 * property, ConfigFinished activates the manager, and Shutdown deactivates it.
 */
using System;
using System.ComponentModel;

using Solrovan.Plugins;

namespace Solrovan.ManCamSystem.Driver
{
    [Browsable(false)]
    public class MagicSoftCGPlugin : IBasePlugin, IConfigMember, IConfigPart
    {
        private IPluginSite PluginSite;
        /// <summary>
        /// Created together with the plugin and filled in by ProcessConfig before ConfigFinished
        /// activates it.
        /// </summary>
        private MagicSoftCGManager driverManager = new MagicSoftCGManager();
        public MagicSoftCGPlugin()
        {
        }

        public void SetSite(IPluginSite environment)
        {
            PluginSite = environment;
        }

        public void Shutdown()
        {
            driverManager.Deactivate();
            PluginSite = null;
        }


        /// <summary>
        /// strings[0] is the key, compared case-insensitively, and strings[1] is its value; unknown
        /// keys are ignored and the result is always true.
        /// </summary>
        public bool ProcessConfig(string[] strings)
        {
            switch (strings[0].ToLower())
            {
                case "ip":
                    driverManager.Address = strings[1];
                    break;
                case "inpport":
                    // A value that is not a number, such as "abc", is logged with a
                    // FormatException and leaves the previous port in place.
                    try
                    {
                        driverManager.InpPort = Convert.ToInt32(strings[1]);
                    }
                    catch (Exception ex)
                    {
                        Solrovan.Sys.DebugLog.DoDbgLog("MagicSoftCGManager", "ProcessConfig", ex.Message, Solrovan.Sys.EVT_LOG_TYPE.DBGSTR_ERR);
                    }
                    break;
                case "outport":
                try
                {
                        driverManager.OutPort = Convert.ToInt32(strings[1]);
                }
                catch (Exception ex)
                {
                    Solrovan.Sys.DebugLog.DoDbgLog("MagicSoftCGManager", "ProcessConfig", ex.Message, Solrovan.Sys.EVT_LOG_TYPE.DBGSTR_ERR);
                }
                break;
                case "titrationmoduleaddr":
                    // The value is parsed into an EvtAddress that names the module this manager
                    // exchanges events with.
                    driverManager.TitrationModuleAddr = new Solrovan.Events.EvtAddress(strings[1]);
                    break;
            }
            return true;
        }

        public void ConfigFinished()
        {
            driverManager.Activate();
        }
    }
}
