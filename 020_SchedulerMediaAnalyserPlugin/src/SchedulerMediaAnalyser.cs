/*
 * Runs as a scheduled task that checks the audio of one media file per run. The host gets a single
 * action whose argument object is a fresh ConfigurationArgs. When the action fires, AnalyzeItems
 * pairs each settings object with a newly created detector and queries the database for the oldest
 * file in the chosen categories that has no check stamped with its current ModifyFT. It streams
 * that file's samples through every detector into one DmDetectResult and saves the outcome on the
 * element. The extension point and a shared extender set are static, created on first use and
 * released in OnShutdown.
 */
using System;
using System.Collections.Generic;
using Solrovan;
using Solrovan.Plugins;
using NetHelpers.Localized;
using Solrovan.Helpers;
using D3API.Common.Plugin;
using Solrovan.Actions;
using System.Linq;
using D3API.Common.Action;
using SchedulerMediaAnalyser.Plugin.Properties;
using System.Data.SqlClient;
using System.Data;
using D3API.Common;
using Solrovan.SolrovanMedia;

using Solrovan.Sys;

namespace SchedulerMediaAnalyser.Plugin
{
    [Extender("ScheduledTasks")]
    [LocalizedDisplayName("ComponentTitle", typeof(Properties.Resources))]
    [LocalizedDescription("AudioQualityControlDescription", typeof(Properties.Resources))]
    [LocalizedCategory("txt_Category_Task_automation", typeof(D3API.Common.Properties.Resources))]
    [LocalizedHelpURI("HelpUri", typeof(Properties.Resources))]
    [ResourceImageAttribute("AudioFile", typeof(Properties.Resources))]
    public class SchedulerMediaAnalyser : BasePlugin, IActionExtender
    {
        #region Fields
        /// <summary>
        /// Created on first request and then reused, so every object the host asks about gets the
        /// same single action.
        /// </summary>
        IEnumerable<IAction> _actionsFor = null;
        const string _mainProperty = "Main";
        const string _singnalDetectProperty = "SignalDetect";
        
        static IExtensionPoint _extPoint = null;
        static IExtenderSet _extenders = null;

        /// <summary>
        /// Set in OnCreate; each run opens a new connection with it.
        /// </summary>
        string ConnectionString = null;
        #endregion

        public IEnumerable<IAction> GetActionsFor(object any_object)
        {
            if (_actionsFor == null)
            {
                IAction actionToTest = new DelegateAction(null, AnalyzeItems, GetClonedItems, "SchedulerMediaAnalyser", Properties.Resources.AudioQualityControl, Properties.Resources.AudioQualityControlDescription);
                _actionsFor = new IAction[] { actionToTest };
            }
            return _actionsFor;
        }

        static IExtensionPoint ExtPoint
        {
            get
            {
                if (_extPoint == null)
                {
                    // Defines the SignalDetect point for IDmSampleDetector once; later reads reuse
                    // it until OnShutdown clears it.
                    _extPoint = SolrovanEnvironment.PluginManagerImpl.DefineExtensionPoint(_singnalDetectProperty, typeof(IDmSampleDetector));
                }
                return _extPoint;
            }
        }

        internal static IExtenderSet Extenders
        {
            get
            {
                // This shared set, named Main, serves only to look up analyzers and their settings
                // types, as in ConfigurationArgs.LoadFrom. Each run creates its own set.
                if (_extenders == null)
                    _extenders = ExtPoint.CreateExtenders(_mainProperty);
                return _extenders;
            }
        }

        #region Make SQL command for detect audiofiles
        //get file which don't have reflection tag or analyze was finished with modified file
        string sqlQuery = @"SELECT TOP 1 ph.id
                                   FROM ATTRIB_VALS AS attr_vals
                                   INNER JOIN PH_TO_ATTRVALS AS ph_to_attr 
	                                   ON attr_vals.id = ph_to_attr.attrval_id
                                   INNER JOIN PH AS ph
	                                   ON ph.id = ph_to_attr.ph_id
                                   WHERE attr_vals.attr_id = 1 
                                       AND attr_vals.Deleted = 0 AND ph.Deleted = 0
                                       AND {0}
	                                   AND NOT EXISTS 
                                       ( 
	                                   SELECT *
	                                   FROM ph_val_reflection as reflection 
	                                   WHERE reflection.ph_id = ph_to_attr.ph_id 
                                            AND (
                                                reflection.name = 'DbReflection\AudioCheck\ModifyFT' AND reflection.val_int64 = ph.ModifyFT
                                                )
                                       )
			                      ORDER BY ph.ModifyDate ASC";   
        #endregion

