using System.Windows;
using System.Windows.Controls;
using Solrovan.Practices.Prism.Extender.View;
using MatrixTypes;

namespace MatrixConfigurator.View
{
    public partial class DevicePinView : Window, IDialogWindow
    {
        // ReSharper disable once InconsistentNaming
        private readonly MatrixTypes.MatrixTypes _matrixType;

        public DevicePinView(MatrixTypes.MatrixTypes matrix_type)
        {
            InitializeComponent();
            _matrixType = matrix_type;

            // Synapse pins use the abonent row and hide the number row; every other matrix type
            // does the reverse.
            if (matrix_type == MatrixTypes.MatrixTypes.Synapse)  // remote number available only Axia
            {
                // hide rows about pin settings to empty space in the dialog
                _numberRow.Height = new GridLength(0, GridUnitType.Pixel);
            } else
            {
                // hide rows about pin settings to empty space in the dialog
                _abonentRow.Height = new GridLength(0, GridUnitType.Pixel);
            }
            
            Loaded += DevicePinView_Loaded;
        }


        private void DevicePinView_Loaded(object sender, RoutedEventArgs e)
        {
            // Both branches give 400, so the height does not depend on the matrix type.
            Height = _matrixType == MatrixTypes.MatrixTypes.Axia ? 400 : 400;
        }

        public void ShowDialog(object owner)
        {
            DialogWindowHelper.ShowDialog(this, owner);
        }
    }
}
