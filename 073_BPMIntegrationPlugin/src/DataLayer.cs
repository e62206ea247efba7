/*
 * Reads media plans, covenantees, organizations and users from the media planner database and
 * turns them into export models for synchronisation. Init builds one component and one database
 * accessor that every other method shares. Media plans are loaded in two passes:
 * GetMediaplansWithoutSpots produces header records per covenantee, and FillSpots reloads each
 * plan with blocks and spots and adds priced spots and discounts for every non-federal schedule.
 * The last synchronised modify date is stored as a tick string in a parameter named by the service
 * URL.
 */
using Solrovan.Sys;
using D3API.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Solrovan.Actions;
using MediaPlanner;
using MediaPlanner.DataAccess;
using MediaPlanner.ObjectModel;
using MediaPlanner.Reports;
using NetHelpers;
using BPMIntegrationPlugin.Models;

namespace BPMIntegrationPlugin
{
    internal class DataLayer
    {
        private readonly D2LogStream _logStream;
        private readonly IProgressCallback _callback;
        private readonly IntegrationSettings _integrationSettings;

        /// <summary>
        /// Both fields are null until Init runs, and each data method uses them.
        /// </summary>
        private MediaPlanDBAccessor _dbAccessor;
        private BaseMediaPlannerComponent _baseComponent;

        public DataLayer(D2LogStream log_stream, IProgressCallback callback, IntegrationSettings integration_settings)
        {
            _logStream = log_stream;
            _callback = callback;
            _integrationSettings = integration_settings;
        }

        /// <summary>
        /// The accessor and the component point at each other: the accessor gets the component,
        /// then the component is initialised with the accessor.
        /// </summary>
        public DataLayer Init(string connection_string)
        {
            _baseComponent = new BaseMediaPlannerComponent(false);

            _dbAccessor = new MediaPlanDBAccessor { ConnectionString = connection_string, Component = _baseComponent };
            _baseComponent.Init(_dbAccessor);

            return this;
        }

        /// <summary>
        /// Produces records without spots or discounts; FillSpots adds those later to the same
        /// objects.
        /// </summary>
        public List<ExportMediaPlan> GetMediaplansWithoutSpots(List<Covenantee> covenanties)
        {
            var sw = Stopwatch.StartNew();
            const string infobox = "Sync mediaplans";

            var result = new List<ExportMediaPlan>();
            foreach (var covenantee in covenanties)
            {
                foreach (var mp in _dbAccessor.GetMediaPlans(covenantee))
                {
                    var exportMediaplan = new ExportMediaPlan();
                    // Guid.Parse throws if ID_number is non-empty but not in GUID format; an empty
                    // value leaves CovenanteeId at its default.
                    if (!string.IsNullOrEmpty(covenantee.ID_number))
                    {
                        exportMediaplan.CovenanteeId = Guid.Parse(covenantee.ID_number);
                    }

                    exportMediaplan.MdbId = mp.Id;
                    exportMediaplan.Title = mp.Name;
                    exportMediaplan.Status = (int) mp.Status;
                    exportMediaplan.BeginDate = mp.BeginDate;
                    exportMediaplan.EndDate = mp.EndDate;
                    exportMediaplan.ModifyDate = mp.ModifyDate;

                    result.Add(exportMediaplan);
                }
            }

            _logStream.Log(infobox, "Selecting mediaplans time {0} all mediaplans {1}", sw.Elapsed, result.Count);

            return result;
        }

