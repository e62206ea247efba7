using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Solrovan.ServicePlugins.NotifyMonitor.Controls
{
	/// <summary>
	/// The monitor's grid: a virtual DataGridView that reads its cells from NotifyMonitorBl's table
	/// (under the same lock the monitor takes on BL), colours rows that contain the red, green or
	/// blue search text, and lets the user add and remove value columns.
	/// </summary>
	internal class LogGrid : UserControl
	{
		public DataGridView MainGrid { get; private set; }
		private readonly CheckBox AutoScrollCb = new CheckBox();
		private NotifyMonitorBl BL;
		private string RedSearch, GreenSearch, BlueSearch;

		/// <summary>
		/// Raised after the value columns were changed through BL.
		/// </summary>
		public event EventHandler ColumnsChanged;

		public bool LogAutoScroll { get { return AutoScrollCb.Checked; } }

		public LogGrid()
		{
			// Sized before the anchored controls are added, so their anchors keep these margins.
			Size = new Size(387, 318);
			MainGrid = new DataGridView
			{
				Name = "MainGrid",
				VirtualMode = true,
				ReadOnly = true,
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				RowHeadersVisible = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect,
				Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
				Location = new Point(0, 0),
				Size = new Size(387, 295),
			};
			MainGrid.CellValueNeeded += MainGrid_CellValueNeeded;
			MainGrid.RowPrePaint += MainGrid_RowPrePaint;

			var menu = new ContextMenuStrip();
			menu.Items.Add("Add value column...", null, (s, e) => AddValueColumn());
			menu.Items.Add("Remove value column", null, (s, e) => RemoveValueColumn());
			MainGrid.ContextMenuStrip = menu;

			AutoScrollCb.Text = "Auto scroll";
			AutoScrollCb.Checked = true;
			AutoScrollCb.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			AutoScrollCb.Location = new Point(0, 297);
			AutoScrollCb.Size = new Size(120, 20);

			Controls.Add(MainGrid);
			Controls.Add(AutoScrollCb);
		}

		public void SetBL(NotifyMonitorBl bl)
		{
			BL = bl;
		}

		/// <summary>
		/// One grid column per table column, the Id column hidden.
		/// </summary>
		public void SetColumns()
		{
			MainGrid.RowCount = 0;
			MainGrid.Columns.Clear();
			foreach (DataColumn col in BL.MainTable.Columns)
			{
				var index = MainGrid.Columns.Add(col.ColumnName, col.ColumnName);
				MainGrid.Columns[index].Visible = col.ColumnName != "Id";
				MainGrid.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
			}
		}

		public void SetDgvColors(string red, string green, string blue)
		{
			RedSearch = red;
			GreenSearch = green;
			BlueSearch = blue;
			MainGrid.Invalidate();
		}

		public void BeginEdit()
		{
			MainGrid.SuspendLayout();
		}

		public void EndEdit()
		{
			MainGrid.ResumeLayout();
		}

		/// <summary>
		/// Drops every captured notification.
		/// </summary>
		public new void Clear()
		{
			lock (BL)
			{
				BL.Clear();
				MainGrid.RowCount = 0;
			}
		}

		public void SelectLastRow()
		{
			if (MainGrid.RowCount > 0)
				MainGrid.FirstDisplayedScrollingRowIndex = MainGrid.RowCount - 1;
		}

		private void MainGrid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			lock (BL)
			{
				if (e.RowIndex < BL.MainTable.Rows.Count && e.ColumnIndex < BL.MainTable.Columns.Count)
					e.Value = BL.MainTable.Rows[e.RowIndex][e.ColumnIndex];
			}
		}

		private void MainGrid_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
		{
			string text;
			lock (BL)
			{
				if (e.RowIndex >= BL.MainTable.Rows.Count)
					return;
				text = string.Join("\t", BL.MainTable.Rows[e.RowIndex].ItemArray.Select(x => x.ToString()));
			}
			var color = SystemColors.Window;
			if (!string.IsNullOrEmpty(RedSearch) && text.Contains(RedSearch))
				color = Color.FromArgb(255, 192, 192);
			else if (!string.IsNullOrEmpty(GreenSearch) && text.Contains(GreenSearch))
				color = Color.FromArgb(192, 255, 192);
			else if (!string.IsNullOrEmpty(BlueSearch) && text.Contains(BlueSearch))
				color = Color.FromArgb(192, 192, 255);
			MainGrid.Rows[e.RowIndex].DefaultCellStyle.BackColor = color;
		}

		private void AddValueColumn()
		{
			using (var form = new Form { Text = "Value column", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(300, 95), StartPosition = FormStartPosition.CenterParent })
			{
				var name = new TextBox { Location = new Point(80, 10), Size = new Size(210, 20) };
				var path = new TextBox { Location = new Point(80, 36), Size = new Size(210, 20) };
				var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(134, 64) };
				var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(215, 64) };
				form.Controls.AddRange(new Control[] { new Label { Text = "Name", Location = new Point(8, 13) }, name, new Label { Text = "Value path", Location = new Point(8, 39) }, path, ok, cancel });
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				if (form.ShowDialog(this) != DialogResult.OK || string.IsNullOrEmpty(name.Text)
					|| NotifyMonitorBl.DefaultColumns().Contains(name.Text) || BL.ValueColumns.Exists(x => x.Name == name.Text))
					return;
				BL.ValueColumns.Add(new ValueColumnSettings { Name = name.Text, ValuePath = path.Text });
			}
			ChangeColumns();
		}

		private void RemoveValueColumn()
		{
			var cell = MainGrid.CurrentCell;
			if (cell == null)
				return;
			var name = MainGrid.Columns[cell.ColumnIndex].Name;
			if (BL.ValueColumns.RemoveAll(x => x.Name == name) > 0)
				ChangeColumns();
		}

		private void ChangeColumns()
		{
			lock (BL)
			{
				BL.RefreshValueColumns();
				SetColumns();
				MainGrid.RowCount = BL.MainTable.Rows.Count;
			}
			ColumnsChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
