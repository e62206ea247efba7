using System.Windows.Forms;
using MediaPlanner.Utilities;
using Xunit;

namespace BroadcastBL.Tests
{
    public class MediaPlannerUtilitiesTests
    {
        [Fact]
        public void DefaultShortcutGivesKeysAndNameAndLeavesInsertSpotOffTheGridMenu()
        {
            var delete = DefaultShortcut.Get(ShortCutType.SpotDelete);
            Assert.Equal((int)(Keys.Delete | Keys.Control), delete.Keys);
            Assert.Equal("Delete spot", DefaultShortcut.GetName(ShortCutType.SpotDelete));
            Assert.True(DefaultShortcut.IsContextMenuShortCut(delete));
            Assert.False(DefaultShortcut.IsContextMenuShortCut(DefaultShortcut.Get(ShortCutType.InsertSpotFirst)));
        }
    }
}
