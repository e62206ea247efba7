/*
 * Runs one BPM synchronization pass. It pushes users, merges covenantees and their organizations,
 * sends changed media plans in batches, uploads their generated reports and finally stores a
 * modification watermark for incremental runs. ReportsPreparator builds report files on worker
 * threads while media plans are still being sent, and this class consumes them one at a time.
 * Every step checks the progress callback for cancellation and returns early. Failures are logged
 * and recorded in State instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Linq;
using BPMIntegrationPlugin.Properties;
using BPMIntegrationPlugin.Models;
using Solrovan.Actions;
using Solrovan.Sys;
using D3API.Common.Helpers;
using MediaPlanner.ObjectModel;
using System.IO;

namespace BPMIntegrationPlugin
{
    internal class LogicLayer
    {
        /// <summary>
        /// The factory builds a fresh, initialized DataLayer on each call. It is used once here for
        /// the main thread and passed to ReportsPreparator, whose worker threads each call it for
        /// their own instance. The client is initialized before any data layer is created.
        /// </summary>
        public static async Task<LogicLayer> BuildInstance(IProgressCallback callback, IntegrationSettings integration_settings, string db_connection_string)
        {
            D2LogStream log_stream = new D2LogStream(DebugLog.Implementation, "BPMIntegrationPlugin");
            log_stream.Info("Sync preparing");
            Func<DataLayer> data_layer_factory = () => { return new DataLayer(log_stream, callback, integration_settings).Init(db_connection_string); };
            BPMOnlineClient client = await new BPMOnlineClient(log_stream, integration_settings).Init();
            DataLayer data_layer = data_layer_factory(); //one more data_layer for mainthread
            ReportsPreparator reports_preparator = new ReportsPreparator(data_layer_factory, log_stream, callback);
            return new LogicLayer(data_layer, reports_preparator, client, log_stream, callback, integration_settings);
        }

        /// <summary>
        /// Starts true and is cleared by any failed step, failed report upload or leftover failed
        /// report; the plugin action throws when it ends false.
        /// </summary>
        public bool State = true;

        private LogicLayer(DataLayer data_layer, ReportsPreparator reports_preparator, BPMOnlineClient client, D2LogStream log_stream, IProgressCallback callback, IntegrationSettings integration_settings)
        {
            _dataLayer = data_layer;
            _reportsPreparator = reports_preparator;
            _client = client;
            _logStream = log_stream;
            _callback = callback;
            _integrationSettings = integration_settings;
        }

        /// <summary>
        /// A users failure is caught separately so the remaining steps still run, while a failure
        /// in any later step skips the steps after it. The preparator is stopped and unsent report
        /// files are deleted in every case, because that call sits outside both try blocks.
        /// </summary>
        public async Task DoIntegration()
        {
            _logStream.Info("Sync started");
            try
            {
                await SyncUsers();
            }
            catch (Exception e)
            {
                State = false;
                _logStream.Log("Error", "Error {0}", new object[]{e.GetExpandedException()});
                _logStream.Error("Sync users failed", "Sync users failed. For more details - see log");
            }
            try
            {
                await SyncCovenanties();
                var updated_media_plans = await SyncMediaplans();
                // The count only feeds a log line; reports are pulled from the preparator until
                // its queues are drained.
                await SyncReports(updated_media_plans.Count);
                // Runs after SyncReports so that uploads that failed there are already in
                // FailedReports and can hold the watermark back.
                UpdateTimestamp(updated_media_plans);
                _logStream.Info(_callback.IsCancelled() ? "Sync canceled" : "Sync ended");
            }
            catch (Exception e)
            {
                State = false;
                _logStream.Log("Error", "Error {0}", new object[]{e.GetExpandedException()});
                _logStream.Error("Sync aborted", "Sync aborted. See log for more details/");
            }

            _reportsPreparator.CancelAndJoin(this._dataLayer);
        }

        private async Task SyncUsers()
        {
            if (_callback.IsCancelled())
            {
                return;
            }
            Stopwatch sw = Stopwatch.StartNew();

            _logStream.Info("Sync users");
            await _client.SendUsers(_dataLayer.GetUsers());
            _logStream.Log("Sync users", "Time {0}", new object[]{sw.Elapsed.ToString()});
        }

        /// <summary>
        /// Matches each BPM covenantee to a local one by ID number, and each legal person nested in
        /// them to a local organization by name. Unmatched entries get new unsaved objects. Matched
        /// covenantees are written back as updates, while new covenantees and new organizations are
        /// added, covenantees first. Organizations that already exist locally are not updated.
        /// </summary>
        private async Task SyncCovenanties()
        {
            if (_callback.IsCancelled())
            {
                return;
            }
            Stopwatch sw = Stopwatch.StartNew();

            _logStream.Info("Sync covenanties");
            List<Covenantee> internal_covenanties = _dataLayer.GetCovenanties();
            List<Organization> internal_organizations = _dataLayer.GetOrganizatios();
            var external_covenanties = await _client.GetCovenanties();
            var external_organizations = external_covenanties.SelectMany(x => x.LegalPersons).ToList();

            List<Tuple<ImportCovenantee, Covenantee>> covenantee_map = external_covenanties
                .Select(covenantee => new Tuple<ImportCovenantee, Covenantee> (covenantee, FindCovenantee(internal_covenanties, covenantee))).ToList();
            List< Tuple<LegalPerson, Organization>> organization_map = external_organizations
                .Select(organization => new Tuple<LegalPerson, Organization> (organization, FindOrganization(internal_organizations, covenantee_map, organization))).ToList();

            var new_covenanties = covenantee_map.Select(x => x.Item2).Where(x => x.IsNew()).ToList();
            var exist_covenanties = covenantee_map.Select(x => x.Item2).Where(x => !x.IsNew()).ToList();
            var new_organizations = organization_map.Select(x => x.Item2).Where(x => x.IsNew()).ToList();

            _dataLayer.AddCovenanties(new_covenanties);
            _dataLayer.UpdateCovenanties(exist_covenanties);
            _dataLayer.AddOrganizations(new_organizations);

            _logStream.Log("Sync covenanties", "Time {0}", new object[]{sw.Elapsed.ToString()});
        }

        /// <summary>
        /// The local name match ignores case. A new organization is attached to the local
        /// covenantee mapped to the first BPM covenantee whose legal persons include exactly the
        /// same name, and that covenantee may itself be newly created.
        /// </summary>
        private static Organization FindOrganization(List<Organization> internal_organizations, List<Tuple<ImportCovenantee, Covenantee> > map, LegalPerson organization)
        {
            var find_organization = new Func<Organization, bool>((Organization org) =>
                org.Name.Equals(organization.Name, StringComparison.InvariantCultureIgnoreCase));
            Organization result = internal_organizations.FirstOrDefault(find_organization);
            if (result == null)
            {
                result = new Organization();
                result.Name = organization.Name;
                result.LastSync = organization.LastSync;
                result.Covenantee = map.Find(x => x.Item1.LegalPersons.Exists(y => y.Name.Equals(organization.Name))).Item2;
            }
            return result;
        }

        /// <summary>
        /// Local covenantees without an ID number never match. A new covenantee takes the name and
        /// ID, plus a User built from the responsible manager ID.
        /// </summary>
        private static Covenantee FindCovenantee(List<Covenantee> internal_covenanties, ImportCovenantee covenantee)
        {
            var find_covenantee = new Func<Covenantee, bool>((Covenantee cov) => cov.ID_number != null && cov.ID_number.Equals(covenantee.Id, StringComparison.InvariantCultureIgnoreCase));
            Covenantee result = internal_covenanties.FirstOrDefault(find_covenantee);
            if (result == null)
            {
                result = new Covenantee();
                result.Name = covenantee.Name;
                result.ID_number = covenantee.Id;
                result.ResponsibleManager = new User(covenantee.ResponsibleManagerId);
            }
            return result;
        }

        /// <summary>
        /// Loads media plans for all local covenantees and lets the client actualize them. It then
        /// keeps only those modified after the watermark, queues their reports for background
        /// generation and sends them in pairs. A cancellation at any checkpoint returns an empty
        /// list instead of the sent plans.
        /// </summary>
        private async Task<List<ExportMediaPlan> > SyncMediaplans()
        {
            if (_callback.IsCancelled())
            {
                return new List<ExportMediaPlan> ();
            }
            _logStream.Info("Sync mediaplans", "Sync mediaplans. It may take long time.");
            Stopwatch sw = Stopwatch.StartNew();

            List<ExportMediaPlan> mediaplans = GetSyncMediaplans();
            await _client.ActualizeMediaplans(mediaplans);

            if (_callback.IsCancelled())
            {
                return new List<ExportMediaPlan> ();
            }

            List<ExportMediaPlan> send_mediaplans = FilterForSend(mediaplans);
            // Report generation starts on worker threads before the export, so reports can become
            // ready while batches are still being sent.
            _reportsPreparator.PrepareReports(send_mediaplans);

            await ExportMediaplans(send_mediaplans);

            if (_callback.IsCancelled())
            {
                return new List<ExportMediaPlan> ();
            }
            _logStream.Log("Sync mediaplans", "Time {0}", new object[]{sw.Elapsed.ToString()});
            return send_mediaplans;
        }

        private List<ExportMediaPlan> GetSyncMediaplans()
        {
            List<Covenantee> covenanties = _dataLayer.GetCovenanties();
            return _dataLayer.GetMediaplansWithoutSpots(covenanties);
        }

        private List<ExportMediaPlan> FilterForSend(List<ExportMediaPlan> mediaplans)
        {
            // With incremental integration off the cutoff is DateTime.MinValue, so every plan with
            // a later ModifyDate is sent; with it on, only plans changed after the stored
            // watermark pass.
            var modify_date = _integrationSettings.IncrementalIntegration ? _dataLayer.GetSynchronizedModifyDate() : DateTime.MinValue;
            return mediaplans.Where(x => x.ModifyDate > modify_date).ToList();
        }

        private async Task ExportMediaplans(List<ExportMediaPlan> send_mediaplans)
        {
            // Spots are filled per batch of two just before that batch is sent, not for the whole
            // list up front.
            foreach (var partition in Partition(send_mediaplans, 2))
            {
                if (_callback.IsCancelled())
                {
                    return;
                }
                _dataLayer.FillSpots(partition);
                await _client.SendMediaplans(partition);
            }
        }

        /// <summary>
        /// Yields consecutive slices of at most size items. For 5 items and size 2 the loop runs
        /// ceil(5/2.0)=3 times, giving slices of 2, 2 and 1; an empty source yields nothing. The
        /// cast to Double keeps the division from truncating.
        /// </summary>
        public static IEnumerable<List<T>> Partition<T>(IList<T> source, Int32 size)
        {
            for (int i = 0; i < Math.Ceiling(source.Count / (Double)size); i++)
            {
                yield return new List<T>(source.Skip(size * i).Take(size));
            }
        }

        /// <summary>
        /// Pulls ready reports until the preparator has none left, then reads each file and uploads
        /// it Base64-encoded with its media plan's MdbId. A failed upload clears State and marks
        /// the plan as failed instead of stopping the loop.
        /// </summary>
        private async Task SyncReports(int reports_count)
        {
            if (_callback.IsCancelled())
            {
                return;
            }
            Stopwatch sw = Stopwatch.StartNew();

            _logStream.Info("Sync reports", "Sync reports. It may take long time.");
            _logStream.Log("Sync reports", "{0} reports will send", new object[]{reports_count});

            Tuple<ExportMediaPlan, string> mp_id_report_path;
            while ((mp_id_report_path = _reportsPreparator.GetReportBlocking()) != null)
            {
                if (_callback.IsCancelled())
                {
                    return;
                }
                try
                {
                    string file = System.Convert.ToBase64String(System.IO.File.ReadAllBytes(mp_id_report_path.Item2));

                    await _client.SendMediaplanFile(
                             new ExportMediaplanFileData
                                 {
                                     File = file,
                                     Name = Path.GetFileName(mp_id_report_path.Item2),
                                     MdbId = mp_id_report_path.Item1.MdbId
                                 });
                    
                } 
                catch (Exception e)
                {
                    State = false;
                    _reportsPreparator.AddFailedReport(mp_id_report_path.Item1);
                    _logStream.Log("Error", "Error {0}", new object[]{e.GetExpandedException()});
                    _logStream.Error("Sync reports", "Sync reports. Report {0} sending failed", new object[]{mp_id_report_path.Item1});
                }

                // The local report file is deleted after both successful and failed uploads.
                _dataLayer.DeleteReportFile(mp_id_report_path);

            }

            _logStream.Log("Sync reports", "Time {0}", new object[]{sw.Elapsed.ToString()});
        }

        /// <summary>
        /// If any report failed, the watermark is set 5 seconds before the earliest failed plan's
        /// ModifyDate, so the next incremental run resends it, since it keeps only plans strictly
        /// newer. For example, a failure stamped 10:00:00 stores 09:59:55. Otherwise the watermark
        /// moves to the newest sent plan, and with nothing sent it stays unchanged.
        /// </summary>
        private void UpdateTimestamp(List<ExportMediaPlan> sended_mediaplans)
        {
            if (_callback.IsCancelled())
            {
                return;
            }
            if (_reportsPreparator.FailedReports.Any())
            {
                State = false;
                _dataLayer.SetSynchronizedModifyDate(_reportsPreparator.FailedReports.Min(x => x.ModifyDate).AddSeconds(-5));
                return;
            }
            if (sended_mediaplans.Any())
            {
                _dataLayer.SetSynchronizedModifyDate(sended_mediaplans.Max(x => x.ModifyDate));
            }
        }

        private readonly DataLayer _dataLayer;
        private readonly ReportsPreparator _reportsPreparator;
        private readonly BPMOnlineClient _client;
        private readonly D2LogStream _logStream;
        private readonly IProgressCallback _callback;
        private readonly IntegrationSettings _integrationSettings;
    }
}
