/*
 * Runs one service in a separate process and reports failures through the Error event. Load
 * registers the host and process proxy in a child container, starts the process, watches it for
 * exit and loads "ServiceLoader". An unexpected exit or a fatal error from the host is reported
 * unless the proxy is already being disposed.
 */
using System;
using System.IO;
using Microsoft.Practices.Unity;
using WpfHost.Core;
using WpfHost.Interfaces;
using WpfHost.PluginHosting;

namespace WpfHost.Extenders
{
    using Solrovan;
    public class ServiceProxy : IHostProxy, IServiceProvider
    {
        private bool IsDisposing;
        private bool FatalErrorOccurred;
        private HostStartupInfo CatalogEntry { get; set; }

        private readonly IUnityContainer ChildContainer;

        /// <summary>
        /// The child container keeps this proxy's registrations apart from other proxies; disposing
        /// it in Dispose disposes the container-controlled objects it holds.
        /// </summary>
        public ServiceProxy(IUnityContainer container)
        {
            ChildContainer = container.CreateChildContainer();
        }

        private ServiceProcessProxy RemoteProcess;
        
        /// <summary>
        /// Returns null until Load has created the remote process.
        /// </summary>
        public object GetService(Type service_type)
        {
            if (RemoteProcess != null)
            {
                return ((IServiceProvider)RemoteProcess.RemoteHost).GetService(service_type);
              
            }
            return null;
        }

        public string Title { get; set; }

        public event EventHandler<IHostErrorEventArgs> Error;

        /// <summary>
        /// AssemblyName is derived from the path, so "..\ServicesModelProcess.exe" gives
        /// "ServicesModelProcess". Registering CatalogEntry lets ServiceProcessProxy receive it
        /// through its constructor.
        /// </summary>
        private void Initialize()
        {
         
            ChildContainer.RegisterType<IWpfHost, ViewerOfHost>(new ContainerControlledLifetimeManager())
                .RegisterType<ServiceProcessProxy>(new ContainerControlledLifetimeManager());
            
            CatalogEntry.AssemblyName = Path.GetFileNameWithoutExtension(CatalogEntry.FullAssemblyPath);
            ChildContainer.RegisterInstance(CatalogEntry);
           
        }

        /// <summary>
        /// Callable once per proxy. The steps are ordered: registrations before any Resolve,
        /// FatalError hooked before the process starts, Start before the monitor (it sets Process),
        /// and the monitor before LoadService, so an exit during loading is reported.
        /// </summary>
        public void Load(HostStartupInfo catalog_entry)
        {
            if (CatalogEntry != null)
            {
                throw new InvalidOperationException("Service can be loaded only once");
            }

            CatalogEntry = catalog_entry;
            Initialize();

            ChildContainer.Resolve<ViewerOfHost>().FatalError += OnFatalError;

            RemoteProcess = ChildContainer.Resolve<ServiceProcessProxy>();
            RemoteProcess.Start();
            
            ProcessMonitor monitor = new ProcessMonitor(OnProcessExited);
            monitor.Start(RemoteProcess.Process);
            RemoteProcess.LoadService("ServiceLoader");
          
        }
        
        /// <summary>
        /// Suppressed during disposal, when ending the process is expected, and after a fatal
        /// error, which has already been reported.
        /// </summary>
        private void OnProcessExited()
        {
            if (!IsDisposing && !FatalErrorOccurred)
            {
                ReportError("Service process terminated unexpectedly", null);
            }
        }

        private void OnFatalError(Exception ex)
        {
            FatalErrorOccurred = true;
            ReportError(null, ex);
        }

        /// <summary>
        /// For a fatal error the message is null; for an unexpected exit the exception is null.
        /// </summary>
        private void ReportError(string message, Exception ex)
        {
            if (Error != null)
            {
                Error(this, new HostErrorEventArgs(this, message, ex));
            }
        }

        /// <summary>
        /// Later calls return at once. IsDisposing is set before the container is disposed, so a
        /// process exit caused by the disposal is not reported.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposing)
            {
                return;
            }

            IsDisposing = true;
            ChildContainer.Dispose();
        }
       
    }
}
