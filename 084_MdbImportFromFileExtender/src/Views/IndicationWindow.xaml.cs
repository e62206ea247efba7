/*
 * Shows import progress on its own thread and drives the job. On load it subscribes to the
 * completed and stopped events and asks the parent dispatcher to run StartImport. Either event
 * closes the window. Closing marks the job stopped and unsubscribes.
 */
using MdbImportFromFileExtender.Properties;
using MdbImportFromFileExtender.ViewModels;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;

namespace MdbImportFromFileExtender.Views
{
    /// <summary>
    /// Логика взаимодействия для IndicationWindow.xaml
    /// </summary>
    public partial class IndicationWindow : Window
    {

        private ImportViewModel _vm;
        /// <summary>
        /// The view model is cached on first read from DataContext, so DataContext must be set
        /// before Loaded, as ImportControl does before Show. A later change of DataContext is not
        /// picked up.
        /// </summary>
        private ImportViewModel ViewModel
        {
            get
            {
                if(_vm == null)
                    _vm = this.DataContext as ImportViewModel;
                return _vm;
            }
        }
        public IndicationWindow()
        {
            this.Loaded += IndicationWindow_Loaded;
            this.Closing += IndicationWindow_Closing;
            InitializeComponent();
        }

        public IntPtr OwnerPtr { get; set; }
        WindowInteropHelper wih;

        private void IndicationWindow_Closing(object sender, CancelEventArgs e)
        {
            ViewModel.FinishViewModel.IsStopped = true;
            ViewModel.FinishViewModel.JobCompleted -= FinishViewModel_JobFinish;
            ViewModel.FinishViewModel.JobStopped -= FinishViewModel_JobFinish;
        }

        private void FinishViewModel_JobFinish(object sender, System.EventArgs e)
        {
            // Close is routed through this window's own dispatcher because the event can arrive on
            // another thread, such as the parent dispatcher running StartImport.
            this.Dispatcher.Invoke(new System.Action(() => {
                this.Close();
            }));
        }
        private void IndicationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel.FinishViewModel.JobCompleted += FinishViewModel_JobFinish;
            ViewModel.FinishViewModel.JobStopped += FinishViewModel_JobFinish;

            // BeginInvoke queues StartImport on the parent dispatcher and returns at once, so this
            // window's loop keeps running.
            ViewModel._parentDispatcher.BeginInvoke(new System.Action(() => 
            {
                ViewModel.FinishViewModel.StartImport();
            }));
        }

        private void ButStop_Click(object sender, RoutedEventArgs e)
        {
            // _vm is read directly and relies on Loaded having filled the cache. The SyncImport
            // lock is held while the question box is open.
            lock(_vm.FinishViewModel.SyncImport)
            { 
                if (MessageBox.Show(Properties.Resources.msgStopImportQuestion, Properties.Resources.msgImportTitle, MessageBoxButton.YesNo, 
                    MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    ViewModel.FinishViewModel.StopImport();
                }
            }
        }
    }
}
