/*
 * A modal window around the import control. On load it hands itself and its dispatcher to the
 * control's view model, and it saves the last preset when it closes.
 */
using Solrovan;
using MdbImportFromFileExtender.Properties;
using MdbImportFromFileExtender.ViewModels;
using System.Windows;

namespace MdbImportFromFileExtender.Views
{
    /// <summary>
    /// Логика взаимодействия для MdbImportWindow.xaml
    /// </summary>
    public partial class MdbImportWindow : Window
    {
        public MdbImportWindow()
        {
            this.Closing += MdbImportWindow_Closing;
            InitializeComponent();
            this.Loaded += MdbImportWindow_Loaded;
        }

        private void MdbImportWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // If the control's DataContext is not yet an ImportViewModel, no window or dispatcher
            // is assigned.
            var vm = impControl.DataContext as ImportViewModel;
            if (vm != null)
            {
                vm._parentWindow = this;
                vm._parentDispatcher = this.Dispatcher;
            }
        }

        private void MdbImportWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ImportViewModel vm = impControl.DataContext as ImportViewModel;
            if (vm != null)
            {
                vm.SaveLastPreset();
            }
        }
    }
}
