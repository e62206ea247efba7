using System;
using System.Linq;
using MediaPlanner.ObjectModel;
using Xunit;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// The order of the spots in a block, as the grid shows it once built: fixed first, second
    /// and third positions at the top, the last position at the bottom, the others by their sort
    /// position; a block with a new spot is reordered and numbered again.
    /// </summary>
    public class SpotOrderTests
    {
        [Fact]
        public void TheGridOrdersEachBlocksSpotsByPlacementThenSortPosition()
        {
            using (var world = new PlannerWithoutServer())
            {
                var network = new Network(1) { Name = "City FM" };
                var schedule = new Schedule(2) { Name = "City" };
                var day = new DateTime(2026, 12, 14);
                var plan = world.NewPlan(10, network, schedule, day, day.AddDays(1));
                var spots = Enumerable.Range(1, 5).Select(n => world.NewSpot(plan, (short)n, 10, n + ".wav")).ToArray();
                plan.UpdatePhonograms(spots);

                // Saved spots: placement, then sort position, then number.
                var saved = PlannerWithoutServer.NewBlock(5, day, 10, 120, spots);
                Place(saved, 0, TrailerPlacementMethod.LastInBlock, 1);
                Place(saved, 1, TrailerPlacementMethod.Unbound, 3);
                Place(saved, 2, TrailerPlacementMethod.SecondInBlock, 9);
                Place(saved, 3, TrailerPlacementMethod.Unbound, 2);
                Place(saved, 4, TrailerPlacementMethod.FirstInBlock, 7);

                // A block with a new spot (no id yet): the placed spots move to the ends, the
                // others keep their order, and the sort positions become 1, 2, 3.
                var changed = PlannerWithoutServer.NewBlock(6, day.AddDays(1), 10, 120, spots[0], spots[1]);
                changed.Phonograms.Add(null, changed.DayOffset, spots[2]);
                changed.Phonograms[2].Version = 1;
                Place(changed, 0, TrailerPlacementMethod.LastInBlock, 5);
                Place(changed, 1, TrailerPlacementMethod.Unbound, 8);
                Place(changed, 2, TrailerPlacementMethod.FirstInBlock, 0);

                var grid = world.NewGrid(network, schedule, saved, changed);
                var view = world.NewView(grid, plan, null);

                Assert.Equal(new short[] { 5, 3, 4, 2, 1 }, Numbers(view.GetBlock(0, 0)));
                Assert.Equal(new short[] { 3, 2, 1 }, Numbers(view.GetBlock(1, 0)));
                Assert.Equal(new[] { 1, 2, 3 }, view.GetBlock(1, 0).Phonograms.Select(x => x[schedule.Id].SortPosition));
                // The set's id index follows the new order.
                var last = view.GetBlock(0, 0).Phonograms[4];
                Assert.Equal(4, view.GetBlock(0, 0).Phonograms.IndexOfId(last.Id));
                Assert.Same(last, view.GetBlock(0, 0).Phonograms.GetById(last.Id));
            }
        }

        [Fact]
        public void ALostSpotMovesToTheNearestBlockOfItsTypeThatDayStillHas()
        {
            using (var world = new PlannerWithoutServer())
            {
                var network = new Network(1) { Name = "City FM" };
                var schedule = new Schedule(2) { Name = "City" };
                var day = new DateTime(2026, 12, 14);
                var plan = world.NewPlan(10, network, schedule, day, day);
                var spot = world.NewSpot(plan, 1, 10, "1.wav");
                plan.UpdatePhonograms(new[] { spot });
                // The 12:00 block the spot was placed in is gone from the grid; 10:00 is the
                // day's only advertisement block left.
                var morning = PlannerWithoutServer.NewBlock(5, day, 10, 120);
                var grid = world.NewGrid(network, schedule, morning);
                var view = world.NewView(grid, plan, null);
                var lost = new ReferenceSet<Phonogram>.ReferenceItem(spot, 601, 6, TimeSpan.FromHours(12), 1) { Version = 1 };
                grid.Blocks[day].InvalidPhonograms.Add(new GridBlockList.InvalidSpotInfo(GridBlockType.Advertisement, day.AddHours(12), lost));

                var messages = new System.Collections.Generic.List<string>();
                view.ArrangeInvalidBlocks(PhonogramArrangeType.MoveNearest, ref messages);

                Assert.Empty(messages);
                Assert.Same(lost, morning.Phonograms.Single());
            }
        }

        [Fact]
        public void SpotsAddedAfterAScheduleIsRegisteredEachKeepTheirOwnSortPosition()
        {
            using (var world = new PlannerWithoutServer())
            {
                var schedule = new Schedule(2) { Name = "City" };
                var day = new DateTime(2026, 12, 14);
                var plan = world.NewPlan(10, new Network(1) { Name = "City FM" }, schedule, day, day);
                var spots = new ReferenceSet<Phonogram>();
                spots.AddParameter(schedule.Id);
                for (short n = 1; n <= 3; n++)
                    spots.Add(5, TimeSpan.FromHours(10), world.NewSpot(plan, n, 10, n + ".wav"));

                spots.UpdateSortPositions(schedule.Id);

                Assert.Equal(new[] { 1, 2, 3 }, spots.Select(x => x[schedule.Id].SortPosition));
            }
        }

        private static void Place(GridBlock block, int index, TrailerPlacementMethod placement, int sortPosition)
        {
            var reference = block.Phonograms[index];
            reference.PublicParams.Placement = placement;
            reference.PublicParams.SortPosition = sortPosition;
        }

        private static short[] Numbers(GridBlock block)
        {
            return block.Phonograms.Select(x => x.Value.PlanNumber).ToArray();
        }
    }
}
