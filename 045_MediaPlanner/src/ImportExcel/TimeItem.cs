/*
 * One non-empty cell of the imported schedule grid. It holds the cell's column letters and row
 * number, the time read from its row, and the cell's raw text.
 */
using System;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace MediaPlanner.ImportExcel
{
    public class TimeItem
    {
        public string ColumnName { get; set; }
        public int RowIndex { get; set; }
        public TimeSpan TimeOfDay { get; }
        public string Identifiers { get; }

        public TimeItem(string column_name, int row_index, TimeSpan time, string identifiers)
        {
            ColumnName = column_name;
            RowIndex = row_index;
            TimeOfDay = time;
            Identifiers = identifiers;
        }
    }
}
