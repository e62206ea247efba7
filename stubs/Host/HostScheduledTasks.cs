// Stand-in for the native host's part in scheduled tasks: the SYSTEM folder beside the program
// that keeps the scheduler's state files, and the automated report (062), whose work the host
// did: a report of the days of the schedule folders it serves, as TXT or JSON, in the chosen
// encoding, written to the path mask and sent by e-mail when asked. Playback logs are not kept
// here; the filter and template lists have one plain entry each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Web.Script.Serialization;
using CommonHandlers.EmailSender;
using Solrovan;
using Solrovan.AirSchedule;
using Solrovan.Plugins.ScheduledTasks;

namespace Host
{
    public static class HostScheduledTasks
    {
        public static void Install(PluginHost host)
        {
            Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SYSTEM"));
            Solrovan.Plugins.ScheduledTasks.AutomatedReport.GetFilterNames = () => new List<string> { "All" };
            Solrovan.Plugins.ScheduledTasks.AutomatedReport.GetTemplateNames = () => new List<string> { "Plain" };
            Solrovan.Plugins.ScheduledTasks.AutomatedReport.GenerateReport = GenerateReport;
        }

        /// <summary>
        /// Days from ReportTimeShift days back, ReportTimeLength days long, of each source folder
        /// that is one of the schedule folders served.
        /// </summary>
        public static void GenerateReport(AutomatedReportArgs args)
        {
            if (args.ReportSource != AutomatedReportArgs.ReportSources.Schedules)
                throw new ActionResultException("The host keeps no playback logs; only schedule reports can be made.");
            var folders = ScheduleManager.GetScheduleFolders(false);
            var first = DateTime.Today.AddDays(-args.ReportTimeShift);
            var days = new List<KeyValuePair<IScheduleFolder, DateTime>>();
            foreach (var dir in args.SourceDirectories)
            {
                var folder = folders.FirstOrDefault(f => SamePath(f, dir));
                if (folder == null)
                    throw new ActionResultException("\"" + dir + "\" is not a schedule folder.");
                for (int i = 0; i < args.ReportTimeLength; i++)
                    days.Add(new KeyValuePair<IScheduleFolder, DateTime>(folder, first.AddDays(i)));
            }

            var report = new StringBuilder();
            var json = new JavaScriptSerializer();
            if (args.ReportFileType == AutomatedReportArgs.ReportFileTypes.JsonFile)
                report.Append("[");
            foreach (var day in days)
            {
                using (var schedule = day.Key.OpenSchedule(day.Value))
                {
                    if (args.ReportFileType == AutomatedReportArgs.ReportFileTypes.JsonFile)
                    {
                        if (report.Length > 1)
                            report.Append(",");
                        report.AppendFormat("{{\"Schedule\":{0},\"Date\":{1},\"Blocks\":{2}}}", json.Serialize(day.Key.Name), json.Serialize(day.Value.ToString("yyyy-MM-dd")), schedule.GetAsJSON());
                    }
                    else
                    {
                        string text = Path.GetTempFileName();
                        schedule.SaveAsTXT(text);
                        report.AppendLine("# " + day.Key.Name + " " + day.Value.ToString("yyyy-MM-dd"));
                        report.Append(File.ReadAllText(text));
                        File.Delete(text);
                    }
                }
            }
            if (args.ReportFileType == AutomatedReportArgs.ReportFileTypes.JsonFile)
                report.Append("]");

            string path = AutomatedReportArgs.FormatPathMask(args.PathMask);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, report.ToString(), EncodingOf(args.ReportEncoding));
            if (args.SendReportByEmail && !string.IsNullOrEmpty(args.DestinationEmail))
                EmailSenderExtender.Queue(SolrovanEnvironment.EmailSenderImpl, args.DestinationEmail, Path.GetFileName(path), "", new Attachment(path));
        }

        private static bool SamePath(IScheduleFolder folder, string dir)
        {
            var full = (folder as HostScheduleFolder)?.FullPath ?? folder.Path;
            return string.Equals(Path.GetFullPath(full).TrimEnd(Path.DirectorySeparatorChar), Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase);
        }

        public static Encoding EncodingOf(AutomatedReportArgs.ReportEncodings encoding)
        {
            switch (encoding)
            {
                case AutomatedReportArgs.ReportEncodings.Utf8: return new UTF8Encoding(false);
                case AutomatedReportArgs.ReportEncodings.Utf8Bom: return new UTF8Encoding(true);
                case AutomatedReportArgs.ReportEncodings.Utf16: return new UnicodeEncoding(false, false);
                case AutomatedReportArgs.ReportEncodings.Utf16Bom: return new UnicodeEncoding(false, true);
                case AutomatedReportArgs.ReportEncodings.Windows1251: return Encoding.GetEncoding(1251);
                case AutomatedReportArgs.ReportEncodings.Windows1252: return Encoding.GetEncoding(1252);
                default: return Encoding.Default;
            }
        }
    }
}
