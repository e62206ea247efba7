using System.Windows;
using Solrovan.Practices.Prism.Extender.View;

namespace MdbHistoryBrowser.Views
{
    public partial class DataWindow : IDialogWindow
    {
        public DataWindow()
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
