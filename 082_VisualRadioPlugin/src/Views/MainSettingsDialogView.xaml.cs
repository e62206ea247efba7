using WpfUtils.Windows.BaseViews;

namespace VisualRadioPlugin.Views
{
    public partial class MainSettingsDialogView : BaseView
    {
        public MainSettingsDialogView() : base(null)
        {
            InitializeComponent();
        }
    }
}
