using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// The live filter of a grid: the values chosen in its filter row, as the grid shows them,
    /// leave the rows that show those values.
    /// </summary>
    public class GridFilterTests
    {
        [Fact]
        public void ChosenFormattedNumberAndDateLeaveTheRowsShowingThem()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var table = new DataTable("Bills");
                table.Columns.Add("Client", typeof(string));
                table.Columns.Add("Amount", typeof(decimal));
                table.Columns.Add("Issued", typeof(DateTime));
                table.Rows.Add("Bakery", 1234.5m, new DateTime(2026, 12, 14, 10, 0, 0));
                table.Rows.Add("Garage", 1234.5m, new DateTime(2026, 12, 14, 16, 30, 0));
                table.Rows.Add("Florist", 1234.5m, new DateTime(2026, 12, 15, 9, 0, 0));
                table.Rows.Add("Butcher", 80m, new DateTime(2026, 12, 14, 11, 0, 0));
                using (var form = new Form())
                using (var grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false })
                {
                    form.Controls.Add(grid);
                    grid.DataSource = table;
                    form.Show();
                    Application.DoEvents();
                    // The filter row keeps the grid's own columns and selects by column header,
                    // which sortable columns don't allow.
                    grid.AutoGenerateColumns = false;
                    foreach (DataGridViewColumn column in grid.Columns)
                        column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    grid.Columns["Amount"].DefaultCellStyle.Format = "N2";
                    grid.Columns["Issued"].DefaultCellStyle.Format = "d";
                    var filter = new DataGridViewFilter { Grid = grid };

                    filter.NextMode();
                    Choose(grid, "Amount", "1.234,50");
                    Choose(grid, "Issued", "14.12.2026");
                    filter.NextMode();

                    Assert.Equal(DataGridViewFilter.Mode.Filtered, filter.FilterMode);
                    Assert.Equal(new[] { "Bakery", "Garage" }, table.DefaultView.Cast<DataRowView>().Select(r => (string)r["Client"]));
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        private static void Choose(DataGridView grid, string property, string shown)
        {
            var cell = (DataGridViewComboBoxCell)grid.Rows[0].Cells[grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == property).Index];
            Assert.Contains(shown, cell.Items.Cast<string>());
            cell.Value = shown;
        }
    }
}
