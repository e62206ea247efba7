namespace SinusGenerator.UI.Views
{
	using WpfUtils.Windows.BaseViews;

	public partial class SinusDetectorBrowserView : BaseView
	{
		public SinusDetectorBrowserView() : base(null)
		{
			InitializeComponent();
		}
	}
}
