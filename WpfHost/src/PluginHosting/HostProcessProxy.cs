using System;
using System.ComponentModel.Design;
using System.Threading;
using WpfHost.Core;
using WpfHost.Interfaces;

namespace WpfHost.PluginHosting
{
    /// <summary>
    /// The host's link to a hosting process. LoadHost sends the process the name of its loader (a
    /// line on its standard input) and waits for its answer: "OK" once it runs what it hosts, or
    /// "ERROR text". After that, a "FATAL text" line is reported to the host as a fatal error.
    /// Dispose closes the process's input, which tells it to end.
    /// </summary>
    public class HostProcessProxy : IDisposable
    {
        private readonly IWpfHost _host;
        private System.Diagnostics.Process _process;

        public HostProcessProxy(HostStartupInfo startup_info, IWpfHost host)
        {
            StartupInfo = startup_info;
            _host = host;
        }

        public HostStartupInfo StartupInfo { get; private set; }

        /// <summary>
        /// What the loaded process offers the host (its startup info and process); null before
        /// LoadHost.
        /// </summary>
        public object RemoteHost { get; private set; }

        protected void LoadHost(ProccesInstance instance, string loader_name)
        {
            var process = _process = instance.Process;
            process.StandardInput.WriteLine(loader_name);
            process.StandardInput.Flush();
            var answer = process.StandardOutput.ReadLine();
            if (answer != "OK")
                throw new InvalidOperationException(string.Format("{0} did not load {1}: {2}", StartupInfo.AssemblyName, loader_name,
                                                                  answer ?? "the process ended"));
            var services = new ServiceContainer();
            services.AddService(typeof(HostStartupInfo), StartupInfo);
            services.AddService(typeof(System.Diagnostics.Process), process);
            RemoteHost = services;
            new Thread(() => ReadReports(process)) { IsBackground = true, Name = "WpfHost " + StartupInfo.AssemblyName }.Start();
        }

        private void ReadReports(System.Diagnostics.Process process)
        {
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null)
            {
                if (line.StartsWith("FATAL "))
                    _host.ReportFatalError(new Exception(line.Substring("FATAL ".Length)));
            }
        }

        public virtual void Dispose()
        {
            try
            {
                _process?.StandardInput.Close();
            }
            catch (System.IO.IOException)
            {
                // The process has already ended.
            }
        }
    }
}
