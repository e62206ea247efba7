/*
 * Writes one plan day onto an Excel worksheet as a timeline grid. The grid has two header rows
 * spanning 24 hours, each hour split into four 15-minute columns, then two rows for every line
 * that has any axis entries. ToSheet builds the header and freezes panes, then walks the lines. It
 * reports progress through the optional progress form and returns false when that form is
 * canceling. AddLineToReport frames a line's cells and draws its "input" entries from latest to
 * earliest, each merged from its start column up to just before the next later entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Solrovan.PlanGrid.RetranslationPlanGrid;



namespace Solrovan.PlanGrid.Excel
{
    class Export
    {
        /// <summary>
        /// Returns false when plan, sheet or the day name is null, or when canceled mid-way;
        /// returns true after every line is processed. The sheet is renamed to the day name.
        /// </summary>
        internal static bool ToSheet(
            PlanDayData plan,
            Workbook book,
            Worksheet sheet,
            frmToExcelProgress fToExcelProgress)
        {
            if (plan == null)
                return false;

            if (sheet == null)
                return false;

            // Row 1 stays empty; the header occupies rows 2 and 3.
            int currentOffsetRow = 2;
            string name = plan.GetPlanDayName();
            if (name == null)
                return false;

            // Control.Invoke runs the delegate on the form's UI thread and waits for it, so the
            // form is only touched from its own thread.
            if (fToExcelProgress != null)
                fToExcelProgress.Invoke(
                    (MethodInvoker)delegate()
                    {
                        fToExcelProgress.Info = name;
                    }
                );

            sheet.Name = name;
            sheet.Cells[currentOffsetRow, 1].EntireColumn.ColumnWidth = 15;
            // Column 1 of both header rows becomes one merged corner cell, crossed by a diagonal
            // line.
            Range mergedRange = sheet.Range[
                    sheet.Cells[currentOffsetRow, 1],
                    sheet.Cells[currentOffsetRow + 1, 1]
                ] as Range;

            mergedRange.Merge(Type.Missing);
            SetBorders(mergedRange, 3);

            mergedRange.Borders[XlBordersIndex.xlDiagonalDown].Weight = 1;

            // SplitRow evaluates to 3, so rows 1 to 3 and column 1 stay in view while scrolling.
            sheet.Application.ActiveWindow.SplitRow = currentOffsetRow - 1 + 2;
            sheet.Application.ActiveWindow.SplitColumn = 1;
            sheet.Application.ActiveWindow.FreezePanes = true;


            // Hour i occupies columns i*4+2 to i*4+5, so hour 0 is columns 2 to 5 and hour 23 is
            // columns 94 to 97; row 3 labels the quarters 0, 15, 30 and 45.
            int intervalsInHour = 4;
            for (int i = 0; i < 24; i++)
            {
                int col = i * intervalsInHour + 2;
                for (int j = 0; j < intervalsInHour; j++)
                {
                    Range cell = sheet.Cells[currentOffsetRow + 1, col + j] as Range;
                    cell.EntireColumn.ColumnWidth = 3.14;
                    cell.Font.Size = 7;
                    cell.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    cell.Borders.Weight = 1;
                    cell.Borders.LineStyle = Constants.xlBoth;
                    cell.Value2 = (j * 15).ToString();
                }

                // The top header row merges the hour's four columns and shows the hour number.
                Range mergedHourRange = sheet.Range
                    [
                        sheet.Cells[currentOffsetRow, col],
                        sheet.Cells[currentOffsetRow, col + intervalsInHour - 1]
                    ] as Range;

                mergedHourRange.Merge(Type.Missing);
                mergedHourRange.Font.Size = 7;
                mergedHourRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                mergedHourRange.Value2 = i.ToString();
                // The outline is drawn around both header rows of the hour block, not each row
                // separately.
                Range mergedHourHeaderRange = sheet.Range
                    [
                        sheet.Cells[currentOffsetRow, col],
                        sheet.Cells[currentOffsetRow + 1, col + intervalsInHour - 1]
                    ] as Range;
                SetBorders(mergedHourHeaderRange, 3);
            }


            if(fToExcelProgress != null)
                fToExcelProgress.Invoke(
                    (MethodInvoker)delegate()
                    {
                        fToExcelProgress.MaxProgress2 = plan.Lines.Count;
                    }
                );
            
            
            // Line rows start at row 4, and each drawn line consumes two rows.
            int begin_row = currentOffsetRow + 2;
            int progress = 0;
            foreach (string line_index in plan.Lines.Keys)
            {
                LineData line = plan.Lines[line_index];

                if (fToExcelProgress != null)
                {
                    fToExcelProgress.Invoke(
                        (MethodInvoker)delegate()
                        {
                            // Because Invoke is synchronous, the captured counter increments in
                            // order, and the first line shows 0.
                            fToExcelProgress.Progress2 = progress++;
                        }
                    );
                    // Cancellation is checked once per line, before it is written; rows already
                    // written stay on the sheet.
                    if (fToExcelProgress.IsCanceling)
                    {
                        return false;
                    }

                }
                // Entries are counted across all axis types, and lines with none take no rows.
                // Only the "input" axis is drawn later, so a line whose entries sit under other
                // keys gets an empty framed grid.
                int axisPassports = 0;
                foreach (string type_index in line.AxisData.Keys)
                {
                    SortedList<TimeSpan, IntervalData> axis = line.AxisData[type_index];
                    axisPassports += axis.Count;
                }
                if (axisPassports > 0)
                {
                    AddLineToReport(begin_row, null, sheet, line, plan.Duration);
                    begin_row += 2;
                }
            }

            (sheet.Cells[1, 1] as Range).Select();
            return true;
        }


        private static void AddLineToReport(
            int begin_row,
            object style,
            Worksheet sheet,
            LineData line,
            TimeSpan duration
        )
        {
            // The label cell (height 30) and the divider cell below it (height 10) in column 1
            // mirror the two-row layout of each line.
            Range mergedLineHeaderRange = sheet.Cells[begin_row, 1] as Range;
            Range mergedLineHeaderDivider = sheet.Cells[begin_row + 1, 1] as Range;
            mergedLineHeaderRange.EntireRow.RowHeight = 30;
            mergedLineHeaderRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            mergedLineHeaderRange.VerticalAlignment = XlVAlign.xlVAlignCenter;
            mergedLineHeaderRange.Value2 = line.UserName;
            mergedLineHeaderDivider.EntireRow.RowHeight = 10;
            SetBorders(mergedLineHeaderRange, 3);
            SetBorders(mergedLineHeaderDivider, 3);


            // Hour outlines use the same column layout as the header: hour j covers columns j*4+2
            // to j*4+5 in both rows.
            for (int j = 0; j < 24; j++)
            {
                Range mergedLineRange = sheet.Range
                      [
                          sheet.Cells[begin_row, j * 4 + 2],
                          sheet.Cells[begin_row, j * 4 + 1 + 4]
                      ] as Range;
                Range mergedLineDivider = sheet.Range
                      [
                          sheet.Cells[begin_row + 1, j * 4 + 2],
                          sheet.Cells[begin_row + 1, j * 4 + 1 + 4]
                      ] as Range;
                SetBorders(mergedLineRange, 3);
                SetBorders(mergedLineDivider, 3);
            }

            // Without an "input" axis, only the framed empty grid is left.
            if (!line.AxisData.ContainsKey("input"))
                return;
            SortedList<TimeSpan, IntervalData> passports = line.AxisData["input"];

            TimeSpan prev_time = TimeSpan.MinValue;
            int ofs = 0;
            // endOfs is the last quarter index the next entry may reach; it starts at 96, so the
            // latest entry runs to column 97.
            int endOfs = 24 * 4;
            int hofs = 0, nofs = 0;
            // Entries are walked from latest to earliest so that endOfs always points just before
            // the start of the next later entry.
            for (int i = passports.Count - 1; i >= 0; i--)
            {
                prev_time = passports.Keys[i];

                IntervalData passport = passports[prev_time];

                // Entries keyed by TimeSpan.MinValue are skipped without moving endOfs.
                if (prev_time == TimeSpan.MinValue)
                    continue;

                // For 06:30, TotalHours is 6.5, so hofs is 6, nofs is 2 and ofs is 27; the range
                // then starts at column 28, the third quarter of hour 6.
                hofs = (int)prev_time.TotalHours;
                nofs = (int)(4 * (prev_time.TotalHours - hofs));
                ofs = hofs * 4 + nofs + 1;
                Range mergedPassportRange = sheet.Range
                        [
                            sheet.Cells[begin_row, ofs + 1],
                            sheet.Cells[begin_row, endOfs + 1]
                        ] as Range;

                // Entries whose UserName starts with any of these three prefixes are not drawn.
                // endOfs still moves to them, so the earlier entry stops before their start.
                bool IsDisabled = passport.UserName.StartsWith("Выключен") ||
                    passport.UserName.StartsWith("Выключить") ||
                        passport.UserName.StartsWith("Switch off");

                if (!IsDisabled)
                {
                    mergedPassportRange.Merge(Type.Missing);
                    mergedPassportRange.Font.Size = 9;
                    mergedPassportRange.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    mergedPassportRange.VerticalAlignment = XlVAlign.xlVAlignCenter;
                    // Times with zero seconds print as hh:mm, for example 06:30; otherwise the
                    // full TimeSpan text is used, for example 06:30:15.
                    string begin_text = passport.Begin.Seconds == 0 ? string.Format("{0:D2}:{1:D2}", passport.Begin.Hours, passport.Begin.Minutes) : passport.Begin.ToString();
                    TimeSpan end = passport.GetEnd(passports, duration);
                    string end_text = end.Seconds == 0 ? string.Format("{0:D2}:{1:D2}", end.Hours, end.Minutes) : end.ToString();
                    // A non-empty Comment replaces UserName as the first text line, shown above
                    // the begin-end range.
                    if (!string.IsNullOrEmpty(passport.Comment) )
                    {
                        mergedPassportRange.Value2 = string.Format("{2}\n{0}-{1}", begin_text, end_text, passport.Comment);
                    }
                    else if (!IsDisabled)
                    {
                        mergedPassportRange.Value2 = string.Format("{2}\n{0}-{1}", begin_text, end_text, passport.UserName);
                    }
                    SetBorders(mergedPassportRange, 3);
                    if (!IsDisabled)
                    {
                        // The fill colour comes from the entry's MetaData, cast to ISourceInfo and
                        // converted to an OLE colour value for Excel.
                        mergedPassportRange.Interior.Color = ColorTranslator.ToOle(((ISourceInfo)passport.MetaData).BackgroundColor);
                    }
                }
                // After this, the next earlier entry ends at column ofs, right before this one
                // starts; for 06:30 endOfs becomes 26, so that entry ends at column 27.
                endOfs = ofs - 1;
            }
        }

        /// <summary>
        /// Sets continuous lines, then applies width as the Weight of the four outer edges only;
        /// inner borders of merged ranges keep their default weight. A null range is ignored.
        /// </summary>
        private static void SetBorders(Range range, int width)
        {
            if (range == null)
                return;
            range.Borders.LineStyle = XlLineStyle.xlContinuous;
            range.Borders[XlBordersIndex.xlEdgeTop].Weight = width;
            range.Borders[XlBordersIndex.xlEdgeBottom].Weight = width;
            range.Borders[XlBordersIndex.xlEdgeLeft].Weight = width;
            range.Borders[XlBordersIndex.xlEdgeRight].Weight = width;
        }
        /// <summary>
        /// Assigns style directly to Range.Style instead of drawing borders; a null range is
        /// ignored.
        /// </summary>
        private static void SetBorders(Range range, object style)
        {
            if (range == null)
                return;
            range.Style = style;
        }
    }

}
