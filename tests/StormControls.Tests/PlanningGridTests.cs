using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using storm.controls.planningGrid;
using Xunit;

namespace StormControls.Tests
{
    public class PlanningGridTests
    {
        /// <summary>A plan of 4 block times by 5 days; time 1 and day 2 are not shown.</summary>
        private sealed class Plan : IMediaPlanSource
        {
            public readonly List<int[]> Added = new List<int[]>();

            public int RowsCount => 4;
            public int ColumnsCount => 5;
            public IList<MediaPlanRow> Rows
            {
                get
                {
                    var rows = new List<MediaPlanRow>();
                    for (int i = 0; i < RowsCount; i++)
                        rows.Add(new MediaPlanRow(TimeSpan.FromHours(8 + i), TimeSpan.FromHours(8 + i).Add(TimeSpan.FromMinutes(2)), "A", false));
                    return rows;
                }
            }
            public DateTime GetColumnDate(int column) => new DateTime(2024, 3, 1).AddDays(column);
            public bool RowVisible(int row) => row != 1;
            public bool ColumnVisible(int column) => column != 2;
            public bool IsVisible(int row, int column) => RowVisible(row) && ColumnVisible(column);
            public MediaBlockInfo GetMediaBlock(int row, int column) =>
                new MediaBlockInfo(MediaBlockFillType.Empty, false, -1, 0, 0, 60, 0, BlockOccupationType.OccupationEmpty,
                    new TrailerInfo[0], 1, false, 100, false, 0, false);
            public string GetColumnSummary(int column) => "0";
            public MediaPlanRowSummary GetRowSummary(int row) => new MediaPlanRowSummary("0", "0.00");
            public string GetRightBottomText(int column) => "0";
            public void AddTrailer(int row, int column, int index) => Added.Add(new[] { row, column, index });
            public bool IsDragSource(int row, int column) => false;
            public bool CanDrop(int fromRow, int fromColumn, int toRow, int toColumn) => false;
            public void DoDragAndDrop(int fromRow, int fromColumn, int toRow, int toColumn) { }
            public object GetIDOfCell(CellLocation location) => location;
            public CellLocation GetLocationByID(object id) => (CellLocation)id;
            public event EventHandler Changed { add { } remove { } }
            public event EventHandler MetadataChanged { add { } remove { } }
            public event MediaBlockEventHandler BlockChanged { add { } remove { } }
        }

        private sealed class Grid : PlanningGrid
        {
            /// <summary>Client point a few pixels inside the active cell (1 px border, 1 px band separator).</summary>
            public Point InsideActiveCell()
            {
                Point place = GetActiveCellPlace();
                return new Point(place.X + 5, place.Y + 5);
            }

            public void DoubleClickAt(Point point)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 2, point.X, point.Y, 0));
                OnMouseDoubleClick(new MouseEventArgs(MouseButtons.Left, 2, point.X, point.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
            }
        }

        [Fact]
        public void DoubleClickOnABlockAddsTheSpotToThatBlockOfThePlan()
        {
            var plan = new Plan();
            using (var form = new Form { ClientSize = new Size(800, 400) })
            {
                var grid = new Grid { Dock = DockStyle.Fill, MediaPlan = plan, TrailerIndex = 7 };
                form.Controls.Add(grid);
                form.Show();
                Application.DoEvents();

                grid.ActiveCell = new CellLocation(1, 2);
                Point point = grid.InsideActiveCell();
                grid.ActiveCell = CellLocation.Empty;

                grid.DoubleClickAt(point);

                Assert.Equal(new CellLocation(1, 2), grid.ActiveCell);
                Assert.Equal(new[] { new CellLocation(1, 2) }, grid.Selection.Cells);
                // Shown time 1 is the plan's time 2, shown day 2 the plan's day 3.
                Assert.Equal(new CellLocation(2, 3), grid.GetRealLocation(grid.ActiveCell));
                Assert.Single(plan.Added);
                Assert.Equal(new[] { 2, 3, 7 }, plan.Added[0]);
            }
        }
    }
}
