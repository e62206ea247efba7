using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using NJM;
using NJM.Model;
using Xunit;

namespace KernelServices.Tests
{
    public class NjmTests
    {
        [Fact]
        public void LayoutRoundTripsWithItsPagesButtonsAndLinks()
        {
            var button = new CommonJmButton { Id = "B1", Title = "Intro", Width = 2, LoopEnumValue = ButtonLoopEnum.LoopOutro, FadeOutMs = 300 };
            button.PlayingItems.Add(new PlayingItem { Id = "ph1", Title = "Intro jingle" });
            button.NextButtons.Add(new ButtonLink("B2", true));
            var page = new CommonJmPage { Id = "P1", Title = "Jingles", GridWidth = 4 };
            ((List<IButton>)page.Buttons).Add(button);
            page.ActivitySchedule.Intervals.Add(new PageActivityInterval { Type = ActivityIntervalType.RepeatingDaysOfWeek, DaysOfWeek = DayOfWeekFlags.Monday });
            var layout = new CommonJmLayout("L1", "Morning", true, false);
            layout.Pages.Add(page);

            var serializer = new DataContractSerializer(typeof(CommonJmLayout));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, layout);
            stream.Position = 0;
            var restored = (CommonJmLayout)serializer.ReadObject(stream);

            Assert.Equal("Morning", restored.Title);
            var restored_page = restored.Pages.Single();
            Assert.Equal("Jingles", restored_page.Title);
            Assert.Equal(4u, restored_page.GridWidth);
            Assert.Equal(DayOfWeekFlags.Monday, restored_page.ActivitySchedule.Intervals.Single().DaysOfWeek);
            var restored_button = restored_page.Buttons.Single();
            Assert.Equal(ButtonLoopEnum.LoopOutro, restored_button.LoopEnumValue);
            Assert.Equal(300u, restored_button.FadeOutMs);
            Assert.Equal("Intro jingle", restored_button.PlayingItems.Single().Title);
            var prev = restored.GetPrevButtonArray("B2").Single();
            Assert.Equal("B1", prev.BtnId);
            Assert.True(prev.AutoStart);
        }

        [Fact]
        public void ActivityIntervalsRoundTripAsJson()
        {
            var schedule = new CommonActivitySchedule();
            schedule.Intervals.Add(new PageActivityInterval { Type = ActivityIntervalType.RepeatingDaysOfWeek, DaysOfWeek = DayOfWeekFlags.Monday | DayOfWeekFlags.Sunday });

            var restored = JsonConvertHelper.DeserializeActivityIntervals(JsonConvertHelper.SerializeActivityIntervals(schedule));

            var interval = restored.Intervals.Single();
            Assert.Equal(ActivityIntervalType.RepeatingDaysOfWeek, interval.Type);
            Assert.Equal(DayOfWeekFlags.Monday | DayOfWeekFlags.Sunday, interval.DaysOfWeek);
            Assert.Null(JsonConvertHelper.DeserializeActivityIntervals("{broken"));
        }
    }
}
