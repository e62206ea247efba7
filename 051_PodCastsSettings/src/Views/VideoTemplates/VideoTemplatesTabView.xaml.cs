/*
 * Code-behind for the video templates tab; it only loads its XAML.
 */
using System.Windows.Controls;

namespace PodCasts.Settings.Views.VideoTemplates
{
    public partial class VideoTemplatesTabView : UserControl
    {
        public VideoTemplatesTabView()
        {
            InitializeComponent();
        }
    }
}
