using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using ScheduleHandler;
using Solrovan;
using Solrovan.Actions;
using Solrovan.AirSchedule;
using Solrovan.Plugins;
using Xunit;

namespace ScheduleEditing.Tests
{
    /// <summary>
    /// The schedule-editing plug-ins as the host stand-in starts them from a config, on schedule
    /// folders that the test writes.
    /// </summary>
    public class ScheduleEditingTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "schedit-" + Guid.NewGuid().ToString("N"));
        private readonly PluginHost _host = new PluginHost();
        private readonly string _today = DateTime.Today.ToString("yyyy-MM-dd");

        public ScheduleEditingTests()
        {
            Directory.CreateDirectory(_dir);
            File.WriteAllLines(Path.Combine(_dir, "editing.cfg"), new[]
            {
                "schedules schedules",
                "load SolrovanPluginsAdjustScheduleBlo",
                "load TSRScheduleImportPlugin",
                "load ScheduleHandler",
                "load SolrovanPluginsAnnounceComposerI",
                "[TaskScheduler] Scheduler.TaskSchedulerManager, Scheduler",
            });
            Day("Main",
                "block Time=10:00:00 Size=00:02:00 RealSize=00:02:30 Type=Commercial Name=Ads",
                "elem Type=Commercial Name=Spot PlanSize=00:02:30",
                "block Time=10:02:00 Size=00:58:00 Type=Music Name=Music",
                "elem Type=eJingles Name=ID RemoteCmd=5 Category=IDs",
                "elem Type=Music Name=Song PlanSize=00:03:00",
                "elem Type=4 PhonoType=10 Name=\"Promo 3\"");
            Day("Sales", "block Time=10:00:00 Size=00:03:00 RealSize=00:03:00 Type=Commercial Name=Ads");
            _host.Load(Path.Combine(_dir, "editing.cfg"));
            Assert.Empty(_host.Errors);
        }

        public void Dispose()
        {
            _host.Shutdown();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        private void Day(string folder, params string[] lines)
        {
            Directory.CreateDirectory(Path.Combine(_dir, "schedules", folder));
            File.WriteAllLines(Path.Combine(_dir, "schedules", folder, _today + ".txt"), lines);
        }

        /// <summary>
        /// The folder's day as the host reads it now.
        /// </summary>
        private static List<HostScheduleBlock> Blocks(string folder)
        {
            using (var schedule = (HostSchedule)SolrovanEnvironment.ScheduleManagerImpl.GetScheduleFolder(folder).OpenSchedule(DateTime.Today))
                return schedule.Items;
        }

        private IAction Action(string point, string uid)
        {
            return _host.Actions[point].Single(a => a.Info.UID == uid);
        }

        private static object Args(IAction action, params object[] pairs)
        {
            var args = ((IActionWithArgs)action).CreateArgObject();
            var node = new ValueNode("args");
            for (int i = 0; i < pairs.Length; i += 2)
                node.SetValue((string)pairs[i], pairs[i + 1]);
            ((IVCDeserializable)args).LoadFrom(node);
            return args;
        }

        [Fact]
        public void AdjustingFillsTheCommercialBlockToTheBatchSizeAndShiftsTheNextBlock()
        {
            var action = Action("ScheduledTasks", "AdjustCommercialBlkSizes");

            action.Do(null, Args(action, "BatchName", "Ads", "BatchSchedules", "Sales", "MainSchedule", "Main", "Desc", "Adjust",
                "FillCommBlkWithItems", true, "FillMediaType", (int)MediaType.eCommercials, "ModifyBlockPlanSizes", true, "DaysAhead", 0));

            var blocks = Blocks("Main");
            Assert.Equal(180000, blocks[0].Size);
            Assert.Contains(blocks[0].Items, e => e.Name.StartsWith("PAUSE") && e.PlanSize == 30000 && e.Type == MediaType.eCommercials);
            Assert.Equal(new[] { 36180000, 3420000 }, new[] { blocks[1].Time, blocks[1].Size });
        }

        [Fact]
        public void TsrImportRefusesADayThatHasItsSpotsAlready()
        {
            Day("Main", "block Time=10:00:00 Size=00:03:00 Type=Commercial", "elem Type=Commercial Name=Spot IntegrationPosType=TSR IntegrationPosId=7");
            var action = Action("ScheduledTasks", "TSRScheduleImportAction");

            var ex = Assert.Throws<ActionResultException>(() => action.Do(null, Args(action, "D2ScheduleId", "Main", "DayOffset", 0)));

            Assert.Equal(ActionResult.Error, ex.Result);
            Assert.Contains("already has TSR spots", ex.Message);
        }

        /// <summary>
        /// The block handler is licensed; the host has no licence, so the handler refuses and the
        /// block stays as it was. It runs as the schedule editor runs a handler: Do where CanDo agrees.
        /// </summary>
        [Fact]
        public void BlockHandlerIsRefusedWithoutALicence()
        {
            var action = Action("ScheduleEditorExtender", "BlockHandler");
            var settings = (IdJingleSubstSettings)((IActionWithArgs)action).CreateArgObject();
            settings.LeaveChangedElement = false;
            settings.ReplaceElementsList.Add(new IdJingleSubstSettings.ReplaceElementMap { OldElementType = MediaType.eJingles, OldElementGroup = "IDs", NewElementType = MediaType.eJingles, NewElementGroup = "New IDs" });

            var before = Blocks("Main")[1].Items.Select(e => e.Name).ToList();
            using (var target = HostScheduleTarget.Parse("Main " + _today + " 10:30:00"))
                if (action.CanDo(target, settings))
                    action.Do(target, settings);
            Assert.Equal(before, Blocks("Main")[1].Items.Select(e => e.Name));
        }

        [Fact]
        public void AnnounceIsAddedToTheBlockWithTheNextNumber()
        {
            var action = Action("Schedule.ItemContextMenu", "OpenAddAnnounceAction");

            using (var target = HostScheduleTarget.Parse("Main " + _today + " 10:00:00"))
            {
                Assert.True(action.CanDo(target, null));
                action.Do(target, null);
            }

            var added = Blocks("Main")[0].Items.Last();
            Assert.Equal("Announce 4", added.Name);
            Assert.Equal((PhonoTypes)10, added.PhonoType);
        }
    }
}
