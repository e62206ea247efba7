/*
 * Dialog window that leaves showing itself to DialogWindowHelper, passing on whatever owner the
 * caller supplies.
 */
using System.Windows;
using Solrovan.Practices.Prism.Extender.View;

namespace MatrixConfigurator.View
{
    public partial class AxiaNodeView : Window, IDialogWindow
    {
        public AxiaNodeView()
        {
            InitializeComponent();
        }

        public void ShowDialog(object owner)
        {
            DialogWindowHelper.ShowDialog(this, owner);
        }
    }
}