        public void FillSpots(List<ExportMediaPlan> mediaplans)
        {
            var sw = Stopwatch.StartNew();
            // Maps a spot's placement method to the base discount that is allowed for non-bonus
            // spots. Default and One map to Undefined.
            var discounts =
                new Dictionary<TrailerPlacementMethod, BaseDiscounts>()
                {
                    {TrailerPlacementMethod.TwoSpliceInBlockEverywhere, BaseDiscounts.JingleTop},
                    {TrailerPlacementMethod.TwoSpliceInProgram, BaseDiscounts.JingleLastInProgramTop},
                    {TrailerPlacementMethod.TwoSpliceInProgramEverywhere, BaseDiscounts.JingleOnlyInTV},
                    {TrailerPlacementMethod.TwoSpliceOnlyInNYC, BaseDiscounts.JingleOnlyInBrightHous},
                    {TrailerPlacementMethod.Default, BaseDiscounts.Undefined},
                    {TrailerPlacementMethod.One, BaseDiscounts.Undefined},
                };
            foreach (var exportMediaplan in mediaplans)
            {
                // Cancellation is checked before and after the database load, because loading
                // blocks and spots is the slow step. Plans already filled stay filled.
                if (_callback.IsCancelled())
                { return; }

                var mp = _dbAccessor.GetMediaPlan(exportMediaplan.MdbId, includeBlocksAndSpots: true);

                if (_callback.IsCancelled())
                { return; }

                // A plan that no longer loads keeps the header data from the first pass and
                // receives no Spots or Discounts lists.
                if (mp == null) { continue; }

                exportMediaplan.MdbId = mp.Id;
                exportMediaplan.Title = mp.Name;
                exportMediaplan.ModifyDate = mp.ModifyDate;
                exportMediaplan.Spots = new List<ExportSpot>();
                exportMediaplan.Discounts = new List<ExportDiscount>();

                // The grid view is restricted to the plan's current version, so the blocks and
                // costs reflect only that version.
                var mediaGrid = new MediaGrid(_baseComponent, mp.Network);
                var gridView = MediaGridView.Build(mediaGrid, mp, null, mp.BeginDate, mp.EndDate);
                gridView.MediaGridViewType = MediaGridView.MediaGridType.MediaGridViewTypeResult;
                gridView.CurrentVersion = mp.Version;
                gridView.SetVersionRange(mp.Version, mp.Version);
                var tarification = new Tariffication(_baseComponent) { MediaPlan = mp, MediaGridView = gridView };

                // Plans without schedule items fall back to their single Schedule, so the loop
                // below always runs at least once.
                var schedules = new List<Schedule>(mp.ScheduleItems);
                if (schedules.Count == 0)
                {
                    schedules.Add(mp.Schedule);
                }

                foreach (var schedule in schedules)
                {
                    if (schedule.IsFederalSchedule) { continue; }

                    // Setting the schedule on both the plan and the tariffication makes discounts
                    // and costs below refer to this region.
                    mp.Schedule = schedule;
                    tarification.Schedule = schedule;

                    // Only enabled discounts can apply to spots, but the plan-level export lists
                    // every discount, each tagged with this schedule's name as Region.
                    var mediaplanDiscounts = tarification.Discounts.Where(x => x.Enabled).ToList();
                    exportMediaplan.Discounts.AddRange(tarification.Discounts.Select(x => new ExportDiscount
                    {
                        Title = x.Name,
                        Type = x.ApplyType.GetDisplayName(),
                        Value = x.Value,
                        Enabled = x.Enabled,
                        Combination = x.Discount.DiscountCombinationType.GetDisplayName(),
                        Region = schedule.Name
                    }));

                    foreach (var blockList in mediaGrid.Blocks.Values)
                    {
                        foreach (GridBlock gridBlock in blockList)
                        {
                            if(gridBlock == null) { continue; }
                            // Accumulates the durations of matched spots inside the block, so each
                            // spot's air time is its offset from the block start; e.g. a 10:00
                            // block with 20 s and 30 s spots gives 10:00:00 and 10:00:20.
                            var airTime = new TimeSpan();

                            foreach (var spotInfo in gridBlock.Phonograms)
                            {
                                // Keeps only phonograms of this plan at its current version,
                                // because a block can hold spots from other plans or versions.
                                if (spotInfo.Version == mp.Version && spotInfo.Value.MediaPlan.Id == mp.Id)
                                {
                                    var airDuration = TimeSpan.FromSeconds(spotInfo.Value.Duration);
                                    var exportSpot = new ExportSpot
                                    {
                                        Region = schedule.Name,
                                        SpotTitle = spotInfo.Value.Text,
                                        AirTime = gridBlock.DateTime + airTime,
                                        AirDuration = airDuration,
                                        SpotType = spotInfo.Value.Type.Name
                                    };

                                    var spotCost = tarification.GetSeparateSpotCost(gridBlock, spotInfo.Id);
                                    // A missing per-schedule Bonus value counts as not a bonus.
                                    var bonus = spotInfo[schedule.Id].Bonus ?? false;

                                    exportSpot.ValueBeforeDiscounts = spotCost.Cost;
                                    exportSpot.ValueAfterDiscounts = spotCost.FinalCost;
                                    airTime = airTime + airDuration;

                                    var spotDiscounts = new List<UsedDiscount>(mediaplanDiscounts);

                                    // Discounts without a BaseDiscountID are never removed. For a
                                    // non-bonus spot, the except-all-trailer discount is dropped,
                                    // and of the remaining linked discounts only the one matching
                                    // the spot's placement survives.
                                    if (!bonus)
                                    {
                                        spotDiscounts.RemoveAll(x => x.Discount.Type.BaseDiscountID.HasValue && x.Discount.Type.BaseDiscountID.Value == (int)BaseDiscounts.ExceptAllTrailerDiscounts);

                                        // The indexer throws KeyNotFoundException for a placement
                                        // value that is not in the map.
                                        var current_discount =discounts[spotInfo[schedule.Id].Placement];
                                        spotDiscounts.RemoveAll(x => x.Discount.Type.BaseDiscountID.HasValue && ((int)current_discount != x.Discount.Type.BaseDiscountID.Value));
                                    }
                                    else
                                    {
                                        // For a bonus spot, the only linked discount kept is the
                                        // except-all-trailer one.
                                        spotDiscounts.RemoveAll(x => x.Discount.Type.BaseDiscountID.HasValue && (x.Discount.Type.BaseDiscountID.Value != (int)BaseDiscounts.ExceptAllTrailerDiscounts));
                                    }

                                    exportSpot.Discounts = spotDiscounts.Select(y => new ExportDiscount { Title = y.Name, Value = y.Value }).ToList();

                                    exportMediaplan.Spots.Add(exportSpot);
                                }
                            }
                        }
                    }
                }
            }

            _logStream.Log("Sync mediaplans", "Selecting spots time {0} Added or updated {1} mediaplans", sw.Elapsed, mediaplans.Count);
        }

