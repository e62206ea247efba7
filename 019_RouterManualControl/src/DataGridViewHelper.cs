using System.Windows.Forms;

namespace RouterManualControl
{
    /// <summary>
    /// Row selection, scroll position and column layout of the part's grids.
    /// </summary>
    public class DataGridViewHelper
    {
        private DataGridViewHelper()
        {
        }

        /// <summary>
        /// Selects only this row; an index outside the grid is ignored.
        /// </summary>
        public static void SelectRow(DataGridView gridView, int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= gridView.Rows.Count)
                return;
            gridView.ClearSelection();
            gridView.Rows[rowIndex].Selected = true;
        }

        /// <summary>
        /// Index of the first selected row, or -1.
        /// </summary>
        public static int GetFirstSelectedItem(DataGridView gridView)
        {
            int index = -1;
            foreach (DataGridViewRow row in gridView.SelectedRows)
                index = index < 0 ? row.Index : System.Math.Min(index, row.Index);
            return index;
        }

        public static int GetFirstVisibleGridRow(DataGridView gridView)
        {
            return gridView.FirstDisplayedScrollingRowIndex;
        }

        public static void SetStartVisibleGridRow(DataGridView gridView, int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= gridView.Rows.Count)
                return;
            gridView.FirstDisplayedScrollingRowIndex = rowIndex;
        }

        /// <summary>
        /// Applies the saved width, position and visibility of each column (TableColumnSettings
        /// under the grid's name).
        /// </summary>
        public static void LoadSettings(LayoutSettingsManager layout, DataGridView gridView)
        {
            foreach (DataGridViewColumn column in gridView.Columns)
            {
                TableColumnSettings settings = layout.GetSettings(gridView.Name, column.Name) as TableColumnSettings;
                if (settings == null)
                    continue;
                if (settings.Width > 0)
                    column.Width = settings.Width;
                if (settings.Index >= 0 && settings.Index < gridView.Columns.Count)
                    column.DisplayIndex = settings.Index;
                column.Visible = settings.Visible;
            }
        }

        public static void SaveSettings(LayoutSettingsManager layout, DataGridView gridView)
        {
            foreach (DataGridViewColumn column in gridView.Columns)
                layout.AddSettings(gridView.Name, new TableColumnSettings(column.Name, column.Width, column.DisplayIndex, column.Visible));
        }
    }
}
