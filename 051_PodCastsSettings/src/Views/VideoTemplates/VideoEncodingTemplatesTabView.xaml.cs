/*
 * Code-behind for the video encoding templates tab; it only loads its XAML.
 */
using System.Windows.Controls;

namespace PodCasts.Settings.Views.VideoTemplates
{
    public partial class VideoEncodingTemplatesTabView : UserControl
    {
        public VideoEncodingTemplatesTabView()
        {
            InitializeComponent();
        }
    }
}
