/*
 * Turns a list of report models into an Excel workbook, with one SpreadsheetML worksheet per
 * model. Each sheet holds a title block, a media list, a day-by-day placement grid, a totals
 * footer, a discount and VAT block and signature lines. Namespaces and the Styles element come
 * from an XML template in the template folder, and the SetRow and NextCell helpers append rows and
 * cells one after another. The finished XML is saved beside the target under a "_tmp" name; Excel
 * is then driven through COM interop to add a logo to every worksheet and save an Open XML
 * workbook at the requested path. Excel's process is found from its window handle so it can be
 * killed on failure or when the report is not to be shown.
 */
using Microsoft.Office.Interop.Excel;
using ReportService.Extentions;
using ReportService.Interfaces;
using ReportService.Managers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Linq;

namespace EltaLix
{
    /// <summary>
    /// Holds no state between calls, so each PrintReport call builds its workbook from scratch.
    /// </summary>
    class XDocumentBuilder : IReportBuilder
    {
        /// <summary>
        /// Maps a window handle to the id of the process that owns it; GetExcelProcess uses it with
        /// Excel's main window handle.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int GetWindowThreadProcessId(int hWnd, out int lpdwProcessId);

        /// <summary>
        /// Builds every worksheet in memory first and touches the file system and Excel only after
        /// all models are done, so a cancellation thrown inside the loops leaves no file behind.
        /// Every element of reportModels must be a ReportModel, because the foreach casts each one
        /// and throws InvalidCastException otherwise.
        /// </summary>
        public void PrintReport(List<IReportModel> reportModels, ReportBuilderSettings settings, CancellationToken token)
        {
            // Only the namespace URIs for the default, x, ss, o and html prefixes and the Styles
            // element are taken from the template; none of its worksheets are copied.
            var Template = XDocument.Load(Path.Combine(settings.TemplateFolder, "plan_spaike1.xml"));

            var defaultNamespace = Template.Root.GetDefaultNamespace();
            var xNamespace = Template.Root.GetNamespaceOfPrefix("x");
            var ssNamespace = Template.Root.GetNamespaceOfPrefix("ss");
            var officeNamespace = Template.Root.GetNamespaceOfPrefix("o");
            var htmlNamespace = Template.Root.GetNamespaceOfPrefix("html");

            var stylesDefinition = Template.Root.Element(ssNamespace + "Styles");

            // Called with the template root before any ExcelStyles style id is written into a cell
            // below.
            ExcelStyles.Fill(Template.Root);

            // The mso-application processing instruction marks the XML so that Excel opens it as a
            // spreadsheet.
            var resultDocument = new XDocument(new XDeclaration("1.0", "utf-8", ""),
                                        new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""));

            // Declaring the template's prefixes on the root lets children built with xNamespace or
            // ssNamespace serialize with those short prefixes instead of repeated namespace
            // declarations.
            var workbook = new XElement(defaultNamespace + "Workbook"
                                     , new XAttribute("xmlns", defaultNamespace)
                                     , new XAttribute(XNamespace.Xmlns + "x", xNamespace)
                                     , new XAttribute(XNamespace.Xmlns + "o", officeNamespace)
                                     , new XAttribute(XNamespace.Xmlns + "ss", ssNamespace)
                                     , new XAttribute(XNamespace.Xmlns + "html", htmlNamespace)
                                      );

            resultDocument.Add(workbook);

            // Constructing an XElement from another makes a deep copy, so the template tree is
            // left untouched and the style ids used below resolve against this copy.
            workbook.Add(new XElement(stylesDefinition));

            // 1-based sheet counter used only for the fallback name: a model without a Name
            // becomes "DOC1", "DOC2" and so on by position.
            int k = 0;

