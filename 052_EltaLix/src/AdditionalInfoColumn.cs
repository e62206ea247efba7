/*
 * One extra report column: a title, its cell values (the list starts empty), an optional total,
 * and a flag for percentage values.
 */
using System.Collections.Generic;

namespace EltaLix
{
    public class AdditionalInfoColumn
    {
        public string Title { get; set; }
        public List<double> ColumnCellValues { get; set; }
        public double? Total { get; set; }

        public bool IsPercentValue { get; set; }

        public AdditionalInfoColumn(string title)
        {
            Title = title;
            ColumnCellValues = new List<double>();
        }
    }
}
