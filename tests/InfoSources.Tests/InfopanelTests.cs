using System.Linq;
using Host;
using Solrovan.Events;
using Xunit;

namespace InfoSources.Tests
{
    /// <summary>
    /// The BRIBENOR dispatcher and the infopanel demo (090) as the host starts them; the
    /// commutator and the panel ("/Panel.Main") are end points of the test's own.
    /// </summary>
    public class InfopanelTests
    {
        [Fact]
        public void DispatcherDrawsCommutatorMetersOnThePanelSlotOfTheirChannel()
        {
            using (var host = new PluginHost())
            {
                var panel = new Catcher("Main");
                var commutator = new Catcher("Comm1");
                host.Start(new[]
                {
                    "[bribenor] Solrovan.ManagedPlugins.BRIBENOR.Dispatcher, Solrovan090",
                    "commutator Comm1",
                    "infopanel Panel1 CH1,CH2",
                    "WholeScale 60",
                });
                Assert.Empty(host.Errors);
                Assert.Equal("60", panel.Next("FLASH_PROPERTY").FindNode("s01").GetValue("WholeScale"));
                commutator.Next("GET_AXIA_COMM_NOTIFY");

                var state = Catcher.Fire("AXIA_COMM_NOTIFY", "Comm1", null);
                state.SetValue("active", 1);
                var channel = state.CreateNode("CH2", "");
                channel.SetValue("Name", "CH2");
                channel.SetValue("UserName", "Studio 2");
                channel.SetValue("mtr_id", "M7");
                Assert.True(EventManager.FireEvent(state));
                var act = panel.Next("FLASH_ACT");
                Assert.Equal("Studio 2", act.FindNode("PROPERTY").FindNode("s01Name").GetValue("text"));

                var levels = Catcher.Fire("MTR", "Comm1", null);
                levels.CreateNode("M7", "").SetValue("l", -20f);
                levels.FindNode("M7").SetValue("r", -30f);
                Assert.True(EventManager.FireEvent(levels));
                var draw = panel.Next(e => e.Type == "FLASH_METHOD" && e.FindNode("s01") != null).FindNode("s01").FindNode("DrawIndPeaks");
                Assert.Equal(-20f, draw.GetValue("a1"));
                Assert.Equal(-30f, draw.GetValue("a2"));
            }
        }

        [Fact]
        public void DemoFeedsThePanelOnceItsHostConnects()
        {
            using (var host = new PluginHost())
            {
                var panel = new Catcher("Main");
                host.Start(new[] { "[demo] Infopanel.Demo, Solrovan090" });
                Assert.Empty(host.Errors);

                var connected = Catcher.Fire("HOST_CONNECTED", "host", "demo");
                connected.SetValue("HOST_NAME", "PanelDemo");
                Assert.True(EventManager.FireEvent(connected));
                // The level walks up from -40 dB by 0.5 dB a step; the texts change on the first step.
                var first = panel.Next(e => e.Type == "FLASH_METHOD" && e.Sender == "demo").FindNode("s03").FindNode("DrawIndicator");
                Assert.Equal(new[] { "-39.5", "-20.5", "-33.5", "-14.5" }, Enumerable.Range(0, 4).Select(i => (string)first.GetValue("a" + i)));
                var texts = panel.Next(e => e.Type == "FLASH_PROPERTY" && e.Sender == "demo");
                Assert.StartsWith("<p align='left'>", (string)texts.FindNode("Text1").GetValue("htmlText"));
                var next = panel.Next(e => e.Type == "FLASH_METHOD" && e.Sender == "demo").FindNode("s03").FindNode("DrawIndicator");
                Assert.Equal("-39", next.GetValue("a0"));
            }
        }
    }
}
