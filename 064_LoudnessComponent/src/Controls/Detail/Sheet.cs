/*
 * Shape of a worksheet for OpenXmlHelper: titles and rows sized at construction with null slots,
 * plus an optional header block.
 */
using System;

namespace LoudnessComponent.Controls.Detail
{
    public class Sheet
    {
        public String[] HeadersTitle { get; private set; }

        public Row[] RowsFields { get; private set; }

        public string[,] Headers { get; set; }

        public Sheet(int column_count, int row_count)
        {
            HeadersTitle = new string[column_count];
            RowsFields = new Row[row_count];
        }
    }
}