            foreach (ReportModel data in reportModels)
            {
                // Cancellation is checked once per model here and again for each media item and
                // each grid row, so long reports stop promptly.
                if (token.IsCancellationRequested)
                    throw new OperationCanceledException(token);

                k++;

                var sheet = new XElement(defaultNamespace + "Worksheet", new XAttribute(ssNamespace + "Name", data.Name ?? $"DOC{k}"));

                workbook.Add(sheet);

                var table = new XElement(defaultNamespace + "Table",
                                 new XAttribute(xNamespace + "FullColumns", 1),
                                 new XAttribute(xNamespace + "FullRows", 1),
                                 new XAttribute(ssNamespace + "DefaultColumnWidth", 21),
                                 new XAttribute(ssNamespace + "DefaultRowHeight", 14.25));
                sheet.Add(table);
                
                // WorksheetOptions is added after the Table so it follows it inside the Worksheet
                // element; DoNotDisplayGridlines hides the sheet grid.
                sheet.Add(new XElement(xNamespace + "WorksheetOptions",
                    new XElement(xNamespace + "DoNotDisplayGridlines"))
                    );

                table.SetRow($"МЕДИАПЛАН / ПРИЛОЖЕНИЕ - ПРОТОКОЛ СОГЛАСОВАНИЯ ДОГОВОРНЫХ ЦЕН К ДОГОВОРУ №{data.ContractNum} от {data.ContractDate:d}г.", 10, 1, ExcelStyles.Blue_text_lg);
                table.Add(new XElement(ssNamespace + "Row"));
                table.SetRow($"", 0, 1, ExcelStyles.Blue_text_lg);
                // The d format follows the current culture, as do the D format of the placement
                // period and the month names further down.
                table.SetRow($"{data.ContractDate:d}г.", 0, 1, ExcelStyles.Blue_text_lg);
                table.Add(new XElement(ssNamespace + "Row"));
                table.SetRow($"Рекламодатель: {data.CovenanteeName}", 0, 1, ExcelStyles.TextBold_lg);
                table.SetRow($"ТМ: {data.TM}", 0, 1, ExcelStyles.TextBold_lg);
                table.Add(new XElement(ssNamespace + "Row"));
                table.Add(new XElement(ssNamespace + "Row"));

                var headerRow = new XElement(ssNamespace + "Row");
                table.Add(headerRow);
                // Table rows start with an empty cell in column 1. NextCell's third argument is
                // passed like the ss:MergeAcross value built by hand for the first month cell
                // below, so a cell spans that many extra columns: Номер covers columns 2–4,
                // Название ролика 5–14, Хрон-ж 15–17, Позиция размещения 18–27 and Количество
                // выходов 28–35.
                headerRow.Add(new XElement(ssNamespace + "Cell"));
                headerRow.NextCell("Номер", TypeFormat.TypeString, 2, 2, ExcelStyles.TableHeader_Default);
                headerRow.NextCell("Название ролика", TypeFormat.TypeString, 9, 2, ExcelStyles.TableHeader_Default);
                headerRow.NextCell("Хрон-ж", TypeFormat.TypeString, 2, 2, ExcelStyles.TableHeader_Default);
                headerRow.NextCell("Позиция размещения", TypeFormat.TypeString, 9, 2, ExcelStyles.TableHeader_Default);
                headerRow.NextCell("Количество выходов", TypeFormat.TypeString, 7, 2, ExcelStyles.TableHeader_Default);
                table.Add(new XElement(ssNamespace + "Row"));
                table.Add(new XElement(ssNamespace + "Row"));

                foreach (var media in data.MediaList)
                {
                    if (token.IsCancellationRequested)
                        throw new OperationCanceledException(token);
                    var rowInfo = new XElement(ssNamespace + "Row");
                    table.Add(rowInfo);

                    rowInfo.Add(new XElement(ssNamespace + "Cell"));
                    // Media rows repeat the header spans of 2, 9, 2, 9 and 7, which keeps each
                    // value under its heading.
                    rowInfo.NextCell($"Ролик {media.LiveNumber}", TypeFormat.TypeString, 2, 0, ExcelStyles.BorderThin);
                    rowInfo.NextCell(media.Name, TypeFormat.TypeString, 9, 0, ExcelStyles.BorderThin_TextLeft);
                    rowInfo.NextCell(media.Duration, TypeFormat.TypeInteger, 2, 0, ExcelStyles.BorderThin);
                    rowInfo.NextCell(media.Position, TypeFormat.TypeString, 9, 0, ExcelStyles.BorderThin_TextLeft);
                    rowInfo.NextCell(media.Count, TypeFormat.TypeInteger, 7, 0, ExcelStyles.BorderThin);

                }

                // Placement period and coverage follow the media list; Regions are joined with a
                // comma and a space.
                table.SetRow($"Период размещения: {data.BeginDate:D} - {data.EndDate:D}", 1, 1, ExcelStyles.TextBold);
                table.SetRow($"Охват: {string.Join(", ", data.Regions)}", 0, 1, ExcelStyles.TextBold);

                table.Add(new XElement(ssNamespace + "Row"));
                table.Add(new XElement(ssNamespace + "Row"));

                // The grid header uses three rows: headerRow1 gets month names, headerRow2 the
                // Время and Позиция размещения headings, weekday labels and total and extra-column
                // headings, headerRow3 day numbers. They are inserted now and filled once the date
                // list exists.
                var headerRow1 = new XElement(ssNamespace + "Row");
                table.Add(headerRow1);

                var headerRow2 = new XElement(ssNamespace + "Row");
                table.Add(headerRow2);
                headerRow2.Add(new XElement(ssNamespace + "Cell"));

                // Время spans columns 2–4 and Позиция размещения columns 5–14, so the first date
                // column is 15, which is why the first month and first day cells below carry
                // ss:Index 15.
                headerRow2.NextCell("Время", TypeFormat.TypeString, 2, 2, ExcelStyles.TableHeader_Default);
                headerRow2.NextCell("Позиция размещения", TypeFormat.TypeString, 9, 2, ExcelStyles.TableHeader_Default);

                table.Add(new XElement(ssNamespace + "Row"));

                var headerRow3 = new XElement(ssNamespace + "Row");
                table.Add(headerRow3);

                // One entry per calendar day from BeginDate through EndDate inclusive;
                // TimeSpan.Days counts whole days and each entry keeps BeginDate's time of day.
                // EndDate must not precede BeginDate, or the list is empty and checkdates.First()
                // below throws.
                List<DateTime> dates = new List<DateTime>();
                for (double l = 0; l <= (data.EndDate - data.BeginDate).Days; ++l)
                    dates.Add(data.BeginDate.AddDays(l));

                // Groups the days by year and month in date order. Example: 30 Jan to 2 Feb gives
                // two groups of two days each.
                var checkdates = dates.GroupBy(d => new { d.Year, d.Month }).ToArray();

                // The first month cell is placed explicitly at column 15 because headerRow1 has no
                // cells before it; MergeAcross is the day count minus one, so a month with 31 days
                // in the range spans 31 columns.
                XElement cell = new XElement(ssNamespace + "Cell", new XAttribute(ssNamespace + "Index", 15),
                                        new XAttribute(ssNamespace + "MergeAcross", checkdates.First().Count() - 1),
                                        new XAttribute(ssNamespace + "StyleID", ExcelStyles.BorderThin_TextBold)
                                        );
                XElement data_cell = new XElement(ssNamespace + "Data", new XAttribute(ssNamespace + "Type", "String")) { Value = $"{ CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(checkdates.First().Key.Month)} {checkdates.First().Key.Year}г." };
                cell.Add(data_cell);
                headerRow1.Add(cell);

                // The remaining months follow one after another, each spanning its own number of
                // days.
                for (var count1 = 1; count1 < checkdates.Count(); count1++)
                {
                    headerRow1.NextCell($"{ CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(checkdates[count1].Key.Month)} {checkdates[count1].Key.Year}г.", TypeFormat.TypeString, checkdates[count1].Count() - 1, 0, ExcelStyles.BorderThin_TextBold);
                }

                // h only marks the first date: its day-number cell needs ss:Index 15 because
                // headerRow3 is still empty, while later days are appended after it.
                int h = 0;
                foreach (var date in dates)
                {
                    headerRow2.NextCell(date.ConvertDayOfWeek(), TypeFormat.TypeString, 0, 1, StyleManager.GetWeekdayStyleForHeaderTop(date));
                    if (h == 0)
                        headerRow3.Add(new XElement(ssNamespace + "Cell", new XAttribute(ssNamespace + "Index", 15), new XAttribute(ssNamespace + "StyleID", StyleManager.GetWeekdayStyleForHeaderBottom(date)),
                                            new XElement(ssNamespace + "Data", new XAttribute(ssNamespace + "Type", "Number"), $"{date.Day}")));
                    else
                        headerRow3.NextCell(date.Day, TypeFormat.TypeInteger, 0, 0, StyleManager.GetWeekdayStyleForHeaderBottom(date));

                    h++;
                }

                // Всего выходов spans two columns, matching the per-row total and the footer sum,
                // which also pass a span of 1.
                headerRow2.NextCell("Всего выходов", TypeFormat.TypeString, 1, 2, ExcelStyles.TableHeader_Font_8);

                // Each extra column spans 3 columns, the last one 4; the data rows and footer use
                // the same rule so values stay under their headings.
                for (int i = 0; i < data.AdditionalColumns.Count; i++)
                {
                    var column = data.AdditionalColumns[i];
                    headerRow2.NextCell(column.Title, TypeFormat.TypeString, i < data.AdditionalColumns.Count - 1 ? 2 : 3, 2, ExcelStyles.TableHeader_Font_8);
                }

                // Thin spacer row, 10 points high, between the grid header and the placement rows.
                table.Add(new XElement(ssNamespace + "Row", new XAttribute(ssNamespace + "Height", 10)));

                // rownum counts only rows that are written and indexes ColumnCellValues, so each
                // additional column needs one value per row with spots, in order; rows without
                // spots consume no entry.
                int rownum = 0;

                foreach (var row in data.Rows)
                {
                    if (token.IsCancellationRequested)
                        throw new OperationCanceledException(token);

                    if (row.SpotCellInfos.Any())
                    {
                        var rowInfo = new XElement(ssNamespace + "Row");

                        table.Add(rowInfo);

                        rowInfo.Add(new XElement(ssNamespace + "Cell"));
                        // Bonus rows get the yellow styles in their Время and Позиция размещения
                        // cells.
                        rowInfo.NextCell(row.Time, TypeFormat.TypeString, 2, 0, row.IsBonus ? ExcelStyles.YellowColumn : ExcelStyles.LeftColumn_Default);
                        rowInfo.NextCell(row.Position, TypeFormat.TypeString, 9, 0, row.IsBonus ? ExcelStyles.YellowColumn_TextLeft : ExcelStyles.LeftColumn_Text_Left);

                        foreach (var date in dates)
                        {
                            var check_date = date;
                            // Collects the LiveNumber of every spot whose block falls on this day,
                            // sorted ascending. Full DateTime values are compared, so a block date
                            // matches only if its time of day equals BeginDate's.
                            var currentDayCells = row.SpotCellInfos.Where(sc => sc.Block.Date == check_date).Select(sc => sc.LiveNumber).OrderBy(sc => sc).ToList();

                            // One spot writes its number as a numeric cell; several become text
                            // joined by ";", e.g. 2 and 5 give "2;5"; no spot writes an empty cell
                            // styled for the day with the bonus flag passed as false.
                            if (currentDayCells.Count == 1)
                            {
                                rowInfo.NextCell(currentDayCells.First(), TypeFormat.TypeInteger, 0, 0, StyleManager.GetWeekdayStyle(date, row.IsWeekend, row.IsBonus));
                            }
                             
                            else if (currentDayCells.Count > 1)
                            {
                                rowInfo.NextCell(string.Join(";", currentDayCells), TypeFormat.TypeString, 0, 0, StyleManager.GetWeekdayStyle(date, row.IsWeekend, row.IsBonus));
                            }
                                
                            else
                                rowInfo.Add(new XElement(ssNamespace + "Cell", new XAttribute(ssNamespace + "StyleID", StyleManager.GetWeekdayStyle(date, row.IsWeekend, false))));

                        }

                        // The row total is the number of spots in the row, so a day with two spots
                        // counts twice here.
                        rowInfo.NextCell(row.SpotCellInfos.Count(), TypeFormat.TypeInteger, 1, 0, ExcelStyles.RightColumn_Default);

                        for (int i = 0; i < data.AdditionalColumns.Count; i++)
                        {
                            var column = data.AdditionalColumns[i];
                            // Values are written as integers and styled as percentages or plain
                            // numbers by IsPercentValue.
                            rowInfo.NextCell(column.ColumnCellValues[rownum], TypeFormat.TypeInteger, i < data.AdditionalColumns.Count - 1 ? 2 : 3, 0, column.IsPercentValue ? ExcelStyles.PercentValue : ExcelStyles.NumberValue);
                        }
                        
                        rownum++;
                    }
                }

                table.Add(new XElement(ssNamespace + "Row", new XAttribute(ssNamespace + "Height", 10)));

                var footer = new XElement(ssNamespace + "Row", new XAttribute(ssNamespace + "Height", 25));
                table.Add(footer);
                footer.Add(new XElement(ssNamespace + "Cell"));
                // Итого spans 13 columns, columns 2–14, so the day totals start at column 15 under
                // the dates.
                footer.NextCell("Итого", TypeFormat.TypeString, 12, 0, ExcelStyles.TableHeader_Default);

                int sum = 0;
                foreach (var date in dates)
                {
                    // Each day total counts rows with at least one spot on that day, not spots: a
                    // row with two spots on one day adds one here but two to its row total. sum
                    // adds up these day counts.
                    var rs = data.Rows.Count(rc => rc.SpotCellInfos.Any(b => b.Block.Date == date));
                    footer.NextCell(rs, TypeFormat.TypeInteger, 0, 0, ExcelStyles.TableHeader_Default);

                    sum += rs;
                }
                footer.NextCell(sum, TypeFormat.TypeInteger, 1, 0, ExcelStyles.TableHeader_Default);

                for (int i = 0; i < data.AdditionalColumns.Count; i++)
                {
                    var column = data.AdditionalColumns[i];
                    // A negative Total writes an empty text cell with the header style instead of
                    // a number.
                    if (column.Total >= 0)
                        footer.NextCell(column.Total, TypeFormat.TypeInteger, i < data.AdditionalColumns.Count - 1 ? 2 : 3, 0, ExcelStyles.FooterSumm);
                    else
                        footer.NextCell("", TypeFormat.TypeString, i < data.AdditionalColumns.Count - 1 ? 2 : 3, 0, ExcelStyles.TableHeader_Default);
                }

                table.Add(new XElement(ssNamespace + "Row"));
                table.Add(new XElement(ssNamespace + "Row"));
                table.Add(new XElement(ssNamespace + "Row"));

                // Each line of the discount and VAT block has a label spanning discount_col
                // columns (merge 11) and a value spanning discount_span columns (merge 3), 16
                // columns in all.
                int discount_col = 12;
                int discount_span = 4;
                int discount_col_counter = 0;

                // Measures the footer in columns: one per cell plus its MergeAcross. Example: 30
                // dates and two additional columns give 1 + 13 + 30 + 2 + 3 + 4 = 53, so index is
                // 53 − 12 − 4 = 37 and the block covers columns 37–52.
                foreach (var tableHeaderCell in footer.Elements(ssNamespace + "Cell"))
                {
                    discount_col_counter += 1;

                    XAttribute attr = tableHeaderCell.Attribute(ssNamespace + "MergeAcross");

                    if (attr != null)
                    {
                        discount_col_counter += Convert.ToInt32(attr.Value);
                    }
                }

                int index = discount_col_counter - discount_col - discount_span;

                // Each discount gets its own row starting at that column; with no discounts
                // nothing is written here, but the final discount and cost rows below still
                // follow.
                foreach (var discount in data.BottomTableInfo.Discounts)
                {
                    var discountDetail = new XElement(ssNamespace + "Row", new XAttribute(ssNamespace + "Height", 25));
                    table.Add(discountDetail);
                    discountDetail.Add(new XElement(ssNamespace + "Cell", new XAttribute(ssNamespace + "Index", index))); 
                    discountDetail.NextCell(discount.Title, TypeFormat.TypeString, discount_col - 1, 0, ExcelStyles.BorderThin_TextLeft_Bold);
                    // Discounts, the VAT rate and amounts are written as integer cells; percentage
                    // lines use TotalPercentValue and money lines TotalNumberValue.
                    discountDetail.NextCell(discount.Value, TypeFormat.TypeInteger, discount_span - 1, 0, ExcelStyles.TotalPercentValue);
                }

                var next_finalDiscount = new XElement(ssNamespace + "Row", new XAttribute(ssNamespace + "Height", 25));
                table.Add(next_finalDiscount);
                next_finalDiscount.Add(new XElement(ssNamespace + "Cell", new XAttribute(ssNamespace + "Index", index)));
                next_finalDiscount.NextCell("Итоговая скидка", TypeFormat.TypeString, discount_col - 1, 0, ExcelStyles.BorderThin_TextLeft_Bold_Yellow);
                next_finalDiscount.NextCell(data.BottomTableInfo.FinalDiscount, TypeFormat.TypeInteger, discount_span - 1, 0, ExcelStyles.TotalPercentValue);

                table.Add(new XElement(ssNamespace + "Row"));

                var totalCostWOVat = new XElement(ssNamespace + "Row", new XAttribute(ssNamespace + "Height", 25));
                table.Add(totalCostWOVat);
                totalCostWOVat.Add(new XElement(ssNamespace + "Cell", new XAttribute(ssNamespace + "Index", index)));
                totalCostWOVat.NextCell("Стоимость без НДС, руб.", TypeFormat.TypeString, discount_col - 1, 0, ExcelStyles.BorderThin_TextLeft_Bold);
                totalCostWOVat.NextCell(data.BottomTableInfo.TotalCostWoVat, TypeFormat.TypeInteger, discount_span - 1, 0, ExcelStyles.TotalNumberValue);

                var vatrate = new XElement(ssNamespace + "Row", new XAttribute(ssNamespace + "Height", 25));
                table.Add(vatrate);
                vatrate.Add(new XElement(ssNamespace + "Cell", new XAttribute(ssNamespace + "Index", index)));
                vatrate.NextCell("Ставка НДС, %", TypeFormat.TypeString, discount_col - 1, 0, ExcelStyles.BorderThin_TextLeft_Bold);
                vatrate.NextCell(data.BottomTableInfo.VatRate, TypeFormat.TypeInteger, discount_span - 1, 0, ExcelStyles.TotalPercentValue);

                var vatPrice = new XElement(ssNamespace + "Row", new XAttribute(ssNamespace + "Height", 25));
                table.Add(vatPrice);
                vatPrice.Add(new XElement(ssNamespace + "Cell", new XAttribute(ssNamespace + "Index", index)));
                vatPrice.NextCell("Сумма НДС, руб.", TypeFormat.TypeString, discount_col - 1, 0, ExcelStyles.BorderThin_TextLeft_Bold);
                vatPrice.NextCell(data.BottomTableInfo.VatPrice, TypeFormat.TypeInteger, discount_span - 1, 0, ExcelStyles.TotalNumberValue);

                var totalCostWithVat = new XElement(ssNamespace + "Row", new XAttribute(ssNamespace + "Height", 25));
                table.Add(totalCostWithVat);
                totalCostWithVat.Add(new XElement(ssNamespace + "Cell", new XAttribute(ssNamespace + "Index", index)));
                totalCostWithVat.NextCell("Стоимость с НДС, руб.", TypeFormat.TypeString, discount_col - 1, 0, ExcelStyles.BorderThin_TextLeft_Bold_Yellow);
                totalCostWithVat.NextCell(data.BottomTableInfo.TotalCostWithVat, TypeFormat.TypeInteger, discount_span - 1, 0, ExcelStyles.TotalNumberValue);
                
                table.Add(new XElement(ssNamespace + "Row"));
                table.Add(new XElement(ssNamespace + "Row"));
                table.Add(new XElement(ssNamespace + "Row"));

                // Signature labels go to column 4 for Исполнитель and column 24 for Рекламодатель.
                var index_cell = 4;

                var labelexecutor = new XElement(ssNamespace + "Row");
                table.Add(labelexecutor);
                labelexecutor.Add(new XElement(ssNamespace + "Cell", new XAttribute(ssNamespace + "Index", index_cell)));
                labelexecutor.NextCell("Исполнитель:", TypeFormat.TypeString, 0, 0, ExcelStyles.TextBold);
                labelexecutor.Add(new XElement(ssNamespace + "Cell", new XAttribute(ssNamespace + "Index", index_cell + 20)));
                labelexecutor.NextCell("Рекламодатель:", TypeFormat.TypeString, 0, 0, ExcelStyles.TextBold);

                var director = new XElement(ssNamespace + "Row");
                table.Add(director);
                director.Add(new XElement(ssNamespace + "Cell", new XAttribute(ssNamespace + "Index", index_cell)));
                director.NextCell("Директор", TypeFormat.TypeString, 0, 0, ExcelStyles.TextBold);

                table.Add(new XElement(ssNamespace + "Row"));
                table.Add(new XElement(ssNamespace + "Row"));
                table.Add(new XElement(ssNamespace + "Row"));
                table.Add(new XElement(ssNamespace + "Row"));
                table.Add(new XElement(ssNamespace + "Row"));

                var promolines = new XElement(ssNamespace + "Row");
                table.Add(promolines);
                promolines.Add(new XElement(ssNamespace + "Cell", new XAttribute(ssNamespace + "Index", index_cell)));
                // Each underscore cell spans 10 columns and is followed by an empty cell.
                promolines.NextCell("_______________________________________________________", TypeFormat.TypeString, 9, 0);
                promolines.NextCell("");
                
                promolines.Add(new XElement(ssNamespace + "Cell", new XAttribute(ssNamespace + "Index", index_cell + 20)));
                promolines.NextCell("_______________________________________________________", TypeFormat.TypeString, 9, 0);
                promolines.NextCell("");

                table.Add(new XElement(ssNamespace + "Row"));
                table.Add(new XElement(ssNamespace + "Row"));
            }

