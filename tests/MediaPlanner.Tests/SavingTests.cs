using System;
using System.Linq;
using MediaPlanner.ObjectModel;
using Xunit;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// Saving a plan's spots and blocks through the data accessor, whose server does not answer:
    /// what the save leaves in memory is what the next save writes.
    /// </summary>
    public class SavingTests
    {
        [Fact]
        public void ASavedSponsoringSpotKeepsItsPlanNumberForItsInnerRows()
        {
            using (var world = new PlannerWithoutServer())
            {
                var day = new DateTime(2026, 12, 14);
                var plan = world.NewPlan(10, new Network(1) { Name = "City FM" }, new Schedule(2) { Name = "City" }, day, day.AddDays(1));
                var sponsoring = new Phonogram(world.Planner)
                {
                    MediaPlan = plan, PlanNumber = 3, Id = 7,
                    Type = new SpotShowType(4, 4, "Sponsor", true, SpotType.SponsoringSpot)
                };
                sponsoring.InnerPhonograms.Add(null, null, new TextPhonogram { Text = "Brought to you by", Duration = 5 });

                world.Planner.DataAccessor.UpdatePhonogram(sponsoring);

                Assert.Equal(3, sponsoring.PlanNumber);
            }
        }

        [Fact]
        public void SavingOnePlansBlockKeepsAnotherPlansRemovedSpotPendingForItsOwnSave()
        {
            using (var world = new PlannerWithoutServer())
            {
                var network = new Network(1) { Name = "City FM" };
                var schedule = new Schedule(2) { Name = "City" };
                var day = new DateTime(2026, 12, 14);
                var bakery = world.NewPlan(10, network, schedule, day, day.AddDays(1));
                var garage = world.NewPlan(11, network, schedule, day, day.AddDays(1));
                bakery.UserCreator = garage.UserCreator = new User(1);
                var block = PlannerWithoutServer.NewBlock(5, day, 10, 120, world.NewSpot(bakery, 1, 20, "1.wav"), world.NewSpot(garage, 1, 20, "2.wav"));
                block.Clock = new Clock(3);
                var grid = world.NewGrid(network, schedule, block);
                // The garage's window removes its spot; the bakery's window saves first.
                var removed = block.Phonograms[1];
                block.Phonograms.Remove(removed);

                grid.SaveBlocks(bakery.Id, new Wintellect.PowerCollections.Set<GridBlock> { block });
                Assert.Same(removed, block.Phonograms.RemovedItems.Single());
                grid.SaveBlock(bakery.Id, block);
                Assert.Same(removed, block.Phonograms.RemovedItems.Single());

                grid.SaveBlocks(garage.Id, new Wintellect.PowerCollections.Set<GridBlock> { block });
                Assert.Empty(block.Phonograms.RemovedItems);
            }
        }
    }
}
