/*
 * Code-behind for the main settings dialog view; passes null to BaseView.
 */
using WpfUtils.Windows.BaseViews;

namespace PodCasts.Settings.Views
{
    public partial class MainSettingsView : BaseView
    {
        public MainSettingsView() : base(null)
        {
            InitializeComponent();
        }
    }
}
