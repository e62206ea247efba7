using WpfUtils.Windows.BaseViews;

namespace VisualRadioPlugin.Views
{
    public partial class PresetEditDialogView : BaseView
    {
        public PresetEditDialogView() : base(null)
        {
            InitializeComponent();
        }
    }
}
