/*
 * Runs one scheduled task's configured steps in order. It keeps a step index into Settings.Steps
 * and folds each step's outcome into a chained ActionResultException that summarises the run. Do
 * calls DoStep until the index passes the end. The first step triggers begin-of-run logging and
 * callbacks, each step reports begin and done to the source ScheduledTask, and the step that ends
 * the run triggers the end callback. A cancel request, through the base class, stops further steps
 * and asks the running action's progress callback to cancel.
 */
using Solrovan;
using Solrovan.Actions;
using Solrovan.Sys;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace Scheduler
{
    class TaskInProgress : CancellableImpl
    {
        /// <summary>
        /// Shared by all instances and incremented atomically in the constructor, so each run gets
        /// a distinct number for its log lines.
        /// </summary>
        static int TotalSerialNumber = 0;
        /// <summary>
        /// Created when the first step begins and disposed in OnEndExecution.
        /// </summary>
        private ObjectCounter<TaskInProgress> RuntimeCounter;
        private int SerialNumber;
        public ScheduledTask SourceTask;
        private string SourceTaskTitle;
        private string SourceTaskUID;
        protected TaskSettings Settings;
        /// <summary>
        /// Starts at 0. An in-range value selects the step to run, and any value at or past the
        /// step count means the run has ended.
        /// </summary>
        private int StepIndex;
        public ActionResultException WholeTaskException;
        public int TotalSuccessed;
        public int TotalWithoutEffect;
        public int TotalFail;
        private ActionStep StepToDo
        {
            get
            {
                if (StepIndex >= 0 && StepIndex < Settings.Steps.Count)
                    return Settings.Steps[StepIndex];
                return null;
            }
        }

        public int StepCount
        {
            get { return Settings.Steps.Count; }
        }

        public List<ActionStep> GetSteps()
        {
            return new List<ActionStep>(Settings.Steps);
        }

        private Boolean Ended
        {
            get { return StepIndex >= Settings.Steps.Count; }
        }

        /// <summary>
        /// Undefined and Unnecessary both count as success; only a Fail summary makes this false.
        /// </summary>
        public Boolean Successed
        {
            get { return WholeTaskResult != ActionResult.Fail; }
        }

        public ActionResult WholeTaskResult
        {
            get {
                if(WholeTaskException == null)
                    return ActionResult.Undefined;
                return WholeTaskException.Result;
            }
        }
        /// <summary>
        /// Formatted with the step title as {0} and the step's message as {1} for failed steps in
        /// the summary text.
        /// </summary>
        public static string fmt_StepFailed = Scheduler.Properties.Scheduler.fmt_StepFailed;

        #region Cancellable

        /// <summary>
        /// Installed as the base class's cancel action. It only reaches the step currently indexed
        /// and does nothing once the run has ended.
        /// </summary>
        protected void OnCancel()
        {
            ActionStep step = StepToDo;
            if (step == null)
                return;
            if (null != step.Action && null != step.Action.ProgressCallback)
                step.Action.ProgressCallback.Cancel();
        }
        #endregion

        #region Actions

        private TaskInProgress()
        {
            OnCancelAction = OnCancel;
            SerialNumber = Interlocked.Increment(ref TotalSerialNumber);
        }

        /// <summary>
        /// Title and UID are captured at creation for logging. The tunable settings are cast, so
        /// they must be TaskSettings.
        /// </summary>
        public static TaskInProgress Create(ScheduledTask source)
        {
            return new TaskInProgress()
            {
                SourceTask = source,
                Settings = (TaskSettings)source.TunableSettings,
                SourceTaskTitle = source.Title,
                SourceTaskUID = source.UID
            };
        }

        protected void OnBeginExecution()
        {
            RuntimeCounter = new ObjectCounter<TaskInProgress>();
            Log("Task begins");
            SourceTask.OnBeginExecution(this);
        }

        protected void OnStepBegin()
        {
            SourceTask.OnStepBegin(this, StepToDo);
        }

        protected void OnStepDone(ActionResultException result)
        {
            // The summary is sticky: Fail if the run or this step failed; otherwise Success if
            // either is Success; otherwise this step's result. For example, a prior Unnecessary
            // plus a step Success gives Success, and a prior Success plus a step Fail gives Fail.
            // On the first step the prior result is Undefined.
            ActionResult summaryres = ActionResult.Success;
            bool failed = result.Result == ActionResult.Fail;
            if (WholeTaskResult == ActionResult.Fail || 
                    result.Result == ActionResult.Fail)
            {
                summaryres = ActionResult.Fail;
            }
            else
                if (WholeTaskResult == ActionResult.Success || 
                        result.Result == ActionResult.Success)
                {
                    summaryres = ActionResult.Success;
                }
                else
                    summaryres = result.Result;
            // Only Success, Fail and Unnecessary are counted; any other result throws.
            switch (result.Result)
            {
                case ActionResult.Success:
                    TotalSuccessed++;
                    break;
                case ActionResult.Fail:
                    TotalFail++;
                    break;
                case ActionResult.Unnecessary:
                    TotalWithoutEffect++;
                    break;
                default:
                    throw new Exception("Undefined ActionResult");
            }
            // Messages accumulate line by line. Each non-empty step message is appended, prefixed
            // with the step title when the step failed, and the new exception wraps the previous
            // summary as its inner exception.
            string msg = WholeTaskException == null ? "" : WholeTaskException.Message;
            string newmsg;
            if (result.Result == ActionResult.Fail)
                newmsg = String.Format(fmt_StepFailed, StepToDo.Title, result.Message);
            else
                newmsg = result.Message;
            if (!String.IsNullOrEmpty(newmsg))
            {
                if (!String.IsNullOrEmpty(msg)) msg += "\n";
                msg += newmsg;
            }
            WholeTaskException = new ActionResultException(summaryres, msg, WholeTaskException);

            // StepIndex still points at the finished step here, so the title and the 1-based step
            // number refer to it.
            string logMessage = String.Format("({0}) Step:{1} {2} : {3}", SerialNumber, StepIndex + 1, StepToDo.Title, result.ResultString);
            if (!String.IsNullOrEmpty(newmsg))
                if (failed)
                    logMessage += "\nException:\n" + DigiException.ExceptionToString(result);
                else
                    logMessage += ", msg: " + newmsg;
            DebugLog.DoDbgLog("TaskScheduler", failed ? "Task step failed" : "Task step", logMessage, failed ? EVT_LOG_TYPE.APP_ERR : EVT_LOG_TYPE.RECORD);

            SourceTask.OnStepDone(this, StepToDo, result);
            
        }
        protected void OnEndExecution()
        {
            SourceTask.OnEndExecution(this);
            Log("Task ends", String.Format("OK:{0}, Without Effect: {1}, Failed:{2}", TotalSuccessed, TotalWithoutEffect, TotalFail));
            RuntimeCounter.Dispose();
        }

        public void Do()
        {
            while (!Ended)
                DoStep();
        }

        private void DoStep()
        {
            // Begin-of-run handling fires whenever the current step is the same object as the
            // first step in the list.
            if (StepToDo != null && StepToDo == Settings.Steps.First())
                OnBeginExecution();
            // A cancel seen before the step starts ends the run at once with a CancelTaskException
            // summary and skips the step's begin and done callbacks.
            if (IsCancelRequested)
            {
                StepIndex = Settings.Steps.Count;
                WholeTaskException = new CancelTaskException();
                OnEndExecution();
                return;
            }
            OnStepBegin();
            ActionResultException ares = null;
            try
            {
                // Main-thread steps go through the scheduler manager, which returns their outcome
                // in ares. Other steps run on this thread, where a normal return means Success and
                // a thrown ActionResultException carries the result.
                if (StepToDo.Action.Action.IsMainThread)
                    TaskSchedulerManager.Manager.DoInMainThread(StepToDo.Action, out ares);
                else StepToDo.Action.Do();
            }
            catch (ActionResultException ex)
            {
                ares = ex; 
            }
            catch (Exception ex)
            {
                ares = new ActionResultException(ex.Message, ex);
            }
            finally
            {
                if (ares == null)
                    ares = new ActionResultException(ActionResult.Success, "");
                // otherwise already assigned.

                bool dostop = ares.Result == ActionResult.Fail;
                // donext true ends the run. Under a Success condition the run stops when the step
                // failed; under a Fail condition it stops when the step did not fail; any other
                // condition moves on to the next step.
                bool donext = false;
                switch (StepToDo.StepCondition)
                {
                    case NextStepCondition.Success:
                        donext = dostop;
                        break;
                    case NextStepCondition.Fail:
                        donext = !dostop;
                        break;
                }

                OnStepDone(ares);
                // Checked after the done callback, so a cancel raised during the step still
                // records the step's result before the run ends.
                bool cancelled = IsCancelRequested;
                if (cancelled) donext = true;
                if (donext)
                    StepIndex = Settings.Steps.Count;
                else
                    StepIndex++;
                if (Ended)
                {
                    // On end, a cancel replaces the accumulated summary with CancelTaskException
                    // before the end callback runs.
                    if (cancelled)
                        WholeTaskException = new CancelTaskException();
                    else if(WholeTaskException == null)
                        WholeTaskException = new ActionResultException(ActionResult.Success, "");
                    OnEndExecution();
                }
            }
        }

        #endregion
        public Boolean IsSequental
        {
            get
            {
                return !Settings.AllowParallel;
            }
        }
        public Boolean IsParallel
        {
            get
            {
                return Settings.AllowParallel;
            }
        }

        #region Log
        public void Log(string type, EVT_LOG_TYPE rec_type= EVT_LOG_TYPE.RECORD)
        {
            // Each log line carries the serial number, title and UID so entries from different
            // runs can be told apart.
            string log = String.Format("({0}) {1} ({2})", SerialNumber, SourceTaskTitle, SourceTaskUID);
            DebugLog.DoDbgLog("TaskScheduler", type, log, rec_type);
        }
        public void Log(string type, string text, EVT_LOG_TYPE rec_type = EVT_LOG_TYPE.RECORD)
        {
            string log = String.Format("({0}) {1} ({2}) {3}", SerialNumber, SourceTaskTitle, SourceTaskUID, text);
            DebugLog.DoDbgLog("TaskScheduler", type, log, rec_type);
        }
        #endregion

    }
}
