namespace SinusGenerator.UI.Views
{
	using WpfUtils.Windows.BaseViews;

	public partial class SinusDetectorEditorView : BaseView
	{
		public SinusDetectorEditorView() : base(null)
		{
			InitializeComponent();
		}
	}
}
