/*
 * Code-behind for the edit YouTube publish profile dialog view; passes null to BaseView.
 */
using WpfUtils.Windows.BaseViews;

namespace PodCasts.Settings.Views.YouTube
{
    public partial class EditYouTubePublishProfileView : BaseView
    {
        public EditYouTubePublishProfileView()
            : base(null)
        {
            InitializeComponent();
        }
    }
}
