using WpfUtils.Windows.BaseViews;

namespace VisualRadioPlugin.Views
{
    public partial class ActionSequenceEditorDialogView : BaseView
    {
        public ActionSequenceEditorDialogView() : base(null)
        {
            InitializeComponent();
        }
    }
}
