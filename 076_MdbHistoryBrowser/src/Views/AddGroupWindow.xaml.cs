using System.Windows;
using Solrovan.Practices.Prism.Extender.View;

namespace MdbHistoryBrowser.Views
{
    public partial class AddGroupWindow : IDialogWindow
    {
        public AddGroupWindow()
        {
            InitializeComponent();
        }

        public void ShowDialog(object owner)
        {
            Owner = owner as Window;
            ShowDialog();
        }
    }
}
