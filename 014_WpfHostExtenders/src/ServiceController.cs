/*
 * Loads a service host through a ServiceProxy resolved from Unity, keeps that proxy, and disposes
 * it on shutdown. Error events from the proxy are handled on a scheduler captured at construction:
 * the user is shown the error, the proxy is forgotten and disposed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.Unity;
using WpfHost.Core;
using WpfHost.Interfaces;
using WpfHost.PluginHosting;

namespace WpfHost.Extenders
{
    public class ServiceController:IHostController,IDisposable
    {
        readonly IUnityContainer Container;
        readonly ErrorHandlingService ErrorHandlingService;

        readonly TaskScheduler Scheduler;

        /// <summary>
        /// FromCurrentSynchronizationContext throws when no context is set, so a default one is
        /// installed first; with that default, error handlers run on thread-pool threads.
        /// </summary>
        public ServiceController(IUnityContainer container, ErrorHandlingService error_handling_service)
        {
            Container = container;
            ErrorHandlingService = error_handling_service;

            if (SynchronizationContext.Current == null)
            {
                SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            }

            Scheduler = TaskScheduler.FromCurrentSynchronizationContext();
        }

        /// <summary>
        /// Holds only the most recently loaded proxy; a later LoadHost overwrites it.
        /// </summary>
        private ServiceProxy LoadedServices { get; set; }

        public void Dispose()
        {
            DisposeService(LoadedServices as ServiceProxy);
        }

        public IHostProxy LoadHost(HostStartupInfo info)
        {
            LoadedServices = LoadRemoteService(info) as ServiceProxy;
            return LoadedServices;
        }

        /// <summary>
        /// The handler is detached first so errors raised while disposing are not reported again; a
        /// failing Dispose is logged rather than thrown.
        /// </summary>
        private void DisposeService(ServiceProxy service)
        {
            if (service == null)
            {
                return;
            }

            service.Error -= OnServiceError;
            try
            {
                service.Dispose();
            }
            catch (Exception exc)
            {
                Solrovan.DigiException.AssertAndLog(string.Format("DisposeService {0} failed",service), exc);
            }
        }

        /// <summary>
        /// If Load fails, the proxy is unhooked and disposed before the exception is rethrown.
        /// </summary>
        private IHostProxy LoadRemoteService(HostStartupInfo info)
        {
            IHostProxy service = Container.Resolve<ServiceProxy>();
            service.Error += OnServiceError;
            try
            {
                service.Load(info);
            }
            catch (Exception)
            {
                DisposeService(service as ServiceProxy);
                throw;
            }

            return service;
        }

        /// <summary>
        /// The event may come from any thread, so the handling is queued on Scheduler.
        /// </summary>
        private void OnServiceError(object sender, IHostErrorEventArgs args)
        {
            Task ErrorHandlerTask = new Task(() => ServiceErrorHandler(args));
            ErrorHandlerTask.Start(Scheduler);
        }

        private void ServiceErrorHandler(IHostErrorEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            if (args.HostProxy == null)
            {
                return;
            }

            string Title = args.HostProxy.Title;
            string Message = string.Format("An error occurred in service {0}. The service will be now closed.\r\n{1}\r\n", Title, args.Message);

            ErrorHandlingService.ShowError(Message, args.Exception);
            // Cleared before disposal so that Dispose of the controller does not dispose this
            // proxy a second time.
            LoadedServices = null;

            if (args.HostProxy is ServiceProxy)
                DisposeService(args.HostProxy as ServiceProxy);
        }        
    }
}
