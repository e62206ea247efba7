using System;
using System.Linq;
using MediaPlanner.Forms;
using MediaPlanner.ObjectModel;
using storm.controls.planningGrid;
using Xunit;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// Copy and paste of grid blocks: the selected blocks go to the clipboard as
    /// GridBlocksXmlFormat XML, and pasted at another cell they give the same spots with the same
    /// placement, bonus and schedule attributes.
    /// </summary>
    public class ClipboardTests
    {
        [Fact]
        public void BlocksCopiedToTheClipboardPasteBackAsTheSameSpots()
        {
            using (var world = new PlannerWithoutServer())
            {
                var network = new Network(1) { Name = "City FM" };
                var schedule = new Schedule(2) { Name = "City" };
                var day = new DateTime(2026, 12, 14);
                var plan = world.NewPlan(10, network, schedule, day, day.AddDays(1));
                var first = world.NewSpot(plan, 1, 20, "first.wav");
                var second = world.NewSpot(plan, 2, 15, "second.wav");
                plan.UpdatePhonograms(new[] { first, second });
                var source = PlannerWithoutServer.NewBlock(5, day, 10, 60, first, second);
                source.Phonograms[0].AddPrivateParam(schedule.Id, new PositionAttribute { ScheduleId = schedule.Id, Placement = TrailerPlacementMethod.FirstInBlock, SortPosition = 1 });
                source.Phonograms[1].AddPrivateParam(schedule.Id, new PositionAttribute { ScheduleId = schedule.Id, Bonus = true, SortPosition = 2 });
                var grid = world.NewGrid(network, schedule, source, PlannerWithoutServer.NewBlock(6, day.AddDays(1), 10, 60));
                // The plan's spots reach the view from the planner's own editor window of the plan.
                using (var editor = new SimpleMediaplanEditor(world.Planner, plan, day, day.AddDays(1)))
                {
                    var view = world.NewView(grid, plan, editor);

                    GridBlocksBuffer.CopyCells(view, new[] { new CellLocationTwice(new CellLocation(0, 0), new CellLocation(0, 0)) });
                    Assert.True(GridBlocksBuffer.IsContainsSpots());
                    GridBlocksBuffer.PasteCells(view, new CellLocation(0, 1), GridBlocksXmlFormat.AppendType.Rewrite);

                    var pasted = view.GetBlock(1, 0).Phonograms.ToList();
                    Assert.Equal(new short[] { 1, 2 }, pasted.Select(x => x.Value.PlanNumber));
                    Assert.Same(first, pasted[0].Value);
                    Assert.All(pasted, x => Assert.Equal(1, x.Version));
                    Assert.Equal(TrailerPlacementMethod.FirstInBlock, pasted[0][schedule.Id].Placement);
                    Assert.Equal(false, pasted[0][schedule.Id].Bonus);
                    Assert.Equal(TrailerPlacementMethod.Unbound, pasted[1][schedule.Id].Placement);
                    Assert.Equal(true, pasted[1][schedule.Id].Bonus);
                    Assert.Equal(2, source.Phonograms.Count);
                }
            }
        }
    }
}
