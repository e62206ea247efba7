using System.Windows.Forms;
using Solrovan;

namespace Scheduler
{
	/// <summary>
	/// Editor of a schedule (PeriodicTimeSettings): its fields in a property grid.
	/// </summary>
	public class PeriodicTimeEditor : UserControl, ITunable
	{
		private readonly PropertyGrid _grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

		public PeriodicTimeEditor()
		{
			Controls.Add(_grid);
			Width = 420;
			Height = 460;
		}

		public object TunableSettings
		{
			get { return _grid.SelectedObject; }
			set { _grid.SelectedObject = value; }
		}
	}
}
