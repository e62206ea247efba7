/*
 * Reads a schedule grid from an .xlsx sheet with the Open XML SDK. The grid is anchored at a start
 * cell: cells to its right in the same row hold day-of-month numbers for consecutive days from a
 * given date, cells below it hold times of day, and every other non-empty cell becomes a
 * `TimeItem` for its column's date and its row's time. `Read` walks rows and cells once, building
 * column-to-date and row-to-time maps as it goes, and `SortedList` turns the result into
 * `DayItem`s ordered by date and then by time. `GetSheetNamesList` lists sheet names so a caller
 * can pick one to pass in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using MediaPlanner.Excel;
using MediaPlanner.ObjectModel;
using JetBrains.Annotations;
using MediaPlanner.Properties;
using Cell = DocumentFormat.OpenXml.Spreadsheet.Cell;
using Row = DocumentFormat.OpenXml.Spreadsheet.Row;
using Sheet = DocumentFormat.OpenXml.Spreadsheet.Sheet;
using Workbook = DocumentFormat.OpenXml.Spreadsheet.Workbook;

namespace MediaPlanner.ImportExcel
{
    /// <summary>
    /// Groups one date from the header row with the items read beneath that date's column.
    /// </summary>
    public class DayItem
    {
        public DateTime Date { get; set; }

        public List<TimeItem> TimeItems { get; set; }

        public DayItem(DateTime date, List<TimeItem> time_items)
        {
            Date = date;
            TimeItems = time_items;
        }
    }

    public static class ImportExcelHelper
    {
        public const string DEFAULT_START_CELL_ADDRESS = "A1";
        private const string COLUMN_NUMBER_PATTERN = @"[A-Za-z]+";
        private const string ROW_INDEX_PATTERN = @"\d+";
        public const string COLUMN_ROW_PATTERN = @"[A-Za-z]+\d+";
        public static readonly char[] Separator = { ' ', '.', ',' };

        /// <summary>
        /// Opens the file read-only. Returns null instead of a list when the workbook part,
        /// workbook or sheets element is absent.
        /// </summary>
        public static List<string> GetSheetNamesList([NotNull] string filename)
        {
            using (var document = SpreadsheetDocument.Open(filename, false))
            {
                return document.WorkbookPart?.Workbook?.Sheets?.Elements<Sheet>()
                     .Select(x => x.Name?.Value)
                     .ToList();
            }
        }

        public static List<DayItem> GetSortedSpotsList([NotNull] string filename, [CanBeNull] string address, DateTime start_date, string sheet_name = null)
        {
            // A blank or null address falls back to A1, so the grid then starts in the sheet's
            // top-left corner.
            if (string.IsNullOrWhiteSpace(address))
            {
                address = DEFAULT_START_CELL_ADDRESS;
            }
            using (var document = SpreadsheetDocument.Open(filename, false))
            {
                // May be null when the workbook has no shared string part; it is passed on to
                // `ExcelHelper.GetInnerText` as it is.
                var string_table = document.WorkbookPart?.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();
                // Without a sheet name the first worksheet part is used; otherwise the sheet is
                // looked up by name.
                var worksheet = string.IsNullOrEmpty(sheet_name) ? document.WorkbookPart?.WorksheetParts.FirstOrDefault()?.Worksheet :
                    ExcelHelper.GetWorkSheet(document.WorkbookPart, sheet_name);
                var sheet_data = worksheet?.Elements<SheetData>().FirstOrDefault();
                if (sheet_data == null)
                {
                    throw new ImportExcelException("Sheet data not found.");
                }

                var result = Read(address, start_date, string_table, sheet_data);

                return result.SortedList();
            }
        }

        /// <summary>
        /// Single pass over the rows: the header row fills `cell_columns`, the start column of each
        /// later row fills `cell_rows`, and other cells use both maps. A row or cell without its
        /// index or reference makes the import throw.
        /// </summary>
        private static Dictionary<DateTime, List<TimeItem>> Read(string address, DateTime start_date,
            SharedStringTablePart string_table, OpenXmlElement sheet_data)
        {
            var result = new Dictionary<DateTime, List<TimeItem>>();
            var row_index = GetRowIndex(address);
            var column_name = GetColumnName(address);
            var cell_columns = new Dictionary<string, DateTime>();
            var cell_rows = new Dictionary<uint, TimeSpan>();
            // Begins one day early because each header cell advances the date before it is
            // checked, so the first header cell gets `start_date`.
            var date = start_date.AddDays(-1);
            foreach (var row in sheet_data.Elements<Row>())
            {
                if (row.RowIndex == null)
                {
                    throw new ImportExcelException($"RowIndex of row: '{row}' not found.");
                }
                var r = row.RowIndex.Value;
                if (r < row_index)
                {
                    continue;
                }
                foreach (var cell in row.Elements<Cell>())
                {
                    var cell_reference = cell.CellReference?.Value;
                    if (string.IsNullOrEmpty(cell_reference))
                    {
                        throw new ImportExcelException($"CellReference of cell: '{cell}' not found.");
                    }
                    var cell_column_name = GetColumnName(cell_reference);
                    // Cells left of the start column are ignored in every row.
                    if (CompareColumn(cell_column_name, column_name) < 0)
                    {
                        continue;
                    }
                    if (r == row_index)
                    {
                        if (CompareColumn(cell_column_name, column_name) == 0)
                        {
                            continue;
                        }
                        var inner_text = ExcelHelper.GetInnerText(string_table, cell);
                        if (string.IsNullOrEmpty(inner_text))
                        {
                            // The first empty header cell ends the header; later header cells in
                            // that row are not read.
                            break;
                        }
                        // The date advances once per header cell present, not per column letter.
                        // If `start_date` is the 30th of a 30-day month, the headers must read 30,
                        // 1, 2; a 31 after the 30 throws.
                        date = date.AddDays(1);
                        var day = date.Day;
                        if (int.TryParse(inner_text, out var d) && day == d)
                        {
                            cell_columns[cell_column_name] = date;
                        }
                        else
                        {
                            throw new ImportExcelException(string.Format(Resources.Str_DateErrorInCell, cell_reference, day, inner_text));
                        }
                    }
                    else if (CompareColumn(cell_column_name, column_name) == 0)
                    {
                        var inner_text = ExcelHelper.GetInnerText(string_table, cell);
                        if (string.IsNullOrEmpty(inner_text))
                        {
                            // An empty time cell ends the whole read, marking the bottom of the
                            // grid.
                            return result;
                        }
                        if (TimeSpan.TryParse(inner_text, out var t))
                        {
                            cell_rows[r] = t;
                        }
                        else
                        {
                            // A time that doesn't parse skips the rest of this row, since its row
                            // number never enters `cell_rows`.
                            break;
                        }
                    }
                    else
                    {
                        if (!cell_columns.TryGetValue(cell_column_name, out var c))
                        {
                            // A column without a header date lies past the header's end, so the
                            // rest of the row is skipped.
                            break;
                        }
                        if (!cell_rows.TryGetValue(r, out var time_span))
                        {
                            // Reached when the row's start-column cell was absent, which the code
                            // treats as the end of the grid.
                            return result;
                        }
                        var inner_text = ExcelHelper.GetInnerText(string_table, cell);
                        if (string.IsNullOrEmpty(inner_text))
                        {
                            continue;
                        }
                        if (!result.TryGetValue(c, out var list))
                        {
                            list = new List<TimeItem>();
                            result[c] = list;
                        }
                        // The row number is narrowed to int for `TimeItem`.
                        list.Add(new TimeItem(cell_column_name, (int)r, time_span, inner_text));
                    }
                }
            }
            return result;
        }

        private static List<DayItem> SortedList(this Dictionary<DateTime, List<TimeItem>> result)
        {
            // `OrderBy` is stable, so items with equal times keep the order they had in the sheet.
            return result.Select(x => new DayItem(x.Key, x.Value.OrderBy(y => y.TimeOfDay).ToList())).OrderBy(x => x.Date).ToList();
        }

        /// <summary>
        /// Takes the first run of digits: "B12" gives 12. An address with no digits makes
        /// `uint.Parse` throw.
        /// </summary>
        private static uint GetRowIndex(string address)
        {
            var regex = new Regex(ROW_INDEX_PATTERN);
            var match = regex.Match(address);
            return uint.Parse(match.Value);
        }

        /// <summary>
        /// Takes the first run of letters: "AB12" gives "AB"; with no letters it returns an empty
        /// string.
        /// </summary>
        private static string GetColumnName(string address)
        {
            var regex = new Regex(COLUMN_NUMBER_PATTERN);
            var match = regex.Match(address);
            return match.Value;
        }

        /// <summary>
        /// Orders column names as Excel does: a shorter name comes first, so "Z" sorts before "AA".
        /// Names of equal length compare case-insensitively, so "ab" equals "AB".
        /// </summary>
        private static int CompareColumn(string column1, string column2)
        {
            if (column1.Length > column2.Length)
            {
                return 1;
            }
            if (column1.Length < column2.Length)
            {
                return -1;
            }
            return string.Compare(column1, column2, StringComparison.OrdinalIgnoreCase);
        }
    }
}
