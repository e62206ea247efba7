using System;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.Forms;
using Xunit;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// The vertical viewing grid of the media plan window (the SourceGrid stand-in's grid): a day
    /// of the plan's grid, each block a header row, its spots and a total row.
    /// </summary>
    public class ViewingGridTests
    {
        [Fact]
        public void TheVerticalGridDrawsTheBlocksOfTheDayItIsGiven()
        {
            using (var world = new PlannerWithoutServer())
            using (var form = new Form())
            {
                var network = new ObjectModel.Network(1) { Name = "City FM" };
                var schedule = new ObjectModel.Schedule(2) { Name = "City" };
                var day = new DateTime(2026, 12, 14);
                var plan = world.NewPlan(10, network, schedule, day, day);
                var morning = world.NewSpot(plan, 1, 20, "morning.wav");
                var bakery = world.NewSpot(plan, 2, 25, "bakery.wav");
                plan.UpdatePhonograms(new[] { morning, bakery });
                var grid = world.NewGrid(network, schedule,
                    PlannerWithoutServer.NewBlock(5, day, 10, 30, morning, bakery),
                    PlannerWithoutServer.NewBlock(6, day, 12, 60, bakery));
                var view = world.NewView(grid, plan, null);

                var viewingGrid = new VerticalViewGrid { Dock = DockStyle.Fill };
                form.Controls.Add(viewingGrid);
                form.Show();
                viewingGrid.UpdateGrid(view);
                Application.DoEvents();

                // Row 0 holds the column headers; then each block: its header, its spots, its total.
                var cells = viewingGrid.Controls.OfType<SourceGrid.Grid>().Single();
                Assert.Equal(1 + 4 + 3, cells.RowsCount);
                Assert.Equal(new[] { "10:00", "12:00" }, new[] { 1, 5 }.Select(r => cells[r, 0].Value));
                Assert.Equal(new object[] { "Spot 1", "20", "Spot 2", "25", "Spot 2" },
                    new[] { cells[2, 3].Value, cells[2, 4].Value, cells[3, 3].Value, cells[3, 4].Value, cells[6, 3].Value });
            }
        }
    }
}
