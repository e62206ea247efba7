using Solrovan.Practices.Prism.Extender.View;

namespace MatrixConfigurator.View
{
    /// <summary>
    /// Carry out the interaction logic of the dialog window.
    /// </summary>
    public partial class VirtualLineView : IDialogWindow
    {
        public VirtualLineView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens this view as a modal dialog over the given owner, the same way as the other dialog
        /// views.
        /// </summary>
        public void ShowDialog(object owner)
        {
            DialogWindowHelper.ShowDialog(this, owner);
        }
    }
}
