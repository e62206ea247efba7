using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MatrixTypes;
using RouterManualControl;
using RouterManualControl.CommonForms;
using Host;
using Xunit;

namespace RouterControl.Tests
{
    /// <summary>
    /// The meters window (019) as the host starts it. Its indicators are WPF meters, which do not
    /// run under Mono; its layouts here hold buttons only.
    /// </summary>
    public class MeterControlTests : IDisposable
    {
        private const string Meter = "[RouterMeter] RouterManualControl.RouterMeterControlPlugin, RouterManualControl";
        private readonly RouterFixture _router = new RouterFixture();

        public void Dispose()
        {
            _router.Dispose();
        }

        private static Control[] All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
        }

        [Fact]
        public void LayoutButtonRunsItsRoutingAndLightsUpWhenTheMatrixHasIt()
        {
            _router.Start();
            var group = new Group { Id = "G1", UserName = "Studio" };
            group.Buttons.Add(new ButtonData
            {
                Id = "B1",
                UserName = "REC from Mic 2",
                Action = new CommutationAction { OutputPin = new MatrixPin { Id = "OUT2" }, InputPin = new MatrixPin { Id = "IN2" }, Action = MixAction.Connect },
            });
            var layout = new LayoutItem { Id = "L1", UserName = "Studio", State = ItemState.Creating };
            layout.Groups.Add(group);
            using (var save = new AsyncRequestForm(_router.Matrix1.IndicatorLayoutManager, AsyncEventType.SaveData, layout))
                Assert.Equal(DialogResult.OK, save.ShowDialog());
            _router.Host.Settings.SetValue("User\\LayoutSettings\\UserSettings_RouterMeter\\DefaultLayoutId", "L1");

            var window = _router.Show<RouterMeterControlPlugin>(Meter);
            Button button = null;
            Assert.True(RouterFixture.PumpUntil(() => (button = All(window).OfType<Button>().FirstOrDefault(b => b.Text == "REC from Mic 2")) != null));
            Assert.True(RouterFixture.PumpUntil(() => button.BackColor == SystemColors.Control));

            button.PerformClick();
            var mix = _router.Next("set_connect").Cast<Solrovan.IValueContainer>().Single();
            Assert.Equal("OUT2", mix.GetValue("OutputPinId"));
            Assert.Equal("IN2", mix.GetValue("InputPinId"));
            Assert.True(RouterFixture.PumpUntil(() => button.BackColor == Color.Lime));
        }

        [Fact]
        public void StatusBarChoiceIsKeptInTheUserSettingsForTheNextStart()
        {
            _router.Start();
            var window = _router.Show<RouterMeterControlPlugin>(Meter);
            RouterFixture.Click(window, "StatusBarToolStripMenuItem");
            ((Solrovan.Plugins.IWindowPlugin)window).DestroyWindow();

            using (var next = new PluginHost())
            {
                next.Settings.LoadFromXmlStr(_router.Host.Settings.SaveToXmlStr());
                next.Start(RouterFixture.Matrix.Concat(new[] { Meter }));
                Assert.Empty(next.Errors);
                var restored = next.Plugins.Select(p => p.Plugin).OfType<RouterMeterControlPlugin>().Single();
                Assert.False(((ToolStripMenuItem)RouterFixture.Item(restored, "StatusBarToolStripMenuItem")).Checked);
            }
        }
    }
}
