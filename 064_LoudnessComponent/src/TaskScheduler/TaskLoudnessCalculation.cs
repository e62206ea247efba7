/*
 * Scheduled-task plugin that offers one action, which runs the loudness calculation over the
 * journal. The action checks the database tables and reads the LoudnessControl shared settings. It
 * then asks the provider to check records still in progress against a 10-minute threshold, and
 * hands the journal loop to CalculationOperation, checking for cancellation between steps. The
 * provider is static, created on first successful access from the configured connection string,
 * and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LoudnessComponent.Models;
using CommonHandlers.EmailSender;
using D3API.Common;
using D3API.Common.Action;
using D3API.Common.Helpers;
using D3API.Common.Plugin;
using Solrovan;
using Solrovan.SolrovanMedia;
using Solrovan.Helpers;
using Solrovan.Plugins;
using Solrovan.Sys;
using NetHelpers.Localized;
using LoudnessComponent.Properties;

namespace LoudnessComponent.TaskScheduler
{
    [Extender("ScheduledTasks")]
    [LocalizedDisplayName("CalculationTitle", typeof(Resources))]
    [LocalizedDescription("CalculationDescription", typeof(Resources))]
    [LocalizedCategory("txt_Category_Task_automation", typeof(D3API.Common.Properties.Resources))]
    [ResourceImage("document", typeof(Resources))]
    [LocalizedHelpURI("HelpUri", typeof(Resources))]
    // ReSharper disable once InconsistentNaming
    public class TaskLoudnessCalculation : BasePlugin, Solrovan.Actions.IActionExtender
    {
        /// <summary>
        /// Guards creation of the shared static provider.
        /// </summary>
        private static readonly object _lock = new object();
        private const string TASK_LOUDNESS_CALCULATE = "TaskLoudnessCalculation";
        /// <summary>
        /// Taken from the environment when the instance is created; CalculationOperation skips
        /// mailing if it is null.
        /// </summary>
        private CommonHandlers.EmailSender.IEmailSender _sender = SolrovanEnvironment.EmailSenderImpl;
        private static Provider _provider;
        /// <summary>
        /// Also used by CalculationOperation as its wait for missing log data.
        /// </summary>
        internal const int MINUTES_TO_WAIT_LOGS = 61;
        private const int MINUTES_CALC_TO_WAIT = 10;
        /// <summary>
        /// Passed to the provider's check of records that are in progress.
        /// </summary>
        private readonly TimeSpan _thresholdInProgress = TimeSpan.FromMinutes(MINUTES_CALC_TO_WAIT);

        private static Provider Provider
        {
            get
            {
                // Double-checked locking: the unlocked read serves the usual case, and the second
                // check inside the lock stops two threads from both creating a provider.
                if (_provider != null)
                {
                    return _provider;
                }

                lock (_lock)
                {
                    if (_provider != null)
                    {
                        return _provider;
                    }

                    var conn = ConnectionString.GetEFConnectionString("Models.Loudness_EF");
                    if (string.IsNullOrEmpty(conn))
                    {
                        DebugLog.DoDbgLog(
                            "LoudnessComponents",
                            "Create MainWindowViewModel",
                            string.Format("{0}: Connection string is empty! Can not create database provider", TASK_LOUDNESS_CALCULATE),
                            EVT_LOG_TYPE.Evt_DebugError);
                        // Nothing is cached in this case, so the next access tries again.
                        return null;
                    }

                    _provider = new Provider(conn, true);
                }

                return _provider;
            }
        }

        protected override void OnCreate()
        {
            base.OnCreate();

            // Registers the log category that all log entries in this component use.
            DebugLog.Register("LoudnessComponents", Resources.LoundnessComponent, true);
        }

        /// <summary>
        /// Добавляет кнопку на запуск
        /// </summary>
        public IEnumerable<Solrovan.Actions.IAction> GetActionsFor(object any_object)
        {
            // The same single action is returned whatever object is passed.
            var l_actions = new List<Solrovan.Actions.IAction> {
                new DelegateAction(
                    null,
                    CalculateBlockAction,
                    null,
                    GetType() + ".CalculateBlockAction",
                    Resources.CalcTitle,
                    Resources.CalcDesc)
            };

            return l_actions;
        }

        /// <summary>
        /// Процедура Таска (расчёт). с прошлой версии.
        /// </summary>
        /// <param name="act">Выполняемое действие</param>
        /// <param name="obj">Аргумент</param>
        /// <param name="param">Дополнительный аргумент</param>
        /// <param name="callback">Индикатор хода выполнения</param>
        private void CalculateBlockAction(
            Solrovan.Actions.IAction act,
            object obj,
            object param,
            Solrovan.Actions.IProgressCallback callback)
        {
            // A new cancellation object is installed for each run, so later checks see only
            // requests made during this run.
            callback.Cancellable = new Solrovan.Actions.CancellableImpl();

            // Проверяем таблицы по версии.
            try
            {
                string str_error;
                // A failed version check ends the run without logging; the error text is not used.
                if (!Provider.CheckTablesByVersion(out str_error))
                {
                    return;
                }
            }
            catch (Exception e)
            {
                DigiException.AssertAndLog("Failed to check component", e);

                return;
            }

            if (callback.Cancellable.IsCancelRequested)
            {
                return;
            }

            ISpfConfiguration spf_configuration = SolrovanEnvironment.ConfigurationImpl.GetSharedSettings();
            // The settings come from the LoudnessControl node of the shared configuration.
            var shared_node = spf_configuration.GetSharedSettings().FindNode("LoudnessControl");
            // Нет настроек - нет задачи
            if (shared_node == null)
            {
                DebugLog.DoDbgLog(
                    "LoudnessComponents",
                    "CalculateBlockAction stop",
                    "There is no settings.",
                    EVT_LOG_TYPE.Evt_DebugError);

                return;
            }

            if (callback.Cancellable.IsCancelRequested)
            {
                return;
            }

            var loudness_settings = new LoudnessSettings(shared_node);

            try
            {
                if (callback.Cancellable.IsCancelRequested)
                {
                    return;
                }

                // Runs before the journal loop. Its own failures are logged and do not stop the
                // run.
                CheckRecordsInProcess();

                if (callback.Cancellable.IsCancelRequested)
                {
                    return;
                }

                // бесконечный цикл по журналу, пока в нем есть элементы для обработки.
                var calculationOperation = new CalculationOperation(Provider, loudness_settings, spf_configuration, _sender);
                // Returns only when the journal has no more ready items or cancellation is
                // requested.
                calculationOperation.IterateOverJournalElements(callback);
            }
            catch (Exception e)
            {
                DigiException.AssertAndLog("Error while calculating loudness", e);
            }
        }

        /// <summary>
        /// Проверить статус записей.
        /// </summary>
        private void CheckRecordsInProcess()
        {
            // Текущее время.
            var curr = DateTime.Now;

            // The current time and the 10-minute threshold are passed to the provider; an
            // exception is logged so that the calculation can still go ahead.
            try
            {
                // Отправляем сигнал в провайдер.
                Provider.CheckRecordsInProcess(curr, _thresholdInProgress);
            }
            catch (Exception e)
            {
                DigiException.AssertAndLog(
                    "Failed to check records states 'In progress'",
                    e);
            }
        }
    }
}
