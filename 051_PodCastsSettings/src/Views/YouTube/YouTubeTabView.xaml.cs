/*
 * Code-behind for the YouTube settings tab; it only loads its XAML.
 */
using System.Windows.Controls;

namespace PodCasts.Settings.Views.YouTube
{
    public partial class YouTubeTabView : UserControl
    {
        public YouTubeTabView()
        {
            InitializeComponent();
        }
    }
}
