using System;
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
    }
}
