using System;
using System.Linq;
using MediaPlanner.ObjectModel;
using Xunit;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// The conflicts the media plan grid reports for a block: two spots with the same value of an
    /// attribute the settings check, spots longer than the block, and, when a day is closed, spot
    /// files that are not on disk; a block without these reports none.
    /// </summary>
    public class ConflictCheckTests
    {
        [Fact]
        public void ABlockReportsSameAttributeOverflowAndMissingFilesWhenItsDayIsClosed()
        {
            using (var world = new PlannerWithoutServer())
            {
                var settings = world.Planner.Settings;
                settings.UserAttributeSettings = new ImmutableList<UserAttributeSetting>(new[] { new UserAttributeSetting { AttributeId = 7, CheckConflicts = true } });
                settings.LengthOverflowCheck.Enabled = true;

                var network = new Network(1) { Name = "City FM" };
                var schedule = new Schedule(2) { Name = "City" };
                var day = new DateTime(2026, 12, 14);
                var plan = world.NewPlan(10, network, schedule, day, day.AddDays(1));
                var onDisk = System.IO.Path.GetTempFileName();
                var anna = world.NewSpot(plan, 1, 20, "/nonexistent/anna.wav");
                var alsoAnna = world.NewSpot(plan, 2, 25, onDisk);
                var boris = world.NewSpot(plan, 3, 20, onDisk);
                // Each spot carries its own copy of the attribute with the value it has, as the
                // data accessor loads them.
                anna.SetAttributes(new[] { Voice("Anna", 70) });
                alsoAnna.SetAttributes(new[] { Voice("Anna", 70) });
                boris.SetAttributes(new[] { Voice("Boris", 71) });
                plan.UpdatePhonograms(new[] { anna, alsoAnna, boris });
                // The files on disk have their start and stop labels.
                foreach (var spot in new[] { alsoAnna, boris })
                    ((ExternalPhonogram)spot.InnerPhonograms[0].Value).PhStop = 500;

                var grid = world.NewGrid(network, schedule,
                    PlannerWithoutServer.NewBlock(5, day, 10, 30, anna, alsoAnna),
                    PlannerWithoutServer.NewBlock(6, day, 11, 30, boris));
                var view = world.NewView(grid, plan, null);
                view.DoClosedDay = true;

                var conflicts = view.GetConflicts(0, 0);
                Assert.Equal(new[] { Conflicts.FilenameAbsent, Conflicts.LengthOverflow, Conflicts.AttributeConflict },
                    conflicts.Select(x => x.ConflictType).Distinct().ToArray());
                Assert.Equal(anna.GetHashCode(), conflicts.Single(x => x.ConflictType == Conflicts.FilenameAbsent).Key);
                var sameVoice = conflicts.Single(x => x.ConflictType == Conflicts.AttributeConflict);
                Assert.True(sameVoice.ContainsInGroup(anna.GetHashCode()) && sameVoice.ContainsInGroup(alsoAnna.GetHashCode()));
                Assert.Empty(view.GetConflicts(1, 0));

                // Spots cannot be added to a closed day.
                view.ClosedDays.Add(new ClosedDay(network.Id, day));
                Assert.True(view.IsDayClosed(view.GetBlock(0, 1)));
                Assert.False(view.CanAddSpot(view.GetBlock(0, 1), new ReferenceSet<Phonogram>.ReferenceItem(anna, 6, null, 1) { Version = 1 }));
                System.IO.File.Delete(onDisk);
            }
        }

        private static PhonogramAttributeValue Voice(string name, int id)
        {
            var voice = new PhonogramAttribute(7) { Name = "Voice" };
            var value = new PhonogramAttributeValue(id, voice) { Text = name };
            voice.Values.Add(value);
            return value;
        }
    }
}
