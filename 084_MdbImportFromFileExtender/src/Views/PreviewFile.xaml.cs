/*
 * A preview button panel that finds its view model by walking up to the enclosing ImportControl
 * and calls Preview on it.
 */
using ClosedXML.Excel;
using MdbImportFromFileExtender.Model;
using MdbImportFromFileExtender.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace MdbImportFromFileExtender.Views
{
    /// <summary>
    /// Логика взаимодействия для PreviewFile.xaml
    /// </summary>
    public partial class PreviewFile : UserControl
    {
        private ImportViewModel _vm;
        private ImportViewModel ViewModel
        {
            get
            {
                // A failed lookup is not cached. A click before an ImportControl with a view model
                // is found does nothing, and the search runs again on the next click.
                if (_vm == null)
                {
                    var importVM = WindowsHelper.TryFindParent<ImportControl>(this);
                    if (importVM != null)
                        _vm = importVM.DataContext as ImportViewModel;
                }
                return _vm;
            }
        }

        public PreviewFile()
        {
            InitializeComponent();
        }

        private void PreviewFile_Button_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.Preview();
            }
        }
    }
}
