/*
 * Hosts the import form, creates its ImportViewModel on load, and starts an import on a dedicated
 * STA thread. That thread shows a progress window with its own dispatcher loop. The start button
 * stays disabled while that loop runs.
 */
using MdbImportFromFileExtender.Properties;
using MdbImportFromFileExtender.ViewModels;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace MdbImportFromFileExtender.Views
{
    /// <summary>
    /// Логика взаимодействия для ImportControl.xaml
    /// </summary>
    public partial class ImportControl : UserControl
    {

        private Dispatcher disp;
        public ImportControl()
        {
            this.Loaded += ImportControl_Loaded;

            InitializeComponent();
        }

        public ImportViewModel ImportVM { get; private set; }

        private void ImportControl_Loaded(object sender, RoutedEventArgs e)
        {
            // A new view model is made on every Loaded event, so reloading the control replaces
            // DataContext and drops the earlier instance's state.
            ImportVM = new ImportViewModel();
            this.DataContext = ImportVM;

            MdbImportWindow parentWnd = WindowsHelper.TryFindParent<MdbImportWindow>(this);
            if(ImportVM != null)
            {
                ImportVM._parentDispatcher = this.Dispatcher;
            }
        }

        private void StartImport_Click(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as ImportViewModel;

            if (vm != null)
            {
                // A null parse result ends the click without a message of its own.
                if (vm.ParseFile() == null)
                { 
                    return;
                }
                if(vm.DefaultMediaType == Solrovan.MediaType.mt_unknown)
                {
                    MessageBox.Show(Properties.Resources.msgDefaultMediaType, Properties.Resources.msgErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            // Dispatcher.Run pumps this thread's messages until the window's Closed handler calls
            // InvokeShutdown. Only then is the start button re-enabled and the thread ends.
            Thread thread = new Thread(() =>
            {
                vm.IsButtonStartEnabled = false;
                var window = new IndicationWindow();
                window.DataContext = vm;
                window.Closed += (object sender_, EventArgs args) =>
                {
                    window.Dispatcher.InvokeShutdown();
                };
                window.Show();
                System.Windows.Threading.Dispatcher.Run();
                vm.IsButtonStartEnabled = true;
            });
            // A WPF window needs a single-threaded apartment, so this must be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }
    }
}
