/*
 * Code-behind for the common settings tab; it only loads its XAML.
 */
using System.Windows.Controls;

namespace PodCasts.Settings.Views.Common
{
    public partial class CommonTabView : UserControl
    {
        public CommonTabView()
        {
            InitializeComponent();
        }
    }
}