        /// <summary>
        /// The query's {0} is replaced with ConfigurationArgs.QueryCondition. Its NOT EXISTS clause
        /// skips any file whose DbReflection\AudioCheck\ModifyFT value equals the file's ModifyFT,
        /// and that is the path DmDetectResult.SaveResult writes to. Ordering by ModifyDate picks
        /// the oldest remaining file.
        /// </summary>
        void AnalyzeItems(IAction action, object target, object arguments)
        {
            ConfigurationArgs configArgs = (ConfigurationArgs)arguments;
            // A run needs at least one analyzer settings entry and one category; otherwise it logs
            // and stops.
            if (!configArgs.SettingObjects.Any() || !configArgs.CategoriesList.Any())
            {
                DigiException.AssertAndLog("Source categories not be a null or analyzers list is empty");
                return;
            }

            //create extenders
            var extPoint = ExtPoint;
            // A fresh set under a random GUID name gives this run its own detector instances,
            // separate from the shared Main set.
            var extenders = extPoint.CreateExtenders(Guid.NewGuid().ToString());

            //Initialize Analyzers            
            foreach (var item in configArgs.SettingObjects)
            {
                object setting = item.objSettings;                
                // Single throws unless exactly one extender's settings type has the same full name
                // as the stored settings.
                ITunable analyzer = extenders.Cast<ITunable>().Single(o => o.TunableSettings.GetType().FullName == setting.GetType().FullName);
                analyzer.TunableSettings = setting;
                // The detector is kept on the settings object so the sample loop below can reach
                // it; it is cleared again at the end of the run.
                item.ParentObject = analyzer;
            }

            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                if (connection.State != ConnectionState.Open)
                    connection.Open();

                using (var command = new SqlCommand(String.Format(sqlQuery, configArgs.QueryCondition), connection))
                {
                    DmDetectResult results = new DmDetectResult();

                    // ExecuteScalar returns null when no row matches, and Convert.ToUInt32 turns
                    // that into 0, which is read as nothing left to check.
                    uint mediaId = Convert.ToUInt32(command.ExecuteScalar());
                    bool isEmpty = mediaId == 0;
                    if (!isEmpty)
                    {
                        IMediaElem mediaGot = null;
                        try
                        {
                            mediaGot = MdbEngine.MdbGetById(mediaId);
                        }
                        catch (DigiException ex)
                        {
                            DigiException.AssertAndLog("Can not get IMediaElem by ID", ex);
                            // If the element cannot be loaded, the run ends here, before any
                            // detector starts.
                            return;
                        }

                        DebugLog.DoDbgLog(typeof(SchedulerMediaAnalyser).Name, "ControlWasStarted", String.Format("DbId: {0} ModifyFT: {1} FileName: {2}", mediaGot.DbId, mediaGot.ModifyFT, mediaGot.FileName));

                        using (IDmSampleSrc dmFile = SolrovanEnvironment.DmManagerImpl.OpenMediaFile(mediaGot.FileName))
                        {
                            //Create media sample
                            IDmSample dmSample = SolrovanEnvironment.DmManagerImpl.CreateMediaSample(dmFile.Streams);
                            // Starts at position 0 with a window of Den / Num tick units (integer
                            // division), and the same length is reapplied after every read below.
                            dmSample.AudioPosition = new DmTime(0, dmSample.AudioDuration.Ticks);
                            dmSample.AudioDuration = new DmTime(dmSample.AudioDuration.Ticks.Den / dmSample.AudioDuration.Ticks.Num, dmSample.AudioDuration.Ticks);

                            //Initialize Detectors
                            foreach (var item in configArgs.SettingObjects)
                            {
                                //initialize analuzers
                                IDmSampleDetector curDetector = (IDmSampleDetector)item.ParentObject;
                                // All detectors share one results object, so defects from every
                                // analyzer end up in the same log and pass/fail flag.
                                curDetector.Result = results;
                                curDetector.Start();
                            }

                            //detect errors and defects
                            while (dmFile.GetMediaSample(dmSample))
                            {             
                                configArgs.SettingObjects.ForEach(o => ((IDmSampleDetector)o.ParentObject).SetMediaSample(dmSample));
                                
                                //Set new position in file
                                dmSample.AudioPosition = new DmTime(dmSample.AudioPosition.Value + dmSample.AudioDuration.Value, dmSample.AudioDuration.Ticks);
                                // Advances the position by the window just read; with a window of
                                // 10 units, reads start at 0, 10, 20 and so on.
                                dmSample.AudioDuration = new DmTime(dmSample.AudioDuration.Ticks.Den / dmSample.AudioDuration.Ticks.Num, dmSample.AudioDuration.Ticks);
                            }

                            //Finish Detectors
                            configArgs.SettingObjects.ForEach(o => ((IDmSampleDetector)o.ParentObject).Stop());
                        }
                        // Results are written only after the file is closed and every detector has
                        // stopped, and the updated element is then passed to MdbInsert.
                        results.SaveResult(mediaGot);
                        MdbEngine.MdbInsert(mediaGot);
                    }
                }
            }

            //current analyzers deactivate as IDmSampleDetector
            foreach(var item in configArgs.SettingObjects)
            {
                // Detaches the per-run detectors from the settings objects before their extender
                // set is shut down.
                item.ParentObject = null;
            }

            //shutdown service extenders
            extenders.Shutdown();
        }

        ICloneable GetClonedItems(IAction action)
        {
            return new ConfigurationArgs();
        }

        protected override void OnCreate()
        {
            base.OnCreate();
            // The connection string is read once at creation and reused by every run.
            ConnectionString = MdbEngine.GetDbConnectionString(DB_STR_TYPE.DST_IN_USE);
            DebugLog.Register(typeof(SchedulerMediaAnalyser).Name, Properties.Resources.AudioQualityControl, true);
        }

        protected override void OnShutdown()
        {
            // Shuts down and clears the shared set before the extension point it came from, so the
            // next access rebuilds both.
            if (_extenders != null)
            {
                _extenders.Shutdown();
                _extenders = null;
            }

            if (_extPoint != null)
            {
                _extPoint.Shutdown();
                _extPoint = null;
            }

            base.OnShutdown();
        }
    }
}
