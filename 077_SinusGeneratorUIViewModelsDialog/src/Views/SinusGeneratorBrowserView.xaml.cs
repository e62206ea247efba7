namespace SinusGenerator.UI.Views
{
	using WpfUtils.Windows.BaseViews;

	public partial class SinusGeneratorBrowserView : BaseView
	{
		public SinusGeneratorBrowserView() : base(null)
		{
			InitializeComponent();
		}
	}
}