        public List<Covenantee> GetCovenanties()
        {
            // The filter string limits the query to covenantees with a non-null ID_NUMBER.
            var covenantees = _dbAccessor.GetCovenantees("ID_NUMBER is not null");
            _logStream.Log("Sync covenanties", "Selected {0} covenanties", covenantees.Count);

            return covenantees;
        }

        public void AddCovenanties(List<Covenantee> covenanties)
        {
            foreach (var covenantee in covenanties)
            {
                _dbAccessor.AddCovenantee(covenantee);
            }

            _logStream.Log("Sync covenanties", "Added {0} covenanties", covenanties.Count);
        }

        public void UpdateCovenanties(List<Covenantee> covenanties)
        {
            foreach (var covenantee in covenanties)
            {
                _dbAccessor.UpdateCovenantee(covenantee);
            }

            _logStream.Log("Sync covenanties", "Updated {0} covenanties", covenanties.Count);
        }

        public List<Organization> GetOrganizatios()
        {
            var organizations = _dbAccessor.GetSimpleOrganizations();
            _logStream.Log("Sync covenanties", "Selected {0} organizations", organizations.Count);

            return organizations;
        }

        public void AddOrganizations(List<Organization> organiozations)
        {
            foreach (var org in organiozations)
            {
                _dbAccessor.AddOrganization(org);
            }

            _logStream.Log("Sync organizations", "Added {0} organizations", organiozations.Count);
        }

        /// <summary>
        /// Writes an Excel media plan report for the given plan id into the temp folder and returns
        /// the generated file name through the helper's out parameter.
        /// </summary>
        public string CreateMediaplanReport(int id)
        {
            // These settings are changed on the shared component, so they remain in effect for
            // later use of it.
            _baseComponent.Settings.AutoOpenReport = false;
            _baseComponent.Settings.ReportCatalog = Path.GetTempPath();

            var mp_report = new MediaPlanReport(_baseComponent, id)
            {
                HideEmptyCells = false,
                HideEmptyRows = false,
                ShowDiscounts = true,
                ShowRollInfo = true
            };

            var params_connector = new ReportSettings()
            {
                Component = _baseComponent,
                ReportType = ReportTypes.MediaPlanExcel,
                ReportParams = mp_report,
                ReportName = string.Empty,
                ShowReportView = false,
            };

            var report_filename = string.Empty;

            ReportHelper.GenerateReport(params_connector, out report_filename);

            return report_filename;
        }

        /// <summary>
        /// A delete failure is logged and swallowed, so one report file that cannot be deleted does
        /// not stop the caller. Item2 holds the path and Item1 identifies the plan in the log.
        /// </summary>
        public void DeleteReportFile(Tuple<ExportMediaPlan, string> result)
        {
            try
            {
                File.Delete(result.Item2);
            }
            catch (Exception e)
            {
                _logStream.Log("Error", "Error {0}", e.GetExpandedException());
                _logStream.Error("Sync reports", "Sync reports. Delete report {0} failed",result.Item1);
            }
        }

        public List<ExportUser> GetUsers()
        {
            return _dbAccessor.GetUsers().Select(x => new ExportUser
            {
                Id = x.Id,
                Name = x.FullName
            }).ToList();
        }

        /// <summary>
        /// The parameter is keyed by the service URL, so each service keeps its own last
        /// synchronised modify date.
        /// </summary>
        public DateTime GetSynchronizedModifyDate()
        {
            var paramater = _dbAccessor.GetSolrovanParameter(_integrationSettings.ConnectionString);
            if (paramater != null)
            {
                // The value is stored as DateTime ticks in decimal text.
                return new DateTime(long.Parse(paramater.Value));
            }

            // The first call stores DateTime.MinValue, which is 0 ticks, and returns it, so an
            // initial run treats every plan as modified.
            paramater = new SolrovanParameter
            {
                Name = _integrationSettings.ConnectionString,
                Value = DateTime.MinValue.Ticks.ToString()
            };

            _dbAccessor.AddSolrovanParameter(paramater);

            return new DateTime(long.Parse(paramater.Value));
        }

        /// <summary>
        /// Overwrites the parameter record by name; GetSynchronizedModifyDate creates that record
        /// the first time it runs.
        /// </summary>
        public void SetSynchronizedModifyDate(DateTime time)
        {
            _dbAccessor.UpdateSolrovanParameter(new SolrovanParameter
            {
                Name = _integrationSettings.ConnectionString,
                Value = time.Ticks.ToString()
            });
            _logStream.Log("Sync mediaplans", "ModifyDate {0} saved", time);
        }
    }
}
