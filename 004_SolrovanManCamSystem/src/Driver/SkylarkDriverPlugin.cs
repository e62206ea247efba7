/*
 * Adapts a SkylarkDriverManager to the plugin host and defines GraphicsClipMapState, which pairs a
 * layer name with a use flag. Configuration lines set the address, port, layer list, clip-to-layer
 * map and two module addresses, ConfigFinished activates the manager, and Shutdown deactivates it.
 */
using System;
using System.ComponentModel;

using Solrovan.Plugins;

namespace Solrovan.ManCamSystem.Driver
{
    /// <summary>
    /// Holds one layer name and a use flag; configuration always creates it with the flag false.
    /// </summary>
    public class GraphicsClipMapState
    {
        public string layer;
        public bool use;

        public GraphicsClipMapState(string layer, bool use) 
        {
            this.layer = layer;
            this.use = use;
        }
    }
    [Browsable(false)]
    public class SkylarkDriverPlugin : IBasePlugin, IConfigMember, IConfigPart
    {
        private IPluginSite PluginSite;
        private SkylarkDriverManager driverManager = new SkylarkDriverManager();

        public SkylarkDriverPlugin()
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

        public bool ProcessConfig(string[] strings)
        {
            switch (strings[0].ToLower())
            {
                case "ip":
                    driverManager.Address = strings[1];
                    break;

                // A port that is not a number throws out of ProcessConfig, because this case has
                // no catch.
                case "port":
                    driverManager.Port = Convert.ToInt32(strings[1]);
                    break;

                // Takes a comma-separated list and appends each trimmed name, so "A, B" adds "A"
                // and "B"; repeating the key appends more names.
                case "layers":
                    {
                        string[] list = strings[1].Split(',');
                        for (int i = 0; i < list.Length; i++)
                        {
                            driverManager.Layers.Add(list[i].Trim());
                        }
                    }
                    break;

                // Takes comma-separated "clip:layer" pairs, so "intro:L1, outro:L2" maps "intro"
                // to layer "L1" and "outro" to "L2"; a pair without a colon throws
                // IndexOutOfRangeException on n[1].
                case "graphicsclipmap":
                    {
                        string[] list = strings[1].Split(',');
                        for (int i = 0; i < list.Length; i++)
                        {
                            string[] n = list[i].Split(':');
                            driverManager.GraphicsClipMap.Add(n[0].Trim(), new GraphicsClipMapState(n[1].Trim(), false));
                        }
                    }
                    break;
                case "titrationmoduleaddr":
                    driverManager.TitrationModuleAddr = new Solrovan.Events.EvtAddress(strings[1]);
                    break;
                case "cameracontrolmoduleaddr":
                    driverManager.CameraControlModuleAddr = new Solrovan.Events.EvtAddress(strings[1]);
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
