/*
 * Lays out converted elements on disks and writes the Excel report. Add puts each element on the
 * first disk with room, opening Disk_N folders as needed. SaveReport fills a workbook template
 * with one block of rows per disk and saves Report.xlsx in the report folder. The template must
 * define the named ranges Table, DisksCount and TotalDisksCount.
 */
using ClosedXML.Excel;
using Solrovan;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FZ77 {
    public class Report {
        private IList<Disk> disksReadonly;
        private List<Disk> disks = new List<Disk>();

        public Report(string templatePath, string reportFolder, long maxDiskSize, ReportType reportType) {
            TemplatePath = templatePath;
            ReportFolder = reportFolder;
            MaxDiskSize = maxDiskSize;
            ReportType = reportType;
            disksReadonly = disks.AsReadOnly();
        }

        public string TemplatePath {
            get;
            private set;
        }

        public string ReportFolder {
            get;
            private set;
        }

        public long MaxDiskSize { get; private set; }

        public ReportType ReportType
        {
            get;
            private set;
        }

        public IList<Disk> Disks { get { return disksReadonly; } }

        static void SetText(ClosedXML.Excel.IXLCell cell, string text) {
            cell.SetValue(text);
            var alignment = cell.Style.Alignment;
            alignment.SetHorizontal(ClosedXML.Excel.XLAlignmentHorizontalValues.Left);
            alignment.SetVertical(ClosedXML.Excel.XLAlignmentVerticalValues.Center);
        }

        public void SaveReport() {
            var wb = new ClosedXML.Excel.XLWorkbook(TemplatePath);
            var ws = wb.Worksheet(1);

            IXLRange templateRange = wb.NamedRange("Table").Ranges.FirstOrDefault();
            IXLCell startCell = templateRange.FirstCell();

            IXLRange disksCountRange = wb.NamedRange("DisksCount").Ranges.FirstOrDefault();
            IXLRange totalDisksCountRange = wb.NamedRange("TotalDisksCount").Ranges.FirstOrDefault();

            int firstColumn = startCell.WorksheetColumn().ColumnNumber();
            for (int i = 0; i < Disks.Count; i++) {
                var disk = Disks[i];


                // Each disk's block starts with a row inserted above the template range; its row
                // number is kept so the disk label can later be merged down the whole block.
                var row = templateRange.InsertRowsAbove(1).First();

                int firstRow = row.RowNumber();

                var diskNameCell = row.Cell(firstColumn);
                SetText(diskNameCell, $"Диск №{i + 1}\r\n(в 2-х экз.)");

                foreach (var element in disk.Elements) {
                    string date = string.Empty;
                    string name = element.Name;

                    // The date and name text depend on the report type; any other type leaves the
                    // date empty.
                    if (ReportType == ReportType.FZ77_1997)
                    {
                        // Up to two airings list every date. More airings show the first and last
                        // entries of AirTimes as a range, or a single date when they are equal,
                        // and the name gains the airing count.
                        if (element.AirCount <= 2)
                        {
                            date = string.Join(", ", element.AirTimes.ConvertAll(airTime => airTime.ToString("dd.MM.yyyy")));
                        }
                        else
                        {
                            var first = element.AirTimes.First();
                            var last = element.AirTimes.Last();
                            if (first != last)
                            {
                                date = first.ToString("dd.MM.yyyy") + " - " + last.ToString("dd.MM.yyyy");
                            }
                            else
                            {
                                date = first.ToString("dd.MM.yyyy");
                            }
                        }

                        if (element.AirCount > 1)
                        {
                            name += "\nКол-во выпусков: " + element.AirCount.ToString();
                        }
                    }
                    else if (ReportType == ReportType.FZ_2025)
                    {
                        if (element.AirTimes.Count > 0)
                        {
                            // Sorts the element's own list in place and shows the earliest airing
                            // with its time.
                            element.AirTimes.Sort();
                            date = element.AirTimes.First().ToString("dd.MM.yyyy HH:mm:ss");
                        }
                    }

                    SetText(row.Cell(firstColumn + 2), date);
                    SetText(row.Cell(firstColumn + 4), name);
                    SetText(row.Cell(firstColumn + 6), element.Duration.AsDurationString());
                    SetText(row.Cell(firstColumn + 8), element.Creator);

                    // Merges the column pairs +2/+3, +4/+5, +6/+7 and +8/+9, so each value spans
                    // two template columns.
                    for (int j = 1; j <= 4; j++)
                    {
                        var r = row.Cell(firstColumn + 2 * j);
                        var next = row.Cell(firstColumn + 2 * j + 1);

                        ws.Range(r, next).Merge();
                    }

                    row.WorksheetRow().Height = 30;
                    // A new row is inserted after every element; after the last element it becomes
                    // the disk's total row.
                    row = templateRange.InsertRowsAbove(1).First();
                }

                // Merges the label cells from the block's first row down to the row above the
                // total, then spans the total across all ten columns.
                ws.Range(firstRow, firstColumn, row.RowNumber() - 1, firstColumn + 1).Merge();
                SetText(row.FirstCell(), string.Format("Итого на каждом диске: {0}", disk.Duration.AsDurationString()));
                ws.Range(row.RowNumber(), firstColumn, row.RowNumber(), firstColumn + 9).Merge();
            }
            // Deleting the template range moves the content below it up to close the gap.
            templateRange.Delete(XLShiftDeletedCells.ShiftCellsUp);

            // The number of disks, and of disks made: each disk in two copies.
            disksCountRange.FirstCell().SetValue(Disks.Count);
            totalDisksCountRange.FirstCell().SetValue(Disks.Count * 2);

            wb.SaveAs(Path.Combine(ReportFolder, "Report.xlsx"));
        }

        public void Add(ConvertedElement element) {
            // An element larger than a whole disk could never fit, so it is rejected before any
            // disk folder is touched.
            if (element.FileSize > MaxDiskSize) {
                throw new Exception(Properties.Resources.ExceedsDiskSizeLimit);
            }

            // First fit, with disks tried in creation order. With disks of size 700 having 50 and
            // 150 free, an element of size 100 goes to the second one. Only when no disk has room
            // is a new one made, and adding to it succeeds because of the size check above.
            foreach (var disk in disks) {
                if (disk.Add(element)) {
                    return;
                }
            }

            var newDisk = new Disk(Path.Combine(ReportFolder, "Disk_" + (disks.Count + 1).ToString()), MaxDiskSize);
            newDisk.Add(element);
            disks.Add(newDisk);
        }
    }
}
