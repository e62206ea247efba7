using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.Forms;
using MediaPlanner.ObjectModel;
using storm.controls.planningGrid;
using Xunit;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// The planning grid (065) showing the plan's view of the grid, as the plan's editor window
    /// joins them.
    /// </summary>
    public class PlanningGridTests
    {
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
            using (var world = new PlannerWithoutServer())
            using (var form = new Form { ClientSize = new Size(800, 400) })
            {
                var network = new Network(1) { Name = "City FM" };
                var schedule = new Schedule(2) { Name = "City" };
                var day = new DateTime(2026, 12, 14);
                var plan = world.NewPlan(10, network, schedule, day, day.AddDays(2));
                var first = world.NewSpot(plan, 1, 20, "first.wav");
                var second = world.NewSpot(plan, 2, 15, "second.wav");
                plan.UpdatePhonograms(new[] { first, second });
                var music = PlannerWithoutServer.NewBlock(4, day, 9, 60);
                music.Type = GridBlockType.Music;
                // Shown: the advertisement rows (10:00, 12:00) and the days with spots (the 14th, the 16th).
                var grid = world.NewGrid(network, schedule, music,
                    PlannerWithoutServer.NewBlock(5, day, 10, 60, first), PlannerWithoutServer.NewBlock(6, day, 12, 60),
                    PlannerWithoutServer.NewBlock(7, day.AddDays(2), 10, 60, first), PlannerWithoutServer.NewBlock(8, day.AddDays(2), 12, 60));
                using (var editor = new SimpleMediaplanEditor(world.Planner, plan, day, day.AddDays(2)))
                {
                    var view = world.NewView(grid, plan, editor);
                    view.Filters.HideEmptyColumns = true;
                    var planning = new Grid { Dock = DockStyle.Fill, MediaPlan = view, TrailerIndex = 2 };
                    form.Controls.Add(planning);
                    form.Show();
                    Application.DoEvents();

                    planning.ActiveCell = new CellLocation(1, 1);
                    Point point = planning.InsideActiveCell();
                    planning.ActiveCell = CellLocation.Empty;

                    planning.DoubleClickAt(point);

                    Assert.Equal(new CellLocation(1, 1), planning.ActiveCell);
                    Assert.Equal(new[] { new CellLocation(1, 1) }, planning.Selection.Cells);
                    // Shown time 1 is the view's time 2 (12:00), shown day 1 the view's day 2 (the 16th).
                    Assert.Equal(new CellLocation(2, 2), planning.GetRealLocation(planning.ActiveCell));
                    Assert.Same(second, view.GetBlock(2, 2).Phonograms.Single().Value);
                    Assert.Empty(view.GetBlock(0, 2).Phonograms);
                }
            }
        }
    }
}