            // Inserts "_tmp" just before the extension, e.g. "report.xlsx" becomes
            // "report_tmp.xlsx"; a path without an extension gets it at the end.
            var tempPath = settings.ReportSavePath.Insert(settings.ReportSavePath.Length - Path.GetExtension(settings.ReportSavePath).Length, "_tmp");

            // The temporary file holds SpreadsheetML XML whatever its extension; Excel reads it
            // from there.
            resultDocument.Save(tempPath);

            Microsoft.Office.Interop.Excel.Application excelApp = null;
            Process excelProcess = null;

            try
            {
                excelApp = new Microsoft.Office.Interop.Excel.Application();

                // The process is looked up right after Excel starts and before any workbook call
                // that could fail, so the catch block can kill it.
                excelProcess = GetExcelProcess(excelApp);
                var openedDocument = excelApp.Workbooks.Open(tempPath);

                // Worksheets can also contain chart sheets; the as-cast turns those into null and
                // the ?. skips them.
                foreach (var item in openedDocument.Worksheets)
                {
                    var sheetItem = item as Worksheet;
                    // The logo is embedded rather than linked (LinkToFile false, SaveWithDocument
                    // true) at left 20, top 0, sized 380 by 100 points.
                    sheetItem?.Shapes.AddPicture(Path.Combine(settings.TemplateFolder, "logo.bmp"), Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoCTrue, 20, 0, 380, 100);
                }

                // Saved as an Open XML workbook under the requested path, replacing an earlier
                // report there without a prompt.
                excelApp.DisplayAlerts = false;
                openedDocument.SaveAs(settings.ReportSavePath, XlFileFormat.xlOpenXMLWorkbook);

                // Reached only after a successful SaveAs; if an earlier step throws, the temporary
                // file stays on disk.
                File.Delete(tempPath);

                // Showing Excel leaves the saved workbook open for the user; otherwise the process
                // is killed in finally.
                excelApp.Visible = settings.OpenAfterGenerate;
            }
            catch (Exception)
            {
                // Kills the Excel instance on any failure so no hidden Excel stays running, then
                // rethrows the original exception.
                excelProcess?.Kill();
                throw;
            }
            finally
            {
                // Releases the COM reference to the Application object; workbook and worksheet
                // references are not released one by one.
                if (excelApp != null)
                    Marshal.ReleaseComObject(excelApp);

                // Passing true forces a garbage collection before returning, so leftover COM
                // wrappers can be cleaned up.
                GC.GetTotalMemory(true);

                // When the report is not shown, the Excel process found earlier is ended here;
                // when it is shown, Excel keeps running with the workbook open.
                if (!settings.OpenAfterGenerate)
                    excelProcess?.Kill();
            }
        }

        /// <summary>
        /// Asks Windows for the process owning Excel's main window, using excelApp.Hwnd, and
        /// returns it as a Process; Process.GetProcessById throws ArgumentException if no process
        /// has that id.
        /// </summary>
        private Process GetExcelProcess(Microsoft.Office.Interop.Excel.Application excelApp)
        {
            int id;
            GetWindowThreadProcessId(excelApp.Hwnd, out id);
            return Process.GetProcessById(id);
        }
    }

}
