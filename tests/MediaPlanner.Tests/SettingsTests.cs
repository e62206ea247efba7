using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using storm.controls.planningGrid;
using Xunit;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// The planner's machine settings, kept binary-serialized (Base64) in the host's site settings,
    /// written by the options' OK and read back when the planner loads its settings.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void TheBinarySettingsAreReadBackFromTheHostsSiteSettings()
        {
            using (var world = new PlannerWithoutServer())
            {
                var settings = world.Planner.Settings;
                settings.FullCellColor = Color.Orange;
                settings.OnAirMpStyle = new PlanningGridTrailerStyle(Color.Navy, true, null, true);
                settings.AddSelectionButtons = new ImmutableList<MouseButtonInfo>(new[] { new MouseButtonInfo(MouseButtons.Middle, Keys.Shift) });
                settings.SetActiveDoubleClickAction(DoubleClickActions.OpenMediaplanAction);
                settings.AdvertisingVerticalGridCellWidth = 140;
                settings.Save(world.Planner.DataAccessor, world.Planner.SettingsNode);
                Assert.IsType<string>(world.Planner.SettingsNode.GetValue(@"MediaPlanLocalSettings\fullCellColor"));
                // A stored value that no longer deserializes is read back as its default.
                world.Planner.SettingsNode.SetValue(@"MediaPlanLocalSettings\newSelectionButton", "AQID");

                var loaded = MediaPlannerComponentSettings.Load(world.Planner.DataAccessor, world.Planner.SettingsNode);
                Assert.Equal(Color.Orange.ToArgb(), loaded.FullCellColor.ToArgb());
                Assert.Equal(Color.Navy.ToArgb(), loaded.OnAirMpStyle.Color.ToArgb());
                Assert.Equal(true, loaded.OnAirMpStyle.Bold);
                Assert.Equal(true, loaded.OnAirMpStyle.Underline);
                Assert.Equal(new MouseButtonInfo(MouseButtons.Middle, Keys.Shift), loaded.AddSelectionButtons.Single());
                Assert.Equal(DoubleClickActions.OpenMediaplanAction, loaded.GetActiveDoubleClickAction());
                Assert.Equal(140, loaded.AdvertisingVerticalGridCellWidth);
                Assert.Equal(settings.NewSelectionButtons.Single(), loaded.NewSelectionButtons.Single());
            }
        }
    }
}
