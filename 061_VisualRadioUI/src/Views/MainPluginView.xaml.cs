using WpfUtils.Windows.BaseViews;

namespace VisualRadio.UI.Views
{
    /// <summary>
    /// Interaction logic for MainPluginView.xaml
    /// </summary>
    public partial class MainPluginView : BaseView
    {
        /// <summary>
        /// Passes null to the base view; this view takes no view model at construction.
        /// </summary>
        public MainPluginView()
            : base(null)
        {
            InitializeComponent();
        }
    }
}
