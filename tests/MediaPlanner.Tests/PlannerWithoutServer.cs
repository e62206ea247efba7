using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Host;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// The planner of samples/media-planner.cfg with an MDB string whose server does not answer
    /// (a closed port on 127.0.0.1): its window refuses to start, but it keeps its data accessor,
    /// whose reads find nothing, and its default settings. The test's plans, spots and grid blocks
    /// are made in memory, as the accessor would make them from the mp_* tables.
    /// </summary>
    internal sealed class PlannerWithoutServer : IDisposable
    {
        public static readonly string Samples = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "samples"));

        public readonly PluginHost Host = new PluginHost();
        public readonly MediaPlannerControl Planner;
        private readonly Form page = new Form();

        public PlannerWithoutServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var lines = File.ReadAllLines(Path.Combine(Samples, "media-planner.cfg")).ToList();
            lines.Insert(0, $"database MDB \"Data Source=127.0.0.1,{port};Initial Catalog=MDB;Integrated Security=True;Connect Timeout=1\"");
            Host.Start(lines);
            Planner = Host.Plugins.Select(p => p.Plugin).OfType<MediaPlannerControl>().Single();
            AnswerMessageBoxes(() => Planner.CreateChildWnd(page));
        }

        /// <summary>
        /// Runs the action while a timer reads and answers (first button) each message box shown,
        /// then waits (up to 30 s) until at least the given number of boxes have been answered.
        /// </summary>
        public static List<string> AnswerMessageBoxes(Action action, int count = 0)
        {
            var told = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                    if (box == null)
                        return;
                    told.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                    box.Controls.OfType<Button>().First().PerformClick();
                };
                timer.Start();
                action();
                var until = DateTime.Now.AddSeconds(30);
                while (told.Count < count && DateTime.Now < until)
                    Application.DoEvents();
            }
            return told;
        }

        public MediaPlan NewPlan(int id, Network network, Schedule schedule, DateTime begin, DateTime end)
        {
            return new MediaPlan(Planner.DataAccessor, id, false)
            {
                Name = "Plan " + id,
                Network = network,
                Schedule = schedule,
                BeginDate = begin,
                EndDate = end,
                Status = MediaPlanStatus.Approved,
                Covenantee = new Covenantee(id) { Name = "Client " + id }
            };
        }

        /// <summary>
        /// A spot of the plan: one audio file of the given length in seconds.
        /// </summary>
        public Phonogram NewSpot(MediaPlan plan, short number, int seconds, string file)
        {
            var spot = new Phonogram(Planner) { MediaPlan = plan, PlanNumber = number, Id = number, Type = new SpotShowType(1, 1, "Spot") };
            spot.InnerPhonograms.Add(null, null, new ExternalPhonogram(100 + number) { Name = "Spot " + number, FileName = file, PlannedDuration = seconds });
            return spot;
        }

        /// <summary>
        /// The grid block of a day at the hour, with the spots placed in it (version 1).
        /// </summary>
        public static GridBlock NewBlock(int id, DateTime day, int hour, int seconds, params Phonogram[] spots)
        {
            var block = new GridBlock(id) { Date = day, Hour = hour, Duration = seconds * 1000, Type = GridBlockType.Advertisement, Name = "Block " + id };
            foreach (var spot in spots)
            {
                // Saved positions, as loaded from mp_positions, have ids of their own.
                int number = block.Phonograms.GetNewNumber();
                block.Phonograms.Add(new ReferenceSet<Phonogram>.ReferenceItem(spot, id * 100 + number, block.Id, block.DayOffset, number) { Version = 1 });
            }
            return block;
        }

        /// <summary>
        /// The network's media grid with the given blocks as its days' blocks.
        /// </summary>
        public MediaGrid NewGrid(Network network, Schedule schedule, params GridBlock[] blocks)
        {
            var grid = Planner.GetMediaGrid(network);
            grid.Schedule = schedule;
            foreach (var day in blocks.GroupBy(b => b.Date))
                grid.Blocks[day.Key] = new GridBlockList(day.OrderBy(b => b.DayOffset), day.Key);
            return grid;
        }

        /// <summary>
        /// The plan's view of the grid as the media plan window builds it: the plan's version,
        /// the attributes whose conflicts the settings check, advertisement blocks shown.
        /// </summary>
        public MediaGridView NewView(MediaGrid grid, MediaPlan plan, IMediaPlanEditor editor)
        {
            var view = MediaGridView.Build(grid, plan, editor, plan.BeginDate, plan.EndDate);
            view.MediaGridViewType = MediaGridView.MediaGridType.MediaplanGrid;
            if (Planner.Settings.UserAttributeSettings != null)
                view.AddCheckedAttributesIds(Planner.Settings.UserAttributeSettings.Where(x => x.CheckConflicts).Select(x => x.AttributeId));
            view.Filters.Add(GridBlockType.Advertisement);
            view.CurrentVersion = plan.Version;
            view.SetVersionRange(plan.Version, plan.Version);
            return view;
        }

        public void Dispose()
        {
            // The planner's alerts window stays until its user closes it.
            foreach (var alerts in Application.OpenForms.OfType<Forms.AlertForm>().ToList())
                alerts.Close();
            Planner.Shutdown();
            page.Dispose();
            Host.Dispose();
        }
    }
}
