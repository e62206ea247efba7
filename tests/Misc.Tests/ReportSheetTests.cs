using System.Xml.Linq;
using EltaLix;
using ReportService.Interfaces;
using Xunit;

namespace Misc.Tests
{
    /// <summary>
    /// The SpreadsheetML helpers of the media-plan report (052): rows and cells as the report
    /// writes them, found again by their positions.
    /// </summary>
    public class ReportSheetTests
    {
        [Fact]
        public void CellsWrittenIntoRowsAreFoundByTheirSheetPositions()
        {
            XNamespace ns = "urn:schemas-microsoft-com:office:spreadsheet";
            var table = new XElement(ns + "Table");
            var workbook = new XElement(ns + "Workbook", new XElement(ns + "Worksheet", table));

            table.SetRow("МЕДИАПЛАН", 1, 1, "title");
            var row = new XElement(ns + "Row");
            table.Add(row);
            row.NextCell("Ролик 1", TypeFormat.None, 2, 0, "border");
            row.NextCell(30.5, TypeFormat.Number);
            row.NextCell(double.NaN, TypeFormat.Number);

            var title = workbook.FindCellByIndex(2, 2);
            Assert.Equal("МЕДИАПЛАН", title.Value);
            Assert.Equal("title", (string)title.Attribute(ns + "StyleID"));
            // The first cell spans three columns, so the number is in the fourth.
            var number = workbook.FindCellByIndex(3, 4).Element(ns + "Data");
            Assert.Equal("30.5", number.Value);
            Assert.Equal("Number", (string)number.Attribute(ns + "Type"));
            // A missing number is a blank String.
            var blank = workbook.FindCellByIndex(3, 5).Element(ns + "Data");
            Assert.Equal("", blank.Value);
            Assert.Equal("String", (string)blank.Attribute(ns + "Type"));
        }
    }
}
