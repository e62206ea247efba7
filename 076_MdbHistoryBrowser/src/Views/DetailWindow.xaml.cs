using System.Windows;
using MdbHistoryBrowser.Models;

namespace MdbHistoryBrowser.Views
{
    public partial class DetailWindow
    {
        public DetailWindow(PH_HISTORY_GROUP group)
        {
            InitializeComponent();
            DataContext = group;
        }

        /// <summary>
        /// Shows the window beside the browser (modeless); owner is the browser's view.
        /// </summary>
        public void Show(object owner)
        {
            Owner = owner as Window;
            Show();
        }
    }
}
