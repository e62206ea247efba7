/*
 * On creation, reads the saved service settings and, if there is at least one entry, resolves a
 * MainLoader from a new Unity container and asks it to start a service host process, passing the
 * checked services as a single argument string. On shutdown, the loader and then the container are
 * disposed.
 */
using System;
using D3API.Common.Plugin;
using NetHelpers.Localized;
using Solrovan.Plugins;
using Solrovan.Helpers;
using Solrovan.Sys;
using Solrovan;
using Microsoft.Practices.Unity;
using WpfHost.Core;
using WpfHost.Interfaces;
using System.IO;



namespace WpfHost.Extenders
{
    [LocalizedDisplayName("PluginName", typeof(Properties.ServicesResource))]
    [LocalizedDescription("txt_D3ServicesDescription", typeof(Properties.ServicesResource))]
    [Extender("ServicePlugins")]
    public class D3Services:BasePlugin
    {

      

        private const string DebugId = "D3ServicePluginLog";
        private UnityContainer Container;
        private MainLoader Loader;

        public D3Services()
        {
            DebugLog.Register(DebugId, "d3 service plugin", true);
        }

        D3ServicesSettings Settings;
        /// <summary>
        /// Builds one "ConName/Host/Port/Name" group per checked entry, joined by ';'. Entries
        /// ("D3Services","localhost",8000,"PlayerService") and
        /// ("D3Services","localhost",8001,"ScheduleService") give
        /// "D3Services/localhost/8000/PlayerService;D3Services/localhost/8001/ScheduleService". If
        /// entries exist but none are checked, the host still starts, with empty Parameters.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            var Root = SolrovanEnvironment.ConfigurationImpl.GetSettingsNode(typeof(D3ServicesSettings));
            Settings = D3ServicesSettings.Deserialize(Root.FindNode("ServicesToStart"));

            if (Settings == null || Settings.D3Parameter == null) return;
            if (Settings.D3Parameter.Count == 0) return;

            Container = new UnityContainer();
            // Singleton registration lets MainLoader and the ServiceController it depends on share
            // one ErrorHandlingService.
            Container.RegisterType<ErrorHandlingService>(Singleton());
            var MainLoader = Loader = Container.Resolve<MainLoader>();
            
            string ServiceArgs = string.Empty;
            foreach (var service in Settings.D3Parameter)
            {
                if (service.CheckState == false) continue;
                ServiceArgs += service.ConName + "/";
                ServiceArgs += service.Host + "/";
                ServiceArgs += service.Port.ToString() + "/";
                ServiceArgs += service.Name + ";"; 
            }
            HostStartupInfo info = new HostStartupInfo()
            {
               FullAssemblyPath = Path.GetFullPath(@"..\D3\D3\EXE\Release\ServicesModelProcess.exe"),
               MainClass = "ServicesModelProcess.StarterService",
               Parameters = ServiceArgs.TrimEnd(';')
            };     
               
            MainLoader.LoadServiceCommand.Execute(info);  
        }

        protected override void OnShutdown()
        {
            // Container is null when OnCreate returned early. The loader goes first: it disposes
            // the service before its process is ended, so the end is not reported as a crash.
            if (Loader != null)
                Loader.Dispose();
            if (Container != null)
                Container.Dispose();

            base.OnShutdown();
        }

        private static ContainerControlledLifetimeManager Singleton()
        {
            return new ContainerControlledLifetimeManager();
        }
 }
}
