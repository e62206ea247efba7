using Solrovan.Practices.Prism.Extender.View;

namespace MatrixConfigurator.View
{
    /// <summary>
    /// Carry out the interaction logic of the dialog window.
    /// </summary>
    public partial class VirtualInputGroupView : IDialogWindow
    {
        public VirtualInputGroupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens this view as a modal dialog over the given owner through the shared dialog helper.
        /// </summary>
        public void ShowDialog(object owner)
        {
            DialogWindowHelper.ShowDialog(this, owner);
        }
    }
}
