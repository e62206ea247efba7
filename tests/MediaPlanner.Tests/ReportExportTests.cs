using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Host;
using MediaPlanner.Excel;
using MediaPlanner.Forms;
using MediaPlanner.Reports;
using storm.controls;
using Xunit;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// A grid exported to Excel, as the contractors' grid is: the visible columns' headers and
    /// the visible rows' shown values, in a sheet named after the report, in the report catalog.
    /// </summary>
    public class ReportExportTests
    {
        [Fact]
        public void AGridIsExportedToAnXlsxWithItsVisibleColumnsAndRows()
        {
            var catalog = Path.Combine(Path.GetTempPath(), "w17t-reports-" + Guid.NewGuid());
            Directory.CreateDirectory(catalog);
            // The component logs through the host's facades, as it does when the host loads it.
            using (new PluginHost())
            {
                var component = new BaseMediaPlannerComponent(false)
                {
                    Settings = new MediaPlannerComponentSettings { ReportCatalog = catalog, AutoOpenReport = false }
                };
                try
                {
                    using (var grid = new DataGridViewEx())
                    using (var form = new Form())
                    {
                        form.Controls.Add(grid);
                        grid.Columns.Add("name", "Contractor");
                        grid.Columns.Add("id", "Id");
                        grid.Columns.Add("balance", "Balance");
                        grid.Columns["id"].Visible = false;
                        grid.Columns["balance"].DefaultCellStyle.Format = "N2";
                        grid.Rows.Add("Bakery", 1, 1500.5m);
                        grid.Rows.Add("Hidden", 2, 0m);
                        grid.Rows.Add("Garage", 3, -20m);
                        grid.Rows[1].Visible = false;
                        grid.AllowUserToAddRows = false;

                        ReportHelper.ExportXlsxDataGridView(new ReportSettings
                        {
                            Component = component,
                            ReportName = "Contractors",
                            ReportParams = new CovenanteeGridReport("Contractors")
                        }, grid);
                    }

                    var file = Path.Combine(catalog, "Contractors.xlsx");
                    using (var document = SpreadsheetDocument.Open(file, false))
                    {
                        var workbook = document.WorkbookPart;
                        Assert.Equal("Contractors", workbook.Workbook.Sheets.Elements<Sheet>().Single().Name.Value);
                        var strings = workbook.GetPartsOfType<SharedStringTablePart>().Single();
                        // The column widths come before the sheet's data, as the schema orders them.
                        Assert.IsType<Columns>(workbook.WorksheetParts.Single().Worksheet.FirstChild);
                        var rows = workbook.WorksheetParts.Single().Worksheet.Descendants<Row>()
                            .Select(r => r.Elements<Cell>().Select(c => strings.GetInnerText(c)).ToArray()).ToArray();
                        var n2 = 1500.5m.ToString("N2");
                        Assert.Equal(new[] { new[] { "Contractor", "Balance" }, new[] { "Bakery", n2 }, new[] { "Garage", (-20m).ToString("N2") } }, rows);
                    }
                }
                finally
                {
                    Directory.Delete(catalog, true);
                }
            }
        }
    }
}
