using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using MediaPlanner.ImportExcel;
using Xunit;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// The spot schedule import (its button stays disabled without the Excel import licence, which
    /// the host never grants): ImportExcelHelper reads the days across, the air times down and
    /// the spot codes inside, from the start cell of the settings.
    /// </summary>
    public class ExcelImportTests
    {
        [Fact]
        public void TheHelperReadsTheSpotsOfEachDayInAirTimeOrder()
        {
            Assert.False(MediaPlannerPluginLicenseChecker.HasImportExcelLicense);
            var file = Path.Combine(Path.GetTempPath(), "w17t-schedule-" + Guid.NewGuid() + ".xlsx");
            try
            {
                // From B2: the days 30, 31 and 1 across, the air times down, a spot code a cell;
                // cells right of the last day are not read.
                Write(file, "Schedule",
                    new[] { "A1", "Title" }, new[] { "B2", "Time" }, new[] { "C2", "30" }, new[] { "D2", "31" }, new[] { "E2", "1" },
                    new[] { "B3", "18:30" }, new[] { "D3", "A" }, new[] { "E3", "B, C" },
                    new[] { "B4", "07:15" }, new[] { "D4", "B" }, new[] { "F4", "X" },
                    new[] { "B5", "09:00" }, new[] { "E5", "A" });

                Assert.Equal(new[] { "Schedule" }, ImportExcelHelper.GetSheetNamesList(file));
                var days = ImportExcelHelper.GetSortedSpotsList(file, "B2", new DateTime(2026, 12, 30), "Schedule");

                Assert.Equal(new[] { new DateTime(2026, 12, 31), new DateTime(2027, 1, 1) }, days.Select(x => x.Date));
                Assert.Equal(new[] { "07:15 B D4", "18:30 A D3" }, days[0].TimeItems.Select(Text));
                Assert.Equal(new[] { "09:00 A E5", "18:30 B, C E3" }, days[1].TimeItems.Select(Text));

                // A header that is not the next day stops the import at that cell.
                Write(file, "Schedule", new[] { "B1", "5" }, new[] { "C1", "7" }, new[] { "A2", "10:00" }, new[] { "B2", "A" });
                var error = Assert.Throws<ImportExcelException>(() => ImportExcelHelper.GetSortedSpotsList(file, null, new DateTime(2026, 12, 5)));
                Assert.Contains("C1", error.Message);
            }
            finally
            {
                File.Delete(file);
            }
        }

        private static string Text(TimeItem item)
        {
            return $"{item.TimeOfDay:hh\\:mm} {item.Identifiers} {item.ColumnName}{item.RowIndex}";
        }

        /// <summary>
        /// A workbook with one sheet, the cells given row by row: numbers as numbers, the other
        /// values as shared strings, as Excel writes them.
        /// </summary>
        private static void Write(string file, string sheetName, params string[][] cells)
        {
            using (var document = SpreadsheetDocument.Create(file, SpreadsheetDocumentType.Workbook))
            {
                var workbook = document.AddWorkbookPart();
                workbook.Workbook = new Workbook();
                var strings = workbook.AddNewPart<SharedStringTablePart>();
                strings.SharedStringTable = new SharedStringTable();
                var worksheet = workbook.AddNewPart<WorksheetPart>();
                var data = new SheetData();
                foreach (var row in cells.GroupBy(c => uint.Parse(new string(c[0].Where(char.IsDigit).ToArray()))))
                {
                    data.Append(new Row(row.Select(c => int.TryParse(c[1], out _)
                        ? new Cell { CellReference = c[0], CellValue = new CellValue(c[1]) }
                        : new Cell { CellReference = c[0], DataType = CellValues.SharedString, CellValue = new CellValue(Shared(strings, c[1])) })) { RowIndex = row.Key });
                }
                worksheet.Worksheet = new Worksheet(data);
                workbook.Workbook.AppendChild(new Sheets(new Sheet { Id = workbook.GetIdOfPart(worksheet), SheetId = 1, Name = sheetName }));
            }
        }

        private static string Shared(SharedStringTablePart strings, string text)
        {
            strings.SharedStringTable.AppendChild(new SharedStringItem(new Text(text)));
            return (strings.SharedStringTable.Count() - 1).ToString();
        }
    }
}
