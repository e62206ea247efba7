/*
 * Process side of a service host: Start binds the shared process instance to this proxy's startup
 * info and exposes its Process, LoadService asks the base host proxy to load a loader into it, and
 * Dispose waits for the process to end and kills it if needed.
 */
using System.Diagnostics;
using WpfHost.Core;
using WpfHost.Interfaces;
using WpfHost.PluginHosting;

namespace WpfHost.Extenders
{
     internal class ServiceProcessProxy : HostProcessProxy
    {
         private object _lock = new object();
         private ProccesServiceInstance ProccesInst;

        public ServiceProcessProxy(HostStartupInfo startup_info, IWpfHost host)
            : base(startup_info, host)
        {
        }

        public Process Process { get; private set; }

        /// <summary>
        /// The base cleanup runs first; the process then gets up to 5000 ms to exit before it is
        /// killed.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (Process != null)
            {
                Process.WaitForExit(5000);
                if (!Process.HasExited)
                    Process.Kill();
            }
        }

        /// <summary>
        /// Every proxy takes the same shared instance and overwrites its StartupInfo; Process is
        /// null until this has run.
        /// </summary>
        public void Start()
        {
            lock (_lock)
            {
                ProccesInst = ProccesServiceInstance.VarInstance;
                ProccesInst.StartupInfo = StartupInfo;

                Process = ProccesInst.Process;
            }
        }

        /// <summary>
        /// Needs Start to have run, since ProccesInst is set there.
        /// </summary>
        public void LoadService(string loader_name)
        {
            base.LoadHost(ProccesInst, loader_name);
            
        }
    }
}
