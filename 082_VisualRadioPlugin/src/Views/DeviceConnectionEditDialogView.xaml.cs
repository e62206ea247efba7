using WpfUtils.Windows.BaseViews;

namespace VisualRadioPlugin.Views
{
    public partial class DeviceConnectionEditDialogView : BaseView
    {
        public DeviceConnectionEditDialogView() : base(null)
        {
            InitializeComponent();
        }
    }
}
