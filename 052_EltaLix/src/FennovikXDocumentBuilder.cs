/*
 * Builds a multi-sheet workbook in SpreadsheetML XML, one sheet per report model, then opens it in
 * Excel to add a logo and save it in the requested file format. The template file supplies the
 * namespaces and the Styles block; every StyleID used below must exist in that block. Each sheet
 * is built top to bottom in a fixed order: heading, media list, a day-by-day grid, a footer with
 * totals, a discount and VAT block, and signature rows. The XML goes to a temporary file, and
 * Excel then rewrites it as the final workbook.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using ReportService.Extentions;
using ReportService.Interfaces;
using TypeFormat = ReportService.Interfaces.TypeFormat;

namespace EltaLix
{
	/// <summary>
	/// Report builder that turns FennovikReportModel instances into one workbook, with one
	/// worksheet per model.
	/// </summary>
	class FennovikXDocumentBuilder : IReportBuilder
	{
		/// <summary>
		/// Every model is expected to be a FennovikReportModel. The cancellation token is checked
		/// per sheet, per media row and per data row. Because nothing is written to disk until all
		/// sheets are built, a cancellation leaves no files behind.
		/// </summary>
		public void PrintReport(List<IReportModel> reportModels, string templateFolder, 
			string reportSavePath, CancellationToken token)
		{
			var globalTemplate = XDocument.Load(Path.Combine(templateFolder,
				"plan_spaike1.xml"));
			var defaultns = globalTemplate.Root.GetDefaultNamespace();
			var xNs = globalTemplate.Root.GetNamespaceOfPrefix("x");
			var ssNs = globalTemplate.Root.GetNamespaceOfPrefix("ss");
			var oNs = globalTemplate.Root.GetNamespaceOfPrefix("o");
			var htmlNs = globalTemplate.Root.GetNamespaceOfPrefix("html");
			var myStyles = globalTemplate.Root.Element(ssNs + "Styles");
			ExcelStyles.Fill(globalTemplate.Root);
			var myXDocument = new XDocument(
				new XDeclaration("1.0", "utf-8", ""),
				new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""));
			// The template's namespace URIs are declared again under their own prefixes. The
			// output then uses the same x, o, ss and html prefixes that Excel expects in this
			// format.
			var wbElem = new XElement(defaultns + "Workbook",
				new XAttribute("xmlns", defaultns),
				new XAttribute(XNamespace.Xmlns + "x", xNs),
				new XAttribute(XNamespace.Xmlns + "o", oNs),
				new XAttribute(XNamespace.Xmlns + "ss", ssNs),
				new XAttribute(XNamespace.Xmlns + "html", htmlNs));
			myXDocument.Add(wbElem);
			wbElem.Add(new XElement(myStyles));
			// One-based sheet counter. It is used only for the fallback name DOC1, DOC2 and so on
			// when a model has no Name.
			int numSheet = 0;
			foreach (IReportModel reportModel in reportModels)
			{
				if (token.IsCancellationRequested)
				{
					throw new OperationCanceledException(token);
				}
				numSheet++;
				var myReportModel = reportModel as FennovikReportModel;

				// A worksheet holds a Table followed by WorksheetOptions. Rows are appended to the
				// table in display order, so the order of the Add calls below is the order of the
				// rows.
				var newSheet = new XElement(defaultns + "Worksheet",
					new XAttribute(ssNs + "Name", myReportModel.Name ?? string.Format("DOC{0}", numSheet)));
				wbElem.Add(newSheet);
				var table = new XElement(defaultns + "Table",
					new XAttribute(xNs + "FullColumns", "1"),
					new XAttribute(xNs + "FullRows", "1"),
					new XAttribute(ssNs + "DefaultColumnWidth", "21"),
					new XAttribute(ssNs + "DefaultRowHeight", "14.25"));
				newSheet.Add(table);
				var options = new XElement(xNs + "WorksheetOptions",
					new XElement(xNs + "DoNotDisplayGridlines"));
				newSheet.Add(options);

				table.SetRow(
					string.Format("МЕДИАПЛАН / ПРИЛОЖЕНИЕ - ПРОТОКОЛ СОГЛАСОВАНИЯ ДОГОВОРНЫХ ЦЕН К ДОГОВОРУ №{0} от {1:d}г.", myReportModel.ContractNum, myReportModel.ContractDate),
					10, 1, ExcelStyles.Blue_text_lg);
				// Bare Row elements act as blank spacer lines between blocks.
				table.Add(new XElement(ssNs + "Row"));
				table.SetRow(
					"г.Минск", 0, 1, ExcelStyles.Blue_text_lg);
				table.SetRow(
					string.Format("{0:d}г.", myReportModel.ContractDate), 0, 1, ExcelStyles.Blue_text_lg);
				table.Add(new XElement(ssNs + "Row"));
				table.SetRow(
					string.Format("Рекламодатель: {0}", myReportModel.CovenanteeName), 0, 1, ExcelStyles.TextBold_lg);
				table.SetRow(
					string.Format("ТМ: {0}", myReportModel.TM), 0, 1, ExcelStyles.TextBold_lg);
				table.Add(new XElement(ssNs + "Row"));
				table.Add(new XElement(ssNs + "Row"));

				var row = new XElement(ssNs + "Row");
				table.Add(row);
				// Each table row starts with an empty cell, so column 1 stays free as a margin.
				row.Add(new XElement(ssNs + "Cell"));

				// The merge spans 2, 9, 2, 9 and 7 are reused by the media rows below, so their
				// cells line up under these headers.
				row.NextCell("Номер", TypeFormat.Text, 2, 2, ExcelStyles.TableHeader_Default);
				row.NextCell("Название ролика", TypeFormat.Text, 9, 2, ExcelStyles.TableHeader_Default);
				row.NextCell("Хрон-ж", TypeFormat.Text, 2, 2, ExcelStyles.TableHeader_Default);
				row.NextCell("Позиция размещения", TypeFormat.Text, 9, 2, ExcelStyles.TableHeader_Default);
				row.NextCell("Количество выходов", TypeFormat.Text, 7, 2, ExcelStyles.TableHeader_Default);

				table.Add(new XElement(ssNs + "Row"));

				table.Add(new XElement(ssNs + "Row"));

				foreach (var media in myReportModel.MediaList)
				{
					if (token.IsCancellationRequested)
					{
						throw new OperationCanceledException(token);
					}
					var mediaRow = new XElement(ssNs + "Row");
					table.Add(mediaRow);
					mediaRow.Add(new XElement(ssNs + "Cell"));
					// One row per media item, using the same column spans as the header row.
					// Duration and Count are written as numbers, and the other values as text.
					mediaRow.NextCell(string.Format("Ролик {0}", media.LiveNumber), TypeFormat.Text, 2, 0, ExcelStyles.BorderThin);
					mediaRow.NextCell(media.Name, TypeFormat.Text, 9, 0, ExcelStyles.BorderThin_TextLeft);
					mediaRow.NextCell(media.Duration, TypeFormat.Number, 2, 0, ExcelStyles.BorderThin);
					mediaRow.NextCell(media.Position, TypeFormat.Text, 9, 0, ExcelStyles.BorderThin_TextLeft);
					mediaRow.NextCell(media.Count, TypeFormat.Number, 7, 0, ExcelStyles.BorderThin);
				}

				// These lines use the long date format "D", while the contract date in the heading
				// uses the short format "d". Both follow the current culture.
				table.SetRow(string.Format("Период размещения: {0:D} - {1:D}", myReportModel.BeginDate, myReportModel.EndDate), 1, 1, ExcelStyles.TextBold);
				table.SetRow(string.Format("Охват: {0}", string.Join(", ", myReportModel.Regions)), 0, 1, ExcelStyles.TextBold);

				table.Add(new XElement(ssNs + "Row"));
				table.Add(new XElement(ssNs + "Row"));
				// headerRow1 holds month names, headerRow2 holds weekday labels plus the Time and
				// Position headers, and headerRow3 holds day numbers. Rows 1 and 2 are created
				// first and filled later, once the dates are known.
				var headerRow1 = new XElement(ssNs + "Row");
				table.Add(headerRow1);
				var headerRow2 = new XElement(ssNs + "Row");
				table.Add(headerRow2);
				headerRow2.Add(new XElement(ssNs + "Cell"));
				headerRow2.NextCell("Время", TypeFormat.Text, 2, 2, ExcelStyles.TableHeader_Default);
				headerRow2.NextCell("Позиция размещения", TypeFormat.Text, 9, 2, ExcelStyles.TableHeader_Default);

				table.Add(new XElement(ssNs + "Row"));
				var headerRow3 = new XElement(ssNs + "Row");
				table.Add(headerRow3);
				var headerDates = new List<DateTime>();
				// Builds an inclusive list of dates. For example, 30 Jan to 2 Feb gives 4 dates.
				// EndDate must not be before BeginDate; otherwise the list is empty and First()
				// below throws InvalidOperationException.
				for (int i = 0; i <= (myReportModel.EndDate - myReportModel.BeginDate).Days; i++)
				{
					headerDates.Add(myReportModel.BeginDate.AddDays(i));
				}
				// Groups the dates by year and month while keeping their order. The example range
				// gives two groups, January (2 days) and February (2 days).
				var headerDatesGrouped = headerDates.GroupBy(d => new
				{
					d.Year,
					d.Month
				}).ToArray();

				// The grid starts at column 15. Column 1 is the margin, and the spans 2 and 9 take
				// columns 2–4 and 5–14. The first month cell sets this index explicitly, and its
				// MergeAcross is its day count minus one; January in the example becomes 1,
				// spanning two day columns.
				var headerMonth = new XElement(ssNs + "Cell", new XAttribute(ssNs + "Index", "15"),
					new XAttribute(ssNs + "MergeAcross", headerDatesGrouped.First().Count() - 1) // -1 from formula
					, new XAttribute(ssNs + "StyleID", ExcelStyles.BorderThin_TextBold));
				var headerMonthData = new XElement(ssNs + "Data", new XAttribute(ssNs + "Type", "String"));
				headerMonthData.Value = string.Format("{0} {1}г.",
					CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(headerDatesGrouped.First().Key.Month),
					headerDatesGrouped.First().Key.Year);
				headerMonth.Add(headerMonthData);
				headerRow1.Add(headerMonth);

				// Later months follow right after the first one, each merging its own day count
				// minus one, so every month title sits above exactly its days.
				for (int monthNum = 1; monthNum < headerDatesGrouped.Count(); monthNum++)
				{
					headerRow1.NextCell(
						string.Format("{0} {1}г.", CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(headerDatesGrouped[monthNum].Key.Month),
						headerDatesGrouped[monthNum].Key.Year),
						TypeFormat.Text, headerDatesGrouped[monthNum].Count() - 1, 0, ExcelStyles.BorderThin_TextBold);

				}

				int numDate = 0;
				foreach (var headerDate in headerDates)
				{
					// Each date adds one weekday cell to headerRow2 and one day-number cell to
					// headerRow3. The styles come from the date, through StyleManager.
					headerRow2.NextCell(headerDate.ConvertDayOfWeek(), TypeFormat.Text, 0, 1,
						StyleManager.GetWeekdayStyleForHeaderTop(headerDate));
					// The first day number needs an explicit Index of 15. headerRow3 has no Time
					// or Position cells to push it into the grid column.
					if (numDate == 0)
					{
						headerRow3.Add(new XElement(ssNs + "Cell", new XAttribute(ssNs + "Index", "15"),
							new XAttribute(ssNs + "StyleID", StyleManager.GetWeekdayStyleForHeaderBottom(headerDate)),
							new XElement(ssNs + "Data", new XAttribute(ssNs + "Type", "Number"),
							string.Format("{0}", headerDate.Day))));
					}
					else
					{
						headerRow3.NextCell(headerDate.Day, TypeFormat.Number, 0, 0,
							StyleManager.GetWeekdayStyleForHeaderBottom(headerDate));
					}
					numDate++;
				}

				// The total column and the extra columns from the model follow the date columns.
				// Each extra column spans 3 columns, and the last one spans 4. The data and footer
				// rows repeat this same pattern.
				headerRow2.NextCell("Всего выходов", TypeFormat.Text, 1, 2, ExcelStyles.TableHeader_Font_8);
				for (int i = 0; i < myReportModel.AdditionalColumns.Count; i++)
				{
					var column = myReportModel.AdditionalColumns[i];
					//колонки из законченной рекламы
					headerRow2.NextCell(column.Title, TypeFormat.Text, i < myReportModel.AdditionalColumns.Count - 1 ? 2 : 3, 2,
						ExcelStyles.TableHeader_Font_8);
				}

				// A thin 10-point spacer row separates the header from the data rows.
				table.Add(new XElement(ssNs + "Row", new XAttribute(ssNs + "Height", 10)));

				// Counts only rows that have spots. It indexes each extra column's
				// ColumnCellValues, so those lists must hold one value per non-empty row, in row
				// order.
				int numRow = 0;
				foreach (var reportRow in myReportModel.Rows)
				{
					if (token.IsCancellationRequested)
					{
						throw new OperationCanceledException(token);
					}
					// Rows with no spots are skipped entirely. They produce no sheet row and do
					// not advance numRow.
					if (reportRow.SpotCellInfos.Any())
					{
						var dataRow = new XElement(ssNs + "Row");
						table.Add(dataRow);
						dataRow.Add(new XElement(ssNs + "Cell"));
						dataRow.NextCell(reportRow.Time, TypeFormat.Text, 2, 0,
							reportRow.IsBonus ? ExcelStyles.YellowColumn : ExcelStyles.LeftColumn_Default);
						dataRow.NextCell(reportRow.Position, TypeFormat.Text, 9, 0,
							reportRow.IsBonus ? ExcelStyles.YellowColumn_TextLeft : ExcelStyles.LeftColumn_Text_Left);
						foreach (var headerDate in headerDates)
						{
							var check_date = headerDate;
							// Collects this row's spot numbers for one day, sorted ascending.
							// check_date is a separate local copy of the date that the lambda
							// reads.
							var live_numbers = reportRow.SpotCellInfos.Where(x => x.Block.Date == check_date).Select(s => s.LiveNumber).OrderBy(s => s).ToList();
							// A single spot is written as a number. Several spots become text
							// joined by semicolons; for example, 3, 1 and 2 become "1;2;3". A day
							// with no spots gets an empty cell, styled as non-bonus even in bonus
							// rows.
							if (live_numbers.Count == 1)
							{
								dataRow.NextCell(live_numbers.First(), TypeFormat.Number, 0, 0,
									StyleManager.GetWeekdayStyle(headerDate, reportRow.IsWeekend, reportRow.IsBonus));
							}
							else if (live_numbers.Count > 1)
							{
								dataRow.NextCell(string.Join(";", live_numbers), TypeFormat.Text, 0, 0,
									StyleManager.GetWeekdayStyle(headerDate, reportRow.IsWeekend, reportRow.IsBonus));
							}
							else
							{
								dataRow.Add(new XElement(ssNs + "Cell", new XAttribute(ssNs + "StyleID",
									StyleManager.GetWeekdayStyle(headerDate, reportRow.IsWeekend, false))));
							}
						}

						// The row total counts spots, so two spots on one day count 2 here.
						dataRow.NextCell(reportRow.SpotCellInfos.Count(), TypeFormat.Number, 1, 0, ExcelStyles.RightColumn_Default);
						for (int i = 0; i < myReportModel.AdditionalColumns.Count; i++)
						{
							var column = myReportModel.AdditionalColumns[i];
							// The same cell and style pattern as the header. Percent columns use
							// the PercentValue style.
							dataRow.NextCell(column.ColumnCellValues[numRow], TypeFormat.Number,
								i < myReportModel.AdditionalColumns.Count - 1 ? 2 : 3, 0, column.IsPercentValue ? ExcelStyles.PercentValue : ExcelStyles.NumberValue);
						}

						numRow++;
					}
				}

				table.Add(new XElement(ssNs + "Row", new XAttribute(ssNs + "Height", 10)));
				// Footer row. "Итого" spans 13 columns, covering the margin width plus the Time
				// and Position columns, so the daily counts fall under the grid.
				var footer = new XElement(ssNs + "Row", new XAttribute(ssNs + "Height", 25));
				table.Add(footer);
				footer.Add(new XElement(ssNs + "Cell"));
				footer.NextCell("Итого", TypeFormat.Text, 12, 0, ExcelStyles.TableHeader_Default);
				int headerTotal = 0;
				foreach (var date in headerDates)
				{
					// The daily footer value counts the rows that have any spot on that date, not
					// the spots themselves. A row with two spots on one day adds 1 here but 2 to
					// its own row total.
					var headerDateCounter = myReportModel.Rows.Count(rc => rc.SpotCellInfos.Any(b => b.Block.Date == date));
					footer.NextCell(headerDateCounter, TypeFormat.Number, 0, 0, ExcelStyles.TableHeader_Default);
					headerTotal += headerDateCounter;
				}

				footer.NextCell(headerTotal, TypeFormat.Number, 1, 0, ExcelStyles.TableHeader_Default);
				for (int i = 0; i < myReportModel.AdditionalColumns.Count; i++)
				{
					var column = myReportModel.AdditionalColumns[i];
					// A negative Total means "no sum". It produces a blank text cell in the header
					// style instead of a number.
					if (column.Total >= 0)
					{
						footer.NextCell(column.Total, TypeFormat.Number, i < myReportModel.AdditionalColumns.Count - 1 ? 2 : 3, 0,
							ExcelStyles.FooterSumm);
					}
					else
					{
						footer.NextCell("", TypeFormat.Text, i < myReportModel.AdditionalColumns.Count - 1 ? 2 : 3, 0,
							ExcelStyles.TableHeader_Default);
					}
				}

				table.Add(new XElement(ssNs + "Row"));
				table.Add(new XElement(ssNs + "Row"));
				table.Add(new XElement(ssNs + "Row"));

				const int mergeLabels = 12; //between offset and 4 columns of sums
				const int mergeSums = 4; // 4 columns of sums
				var maxSize = 0;
				// Measures the footer's width in columns: 1 for each cell plus any MergeAcross
				// value. If the footer spans 53 columns, leftOffset is 53 − 12 − 4 = 37. The empty
				// cell then sits at column 37, the label covers 38–49 and the value covers 50–53.
				// This aligns the summary block's right edge with the end of the table.
				foreach (var child in footer.Elements(ssNs + "Cell"))
				{
					maxSize++;
					var mergeAttr = child.Attribute(ssNs + "MergeAcross");
					if (mergeAttr != null)
					{
						maxSize += Convert.ToInt32(mergeAttr.Value);
					}
				}

				var leftOffset = maxSize - mergeLabels - mergeSums;

				// Writes one summary row per discount, each in the same label-and-value layout as
				// the fixed rows below.
				foreach (var volumeDiscountInfo in myReportModel.BottomTableInfo.Discounts)
				{
					var withTakeRow = new XElement(ssNs + "Row", new XAttribute(ssNs + "Height", 25));
					table.Add(withTakeRow);
					withTakeRow.Add(new XElement(ssNs + "Cell", new XAttribute(ssNs + "Index", leftOffset)));
					withTakeRow.NextCell(volumeDiscountInfo.Title, TypeFormat.Text, mergeLabels - 1, 0, ExcelStyles.BorderThin_TextLeft_Bold);
					withTakeRow.NextCell(volumeDiscountInfo.Value, TypeFormat.Number, mergeSums - 1, 0, ExcelStyles.TotalPercentValue);
				}

				// The final discount, the cost without VAT, the VAT rate, the VAT amount and the
				// cost with VAT each follow the same pattern. An empty positioning cell at
				// leftOffset comes first, then a label merging 11 columns, then a value merging 3.
				var finalDiscountRow = new XElement(ssNs + "Row", new XAttribute(ssNs + "Height", 25));
				table.Add(finalDiscountRow);
				finalDiscountRow.Add(new XElement(ssNs + "Cell", new XAttribute(ssNs + "Index", leftOffset)));
				finalDiscountRow.NextCell("Итоговая скидка", TypeFormat.Text, mergeLabels - 1, 0,
					ExcelStyles.BorderThin_TextLeft_Bold_Yellow);
				finalDiscountRow.NextCell(myReportModel.BottomTableInfo.FinalDiscount, TypeFormat.Number, mergeSums - 1, 0,
					ExcelStyles.TotalPercentValue);

				table.Add(new XElement(ssNs + "Row"));

				var costWithoutVatRow = new XElement(ssNs + "Row", new XAttribute(ssNs + "Height", 25));
				table.Add(costWithoutVatRow);
				costWithoutVatRow.Add(new XElement(ssNs + "Cell", new XAttribute(ssNs + "Index", leftOffset)));
				costWithoutVatRow.NextCell("Стоимость без НДС, бел. руб.", TypeFormat.Text, mergeLabels - 1, 0, ExcelStyles.BorderThin_TextLeft_Bold);
				costWithoutVatRow.NextCell(myReportModel.BottomTableInfo.TotalCostWoVat, TypeFormat.Number, mergeSums - 1, 0, ExcelStyles.TotalNumberValue);

				var vatRow = new XElement(ssNs + "Row", new XAttribute(ssNs + "Height", 25));
				table.Add(vatRow);
				vatRow.Add(new XElement(ssNs + "Cell", new XAttribute(ssNs + "Index", leftOffset)));
				vatRow.NextCell("Ставка НДС, %", TypeFormat.Text, mergeLabels - 1, 0, ExcelStyles.BorderThin_TextLeft_Bold);
				vatRow.NextCell(myReportModel.BottomTableInfo.VatRate, TypeFormat.Number, mergeSums - 1, 0, ExcelStyles.TotalPercentValue);

				var vatPriceRow = new XElement(ssNs + "Row", new XAttribute(ssNs + "Height", 25));
				table.Add(vatPriceRow);
				vatPriceRow.Add(new XElement(ssNs + "Cell", new XAttribute(ssNs + "Index", leftOffset)));
				vatPriceRow.NextCell("Сумма НДС, бел. руб.", TypeFormat.Text, mergeLabels - 1, 0, ExcelStyles.BorderThin_TextLeft_Bold);
				vatPriceRow.NextCell(myReportModel.BottomTableInfo.VatPrice, TypeFormat.Number, mergeSums - 1, 0, ExcelStyles.TotalNumberValue);

				var totalCostWithVatRow = new XElement(ssNs + "Row", new XAttribute(ssNs + "Height", 25));
				table.Add(totalCostWithVatRow);
				totalCostWithVatRow.Add(new XElement(ssNs + "Cell", new XAttribute(ssNs + "Index", leftOffset)));
				totalCostWithVatRow.NextCell("Стоимость с НДС, бел. руб.", TypeFormat.Text, mergeLabels - 1, 0, ExcelStyles.BorderThin_TextLeft_Bold_Yellow);
				totalCostWithVatRow.NextCell(myReportModel.BottomTableInfo.TotalCostWithVat, TypeFormat.Number, mergeSums - 1, 0, ExcelStyles.TotalNumberValue);

				table.Add(new XElement(ssNs + "Row"));
				table.Add(new XElement(ssNs + "Row"));
				table.Add(new XElement(ssNs + "Row"));

				// The signature block is left-aligned at column 4 and does not depend on the table
				// width.
				var agreementLeftOffset = 4;

				var executorFirstRow = new XElement(ssNs + "Row");
				table.Add(executorFirstRow);
				executorFirstRow.Add(new XElement(ssNs + "Cell", new XAttribute(ssNs + "Index", agreementLeftOffset)));
				executorFirstRow.NextCell("Исполнитель:", TypeFormat.Text, 0, 0, ExcelStyles.TextBold);
				executorFirstRow.Add(new XElement(ssNs + "Cell", new XAttribute(ssNs + "Index", agreementLeftOffset + 20))); //20 columns after (for) executor
				executorFirstRow.NextCell("Рекламодатель:", TypeFormat.Text, 0, 0, ExcelStyles.TextBold);

				var executorSecondRow = new XElement(ssNs + "Row");
				table.Add(executorSecondRow);
				executorSecondRow.Add(new XElement(ssNs + "Cell", new XAttribute(ssNs + "Index", agreementLeftOffset)));
				executorSecondRow.NextCell("Директор ООО \"Северная Волна\"", TypeFormat.Text, 0, 0, ExcelStyles.TextBold);

				table.Add(new XElement(ssNs + "Row"));
				table.Add(new XElement(ssNs + "Row"));
				table.Add(new XElement(ssNs + "Row"));
				table.Add(new XElement(ssNs + "Row"));
				table.Add(new XElement(ssNs + "Row"));

				var agreementFourthRow = new XElement(ssNs + "Row");
				table.Add(agreementFourthRow);
				agreementFourthRow.Add(new XElement(ssNs + "Cell", new XAttribute(ssNs + "Index", agreementLeftOffset)));
				// Signature lines: a long underscore string merged over 10 columns, followed by an
				// empty text cell. Each side is repeated at column 24 for the second party.
				agreementFourthRow.NextCell("_______________________________________________________", TypeFormat.Text, 9, 0);
				agreementFourthRow.NextCell("" + "", TypeFormat.Text, 0, 0);
				agreementFourthRow.Add(new XElement(ssNs + "Cell", new XAttribute(ssNs + "Index", agreementLeftOffset + 20))); //20 columns after (for) executor
				agreementFourthRow.NextCell("_______________________________________________________", TypeFormat.Text, 9, 0);
				agreementFourthRow.NextCell("" + "", TypeFormat.Text, 0, 0);

				table.Add(new XElement(ssNs + "Row"));
				table.Add(new XElement(ssNs + "Row"));

				var agreementFifthRow = new XElement(ssNs + "Row");
				table.Add(agreementFifthRow);
				agreementFifthRow.Add(new XElement(ssNs + "Cell", new XAttribute(ssNs + "Index", agreementLeftOffset)));
				agreementFifthRow.NextCell("Согласовано:", TypeFormat.Text, 0, 0, ExcelStyles.TextItalic);

				var agreementSixthRow = new XElement(ssNs + "Row");
				table.Add(agreementSixthRow);
				agreementSixthRow.Add(new XElement(ssNs + "Cell", new XAttribute(ssNs + "Index", agreementLeftOffset)));
				agreementSixthRow.NextCell("Заместитель директора по финансам", TypeFormat.Text, 0, 0, ExcelStyles.TextItalic);

				var agreementSeventhRow = new XElement(ssNs + "Row");
				table.Add(agreementSeventhRow);
				agreementSeventhRow.Add(new XElement(ssNs + "Cell", new XAttribute(ssNs + "Index", agreementLeftOffset)));
				agreementSeventhRow.NextCell("Бухгалтер", TypeFormat.Text, 0, 0, ExcelStyles.TextItalic);



			}


			// Inserts "_tmp" before the extension. For example, "report.xlsx" becomes
			// "report_tmp.xlsx". The XML is saved under this name first, because only Excel can
			// produce the final format.
			var tmpPath = reportSavePath.Insert(reportSavePath.Length - Path.GetExtension(reportSavePath).Length, "_tmp");
			myXDocument.Save(tmpPath);
			Microsoft.Office.Interop.Excel.Application excel = null;
			System.Diagnostics.Process excelProc = null;
			try
			{
				// Creates the Excel application through COM from its class id. The process is
				// looked up right away, so it can still be killed if any later step fails.
				excel = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
				excelProc = GetExcelProcess(excel);

				var wb = excel.Workbooks.Open(tmpPath);
				// A logo is added to every worksheet at the same position and size: left 20, top
				// 0, width 380, height 100. The image is read from the template folder.
				foreach (var sheet in wb.Worksheets)
				{
					var sheetVariable = sheet as Worksheet;
					if (sheetVariable != null)
					{
						sheetVariable.Shapes.AddPicture(Path.Combine(templateFolder, "logo.bmp"), MsoTriState.msoFalse, MsoTriState.msoCTrue, 20, 0, 380, 100);
					}
				}

				// The workbook is saved as .xlsx under the requested path, replacing an earlier
				// report there without a prompt. The temporary XML file is removed only after this
				// save succeeds.
				excel.DisplayAlerts = false;
				wb.SaveAs(reportSavePath, XlFileFormat.xlOpenXMLWorkbook, Type.Missing, Type.Missing, false, false,
					XlSaveAsAccessMode.xlNoChange, XlSaveConflictResolution.xlUserResolution, true);
				File.Delete(tmpPath);
				// Excel is left running and visible with the saved workbook open. Only the COM
				// reference is released in the finally block.
				excel.Visible = true;
			}
			catch (Exception)
			{
				// On any failure the Excel process is killed, so no hidden instance is left
				// behind. The exception is then rethrown unchanged.
				if (excelProc != null)
				{
					excelProc.Kill();
				}
				throw;
			}
			finally
			{
				if (excel != null)
				{
					// Drops this code's reference to the COM object. GetTotalMemory(true) then
					// forces a garbage collection before returning; its result is ignored.
					Marshal.ReleaseComObject(excel);
				}
				GC.GetTotalMemory(true);
			}
		}

		/// <summary>
		/// Win32 call that returns the id of the process owning a window handle.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern int GetWindowThreadProcessId(int hWnd, out int lpdwProcessId);

		/// <summary>
		/// Gets the excel process.
		/// </summary>
		/// <param name="excelApp">The excel application.</param>
		/// <returns>Excel process</returns>
		private System.Diagnostics.Process GetExcelProcess(Microsoft.Office.Interop.Excel.Application excelApp)
		{
			int id;

			GetWindowThreadProcessId(excelApp.Hwnd, out id);

			return System.Diagnostics.Process.GetProcessById(id);
		}
	}
}
