/*
 * Wraps a ServiceController behind an ICommand: executing LoadServiceCommand with a
 * HostStartupInfo loads that host. Disposing the loader disposes the controller and the service it
 * loaded.
 */
using System;
using WpfHost.Core;
using WpfHost.Core.Mvvm;
using WpfHost.Interfaces;

namespace WpfHost.Extenders
{
    public class MainLoader:IDisposable
    {

        readonly IHostController ServiceController;
        readonly ErrorHandlingService ErrorHandlingService;

        public MainLoader(ErrorHandlingService error_handling_service, ServiceController plugin_controller)
        {
            ErrorHandlingService = error_handling_service;
            ServiceController = plugin_controller;

            LoadServiceCommand = new DelegateCommand<HostStartupInfo>(LoadService);
        }

        public System.Windows.Input.ICommand LoadServiceCommand { get; private set; }

        public void Dispose()
        {
            ServiceController.Dispose();
        }

        /// <summary>
        /// The error is shown to the user and then rethrown, so the caller of the command still
        /// sees it.
        /// </summary>
        private void LoadService(HostStartupInfo catalog_entry)
        {
            try
            {
                ServiceController.LoadHost(catalog_entry);

            }
            catch (Exception exc)
            {
                ErrorHandlingService.ShowError("Error loading service", exc);
                throw;
            }
        }
 
    }
}
