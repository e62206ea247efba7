/*
 * Writes a Sheet to an Excel file with ClosedXML: an optional header block, a bold title row, then
 * one row per data Row. The rows down to the titles are frozen, and all columns and rows are sized
 * to their contents.
 */
using System;
using ClosedXML.Excel;

namespace LoudnessComponent.Controls.Detail
{
    public static class OpenXmlHelper
    {
        /// <summary>
        /// Only DateTime and TimeSpan get their own cell types; every other field type is written
        /// as text.
        /// </summary>
        private static XLDataType GetXmlType(this Type field_type)
        {
            if (field_type == typeof (DateTime))
                return XLDataType.DateTime;

            if (field_type == typeof(TimeSpan))
                return XLDataType.TimeSpan;

            return XLDataType.Text;
        }

        public static void CreateWorkbook(String file_name, String worksheet_name, Sheet sheet)
        {
            using (var book = new XLWorkbook())
            {
                var sheet_add = book.Worksheets.Add(worksheet_name);

                int row_number = 1;

                if (sheet.Headers != null)
                {
                    // Headers is indexed [column, row]: each first index fills one column downward
                    // from row 1 with its first entry in bold, and a null entry ends that column.
                    for (int i = 0; i < sheet.Headers.GetLength(0); i++)
                    {
                        row_number = 1;

                        for (int j = 0; j < sheet.Headers.GetLength(1); j++)
                        {
                            var str = sheet.Headers[i, j];
                            if (str == null)
                                break;

                            var cell_add = sheet_add.Column(i + 1).Cell(row_number);
                            cell_add.Value = str;

                            if (j == 0)
                                cell_add.Style.Font.Bold = true;

                            row_number++;
                        }
                    }

                    // One blank row follows the header block: with a 2×3 Headers array the block
                    // uses rows 1–3, row 4 stays empty and the titles go in row 5; with no Headers
                    // the titles are in row 1.
                    row_number = sheet.Headers.GetLength(1) + 2;
                }

                for (var i = 0; i < sheet.HeadersTitle.Length; i++)
                {
                    var cell_add = sheet_add.Column(i + 1).Cell(row_number);
                    cell_add.Style.Font.Bold = true;
                    cell_add.Style.Font.FontSize += 2;
                    cell_add.DataType = XLDataType.Text;
                    cell_add.Value = sheet.HeadersTitle[i];
                }

                // Freezes every row down to and including the title row.
                sheet_add.SheetView.FreezeRows(row_number);
                row_number++;

                foreach (var row in sheet.RowsFields)
                {
                    for (var i = 0; i < row.Fields.Length; i++)
                    {
                        var field = row.Fields[i];

                        var cell_add = sheet_add.Column(i + 1).Cell(row_number);
                        cell_add.Value = field.Value;
                        cell_add.DataType = field.FieldType.GetXmlType();
                    }

                    row_number++;
                }

                sheet_add.Columns().AdjustToContents();
                sheet_add.Rows().AdjustToContents();

                book.SaveAs(file_name);
            }
        }
    }
}
