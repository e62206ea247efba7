/*
 * Adapts an OradDriverManager to the plugin host: configuration keys set its address, port and
 * titration module address, ConfigFinished activates it, and Shutdown deactivates it.
 */
using System;
using System.ComponentModel;

using Solrovan.Plugins;

namespace Solrovan.ManCamSystem.Driver
{
    [Browsable(false)]
    public class OradDriverPlugin : IBasePlugin, IConfigMember, IConfigPart
    {
        private IPluginSite PluginSite;
        private OradDriverManager driverManager = new OradDriverManager();
        public OradDriverPlugin()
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
        /// Keys are compared case-insensitively and unknown keys are ignored; a port value that is
        /// not a number lets the FormatException from Convert.ToInt32 reach the caller.
        /// </summary>
        public bool ProcessConfig(string[] strings)
        {
            switch (strings[0].ToLower())
            {
                case "ip":
                    driverManager.Address = strings[1];
                    break;

                case "port":
                    driverManager.Port = Convert.ToInt32(strings[1]);
                    break;
                case "titrationmoduleaddr":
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
