using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using Host;
using Solrovan.Events;
using Solrovan.ManagedPlugins.Plan;
using Solrovan.PlanGrid.RetranslationPlanGrid;
using Xunit;

namespace Misc.Tests
{
    /// <summary>
    /// The switching-plans editor (090) as the host starts it, over the plan grid (089): the
    /// commutator's configuration, the colour scheme in the plan folder and plans in XML.
    /// </summary>
    public class SwitchingPlansTests
    {
        private const string Plan =
            "<plan name='Main' active='True'><day type='0'><line type='output' id='OUT1'><axis type='input'>" +
            "<interval begin='06:00:00' source='IN1' /><interval begin='10:00:00' source='IN9' /></axis></line>" +
            "<line type='output' id='OUT7' /></day></plan>";

        private static IPlanInformation ConfiguredEditor(PluginHost host, string folder)
        {
            host.Start(new[] { "[plans] Solrovan.ManagedPlugins.Plan.PlansEditor, Solrovan090" });
            Assert.Empty(host.Errors);
            var evt = EventManager.CreateDigiEvent();
            evt.Type = "AXIA_COMM_CONFIG_CHANGED";
            evt.Sender = "Comm1";
            evt.Receiver = "plans";
            evt.SetValue("PlanStoreFolder", folder);
            var output = evt.CreateNode("output", "");
            output.SetValue("id", "OUT1");
            output.SetValue("name", "Air");
            var input = evt.CreateNode("input", "");
            input.SetValue("id", "IN1");
            input.SetValue("name", "Studio 1");
            EventManager.SendEvent(evt);
            return ((PlansEditor)host.Plugins.Single().Plugin).PlanInformation;
        }

        [Fact]
        public void EditorTakesTheCommutatorsConfigurationColoursAndPlans()
        {
            var folder = Path.Combine(Path.GetTempPath(), "plans-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "plansettings"),
                "<Settings><Colors><axis_input backcolor='255,0,0'><source id='IN1' backcolor='0,0,255' /></axis_input></Colors></Settings>");
            try
            {
                using (var host = new PluginHost())
                {
                    var info = ConfiguredEditor(host, folder);
                    var input = info.GetAxises().Single(a => a.Type == "input");
                    Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), input.BackgroundColor.ToArgb());
                    Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), input.Sources.Single().BackgroundColor.ToArgb());

                    var doc = new XmlDocument();
                    doc.LoadXml(Plan);
                    var errors = new List<string>();
                    var plan = new Solrovan.PlanGrid.RetranslationPlanGrid.PlanData(doc.DocumentElement, info, errors.Add);

                    // Lines and sources the commutator lacks are left out, with a message each.
                    Assert.Equal(2, errors.Count);
                    var line = plan.Days.Values.Single().Lines.Values.Single();
                    Assert.Equal("Air", line.UserName);
                    var interval = line.AxisData["input"].Values.Single();
                    Assert.Equal("Studio 1", interval.UserName);
                    Assert.Equal(TimeSpan.FromHours(6), interval.Begin);
                    Assert.Contains("<interval begin=\"06:00:00\" source=\"IN1\" />", plan.PlanToXMLString());
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
