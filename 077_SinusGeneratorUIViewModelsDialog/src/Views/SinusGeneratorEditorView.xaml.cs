namespace SinusGenerator.UI.Views
{
	using WpfUtils.Windows.BaseViews;

	public partial class SinusGeneratorEditorView : BaseView
	{
		public SinusGeneratorEditorView() : base(null)
		{
			InitializeComponent();
		}
	}
}
