/*
 * Main editor dialog: on load it hides the tabs and columns that do not apply to the matrix type,
 * and it routes data grid clicks to the view model's selected pin and its edit command. The mouse
 * handlers attached in the constructor are detached again when the dialog is closed through
 * IDialogWindow.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Solrovan.Practices.Prism.Extender.View;
using MatrixConfigurator.Model;
using MatrixConfigurator.ViewModel;
// (no "using MatrixTypes": Model has its own MatrixPin and InputType)

namespace MatrixConfigurator.View
{
    public partial class EditorView : Window, IDialogWindow
    {
        public EditorView()
        {
            InitializeComponent();

            _dgInputs.MouseUp += MouseUpHandler;
            _dgOutputs.MouseUp += MouseUpHandler;
            _dgInputs.MouseDoubleClick += MouseDoubleClickHandler;
            _dgOutputs.MouseDoubleClick += MouseDoubleClickHandler;

            Loaded += EditorView_Loaded;
        }

        /// <summary>
        /// Reads the matrix type from the view model at load time; with no MatrixConfigViewModel in
        /// DataContext, every tab and column stays visible.
        /// </summary>
        private void EditorView_Loaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                if (ViewModel.MatrixType == MatrixTypes.MatrixTypes.Synapse)
                {
                    _tabs.Items.Remove(_equipmentTab);
                    _inputDeviceIdHeader.Visibility = _outputDeviceIdHeader.Visibility = Visibility.Hidden;
                    // The password box is filled from code because PasswordBox.Password cannot be
                    // data-bound; PasswordBox_PasswordChanged writes the user's edits back to the
                    // node.
                    _passwordBox.Password = ViewModel.SynapseNode.Password;
                }
                else
                {
                    _editToolbarRow.Height = new GridLength(0, GridUnitType.Pixel);
                    _editInputsContextMenu.Visibility = _editOutputsContextMenu.Visibility = Visibility.Hidden;
                    _tabs.Items.Remove(_synapseConnectionTab);
                }
            }
        }

        private MatrixConfigViewModel ViewModel
        {
            get { return DataContext as MatrixConfigViewModel; }
        }

        private void MouseUpHandler(object sender, MouseButtonEventArgs e)
        {
            var dg = (DataGrid)sender;
            // Any mouse-up on the grid resets the selection, so a click where no pin is selected
            // stores null.
            ViewModel.SelectedMatrixPin = dg.SelectedItem as MatrixPin;
        }


        private void MouseDoubleClickHandler(object sender, MouseButtonEventArgs ea)
        {
            var dg = (DataGrid) sender;
            var pin = dg.SelectedItem as MatrixPin;
            if (pin != null)
            {
                // If the command refuses the pin, the double-click is ignored.
                if (ViewModel.EditMatrixPin.CanExecute(pin))
                {
                    ViewModel.EditMatrixPin.Execute(pin);
                }
            }
        }

        public void ShowDialog(object owner)
        {
            DialogWindowHelper.ShowDialog(this, owner);
        }

        /// <summary>
        /// As an explicit interface member, this runs only for callers holding IDialogWindow; it
        /// detaches the grid handlers before the window closes.
        /// </summary>
        void IDialogWindow.Close()
        {
            _dgInputs.MouseUp -= MouseUpHandler;
            _dgOutputs.MouseUp -= MouseUpHandler;
            _dgInputs.MouseDoubleClick -= MouseDoubleClickHandler;
            _dgOutputs.MouseDoubleClick -= MouseDoubleClickHandler;

            Close();
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ViewModel.SynapseNode.Password = ((PasswordBox) sender).Password;
        }
    }
}
