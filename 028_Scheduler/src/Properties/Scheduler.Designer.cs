namespace Scheduler.Properties
{
    /// <summary>
    /// The scheduler's strings (Properties/Scheduler.resx): window and column titles, messages,
    /// schedule descriptions and the test actions' names.
    /// </summary>
    internal class Scheduler
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Scheduler.Properties.Scheduler", typeof(Scheduler).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        internal static string Category_Settings
        {
            get { return ResourceManager.GetString("Category_Settings", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The e-mail sender is not set up in the program..
        /// </summary>
        internal static string ErrorBody_EmailSender
        {
            get { return ResourceManager.GetString("ErrorBody_EmailSender", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to '{0}' is not a valid e-mail address..
        /// </summary>
        internal static string ErrorBody_MailInvalid
        {
            get { return ResourceManager.GetString("ErrorBody_MailInvalid", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to E-mail sender.
        /// </summary>
        internal static string ErrorTitle_EmailSender
        {
            get { return ResourceManager.GetString("ErrorTitle_EmailSender", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid address.
        /// </summary>
        internal static string ErrorTitle_MailInvalid
        {
            get { return ResourceManager.GetString("ErrorTitle_MailInvalid", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enter at least one valid e-mail address..
        /// </summary>
        internal static string WarnBody_EmailEmpty
        {
            get { return ResourceManager.GetString("WarnBody_EmailEmpty", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No address.
        /// </summary>
        internal static string WarnTitle_EmailEmpty
        {
            get { return ResourceManager.GetString("WarnTitle_EmailEmpty", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add.
        /// </summary>
        internal static string btn_Add
        {
            get { return ResourceManager.GetString("btn_Add", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string btn_Cancel
        {
            get { return ResourceManager.GetString("btn_Cancel", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        internal static string btn_Close
        {
            get { return ResourceManager.GetString("btn_Close", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        internal static string btn_Delete
        {
            get { return ResourceManager.GetString("btn_Delete", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Down.
        /// </summary>
        internal static string btn_Down
        {
            get { return ResourceManager.GetString("btn_Down", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        internal static string btn_Edit
        {
            get { return ResourceManager.GetString("btn_Edit", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to New trigger.
        /// </summary>
        internal static string btn_NewTrigger
        {
            get { return ResourceManager.GetString("btn_NewTrigger", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to E-mail notices.
        /// </summary>
        internal static string btn_Notices
        {
            get { return ResourceManager.GetString("btn_Notices", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string btn_OK
        {
            get { return ResourceManager.GetString("btn_OK", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Parameters.
        /// </summary>
        internal static string btn_Parameters
        {
            get { return ResourceManager.GetString("btn_Parameters", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Run now.
        /// </summary>
        internal static string btn_Run
        {
            get { return ResourceManager.GetString("btn_Run", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        internal static string btn_Settings
        {
            get { return ResourceManager.GetString("btn_Settings", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Triggers.
        /// </summary>
        internal static string btn_Triggers
        {
            get { return ResourceManager.GetString("btn_Triggers", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Up.
        /// </summary>
        internal static string btn_Up
        {
            get { return ResourceManager.GetString("btn_Up", Culture); }
        }


        /// <summary>
        ///   Looks up a localized string similar to Allow parallel runs.
        /// </summary>
        internal static string col_AllowParallele
        {
            get { return ResourceManager.GetString("col_AllowParallele", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        internal static string col_Description
        {
            get { return ResourceManager.GetString("col_Description", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enabled.
        /// </summary>
        internal static string col_Enabled
        {
            get { return ResourceManager.GetString("col_Enabled", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Main thread.
        /// </summary>
        internal static string col_IsMainThread
        {
            get { return ResourceManager.GetString("col_IsMainThread", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last result.
        /// </summary>
        internal static string col_LastResult
        {
            get { return ResourceManager.GetString("col_LastResult", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last start.
        /// </summary>
        internal static string col_LastStartTime
        {
            get { return ResourceManager.GetString("col_LastStartTime", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Address on failure.
        /// </summary>
        internal static string col_MailAddressOnFail
        {
            get { return ResourceManager.GetString("col_MailAddressOnFail", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Address on success.
        /// </summary>
        internal static string col_MailAddressOnSuccess
        {
            get { return ResourceManager.GetString("col_MailAddressOnSuccess", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Address on no effect.
        /// </summary>
        internal static string col_MailAddressOnWithoutEffect
        {
            get { return ResourceManager.GetString("col_MailAddressOnWithoutEffect", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Body.
        /// </summary>
        internal static string col_MailBody
        {
            get { return ResourceManager.GetString("col_MailBody", Culture); }
        }




        /// <summary>
        ///   Looks up a localized string similar to Subject.
        /// </summary>
        internal static string col_MailSubject
        {
            get { return ResourceManager.GetString("col_MailSubject", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Parallel runs at most.
        /// </summary>
        internal static string col_MaxParallelCount
        {
            get { return ResourceManager.GetString("col_MaxParallelCount", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send on failure.
        /// </summary>
        internal static string col_OnFailTask
        {
            get { return ResourceManager.GetString("col_OnFailTask", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send on success.
        /// </summary>
        internal static string col_OnSuccessTask
        {
            get { return ResourceManager.GetString("col_OnSuccessTask", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send on no effect.
        /// </summary>
        internal static string col_OnWithoutEffectTask
        {
            get { return ResourceManager.GetString("col_OnWithoutEffectTask", Culture); }
        }


        /// <summary>
        ///   Looks up a localized string similar to When still running.
        /// </summary>
        internal static string col_OvertaskAction
        {
            get { return ResourceManager.GetString("col_OvertaskAction", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected.
        /// </summary>
        internal static string col_Selected
        {
            get { return ResourceManager.GetString("col_Selected", Culture); }
        }


        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        internal static string col_Status
        {
            get { return ResourceManager.GetString("col_Status", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Next step.
        /// </summary>
        internal static string col_StepCondition
        {
            get { return ResourceManager.GetString("col_StepCondition", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Steps.
        /// </summary>
        internal static string col_Steps
        {
            get { return ResourceManager.GetString("col_Steps", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        internal static string col_Title
        {
            get { return ResourceManager.GetString("col_Title", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Runs.
        /// </summary>
        internal static string col_TriggerDescription
        {
            get { return ResourceManager.GetString("col_TriggerDescription", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trigger type.
        /// </summary>
        internal static string col_TriggerType
        {
            get { return ResourceManager.GetString("col_TriggerType", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Allow the task to run again while an earlier run is not finished..
        /// </summary>
        internal static string desc_AllowParallele
        {
            get { return ResourceManager.GetString("desc_AllowParallele", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Address of the notice sent when the task fails..
        /// </summary>
        internal static string desc_MailAddressOnFail
        {
            get { return ResourceManager.GetString("desc_MailAddressOnFail", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Address of the notice sent when the task succeeds..
        /// </summary>
        internal static string desc_MailAddressOnSuccess
        {
            get { return ResourceManager.GetString("desc_MailAddressOnSuccess", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Address of the notice sent when the task has no effect..
        /// </summary>
        internal static string desc_MailAddressOnWithoutEffect
        {
            get { return ResourceManager.GetString("desc_MailAddressOnWithoutEffect", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Body of the notice..
        /// </summary>
        internal static string desc_MailBody
        {
            get { return ResourceManager.GetString("desc_MailBody", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Subject of the notice..
        /// </summary>
        internal static string desc_MailSubject
        {
            get { return ResourceManager.GetString("desc_MailSubject", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to How many runs of the task may go on at once..
        /// </summary>
        internal static string desc_MaxParallelCount
        {
            get { return ResourceManager.GetString("desc_MaxParallelCount", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send a notice when the task fails..
        /// </summary>
        internal static string desc_OnFailTask
        {
            get { return ResourceManager.GetString("desc_OnFailTask", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send a notice when the task succeeds..
        /// </summary>
        internal static string desc_OnSuccessTask
        {
            get { return ResourceManager.GetString("desc_OnSuccessTask", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send a notice when the task has no effect..
        /// </summary>
        internal static string desc_OnWithoutEffectTask
        {
            get { return ResourceManager.GetString("desc_OnWithoutEffectTask", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set up tasks that run on a schedule: exports, reports, clean-ups and more..
        /// </summary>
        internal static string desc_SetupPeriodicTaskScheduling_SchedulesAndMore
        {
            get { return ResourceManager.GetString("desc_SetupPeriodicTaskScheduling_SchedulesAndMore", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Starts after {0}..
        /// </summary>
        internal static string fmt_DelayedTriggerTime
        {
            get { return ResourceManager.GetString("fmt_DelayedTriggerTime", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Step '{0}' failed: {1}.
        /// </summary>
        internal static string fmt_StepFailed
        {
            get { return ResourceManager.GetString("fmt_StepFailed", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to s,,s,s,s,s,s,s,s,s.
        /// </summary>
        internal static string h_edings
        {
            get { return ResourceManager.GetString("h_edings", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to E-mail notices.
        /// </summary>
        internal static string mail_Settings
        {
            get { return ResourceManager.GetString("mail_Settings", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Task or step.
        /// </summary>
        internal static string menu_ACTION
        {
            get { return ResourceManager.GetString("menu_ACTION", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string menu_ACTION_NAME
        {
            get { return ResourceManager.GetString("menu_ACTION_NAME", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date and time.
        /// </summary>
        internal static string menu_DATETIME
        {
            get { return ResourceManager.GetString("menu_DATETIME", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Message.
        /// </summary>
        internal static string menu_MESSAGE
        {
            get { return ResourceManager.GetString("menu_MESSAGE", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Result.
        /// </summary>
        internal static string menu_RESULT
        {
            get { return ResourceManager.GetString("menu_RESULT", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to s,,s,s,s,s,s,s,s,s.
        /// </summary>
        internal static string ms_edings
        {
            get { return ResourceManager.GetString("ms_edings", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to s,,s,s,s,s,s,s,s,s.
        /// </summary>
        internal static string ms_edings_accusative
        {
            get { return ResourceManager.GetString("ms_edings_accusative", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete the task '{0}'?.
        /// </summary>
        internal static string msg_DeleteTask
        {
            get { return ResourceManager.GetString("msg_DeleteTask", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The test message has been sent..
        /// </summary>
        internal static string msg_EMailSendOk
        {
            get { return ResourceManager.GetString("msg_EMailSendOk", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The task is empty: add steps..
        /// </summary>
        internal static string msg_EmptyTaskAddSteps
        {
            get { return ResourceManager.GetString("msg_EmptyTaskAddSteps", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The message could not be sent..
        /// </summary>
        internal static string msg_ErrorSendingMail
        {
            get { return ResourceManager.GetString("msg_ErrorSendingMail", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The parameters are not valid: {0}.
        /// </summary>
        internal static string msg_InvalidParameters
        {
            get { return ResourceManager.GetString("msg_InvalidParameters", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sending a test message.
        /// </summary>
        internal static string msg_SendingTestMail
        {
            get { return ResourceManager.GetString("msg_SendingTestMail", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Will not run: all triggers are off..
        /// </summary>
        internal static string msg_WillNotWork_AllTriggersAreDisabled
        {
            get { return ResourceManager.GetString("msg_WillNotWork_AllTriggersAreDisabled", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Will not run: no trigger is assigned..
        /// </summary>
        internal static string msg_WillNotWork_NoTriggersAssiged
        {
            get { return ResourceManager.GetString("msg_WillNotWork_NoTriggersAssiged", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Will not run: the task is off..
        /// </summary>
        internal static string msg_WillNotWork_TaskDisabled
        {
            get { return ResourceManager.GetString("msg_WillNotWork_TaskDisabled", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Step.
        /// </summary>
        internal static string repl_Step
        {
            get { return ResourceManager.GetString("repl_Step", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Task.
        /// </summary>
        internal static string repl_Task
        {
            get { return ResourceManager.GetString("repl_Task", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to and.
        /// </summary>
        internal static string txt_And
        {
            get { return ResourceManager.GetString("txt_And", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Run a missed start.
        /// </summary>
        internal static string txt_CheckMissedEvents
        {
            get { return ResourceManager.GetString("txt_CheckMissedEvents", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Every.
        /// </summary>
        internal static string txt_Every
        {
            get { return ResourceManager.GetString("txt_Every", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Every (count).
        /// </summary>
        internal static string txt_EveryCount
        {
            get { return ResourceManager.GetString("txt_EveryCount", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Units.
        /// </summary>
        internal static string txt_EveryUnits
        {
            get { return ResourceManager.GetString("txt_EveryUnits", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Every.
        /// </summary>
        internal static string txt_Every_m
        {
            get { return ResourceManager.GetString("txt_Every_m", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Every day.
        /// </summary>
        internal static string txt_Everyday
        {
            get { return ResourceManager.GetString("txt_Everyday", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Friday.
        /// </summary>
        internal static string txt_Friday
        {
            get { return ResourceManager.GetString("txt_Friday", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to hour{0}.
        /// </summary>
        internal static string txt_Hour_pFormat
        {
            get { return ResourceManager.GetString("txt_Hour_pFormat", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to at.
        /// </summary>
        internal static string txt_In
        {
            get { return ResourceManager.GetString("txt_In", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to minute{0}.
        /// </summary>
        internal static string txt_Minute_pFormat
        {
            get { return ResourceManager.GetString("txt_Minute_pFormat", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monday.
        /// </summary>
        internal static string txt_Monday
        {
            get { return ResourceManager.GetString("txt_Monday", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Never.
        /// </summary>
        internal static string txt_Never
        {
            get { return ResourceManager.GetString("txt_Never", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to New task.
        /// </summary>
        internal static string txt_NewTask
        {
            get { return ResourceManager.GetString("txt_NewTask", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Once a day.
        /// </summary>
        internal static string txt_OnceInDay
        {
            get { return ResourceManager.GetString("txt_OnceInDay", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pause after the program starts.
        /// </summary>
        internal static string txt_PauseAfterProgramStart
        {
            get { return ResourceManager.GetString("txt_PauseAfterProgramStart", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} running.
        /// </summary>
        internal static string txt_PerformedFormat
        {
            get { return ResourceManager.GetString("txt_PerformedFormat", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to from {0} to {1}.
        /// </summary>
        internal static string txt_PeriodFormat
        {
            get { return ResourceManager.GetString("txt_PeriodFormat", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Saturday.
        /// </summary>
        internal static string txt_Saturday
        {
            get { return ResourceManager.GetString("txt_Saturday", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Schedule.
        /// </summary>
        internal static string txt_Schedule
        {
            get { return ResourceManager.GetString("txt_Schedule", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Starts tasks on days of the week, once a day or every few hours, minutes or seconds..
        /// </summary>
        internal static string txt_ScheduleDescription
        {
            get { return ResourceManager.GetString("txt_ScheduleDescription", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scheduled tasks.
        /// </summary>
        internal static string txt_ScheduledTasks
        {
            get { return ResourceManager.GetString("txt_ScheduledTasks", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to second{0}.
        /// </summary>
        internal static string txt_Second_pFormat
        {
            get { return ResourceManager.GetString("txt_Second_pFormat", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select an action.
        /// </summary>
        internal static string txt_SelectAction
        {
            get { return ResourceManager.GetString("txt_SelectAction", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select a trigger type.
        /// </summary>
        internal static string txt_SelectTriggerType
        {
            get { return ResourceManager.GetString("txt_SelectTriggerType", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start time.
        /// </summary>
        internal static string txt_StartTime
        {
            get { return ResourceManager.GetString("txt_StartTime", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sunday.
        /// </summary>
        internal static string txt_Sunday
        {
            get { return ResourceManager.GetString("txt_Sunday", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Writes a line to the log..
        /// </summary>
        internal static string txt_TestAction1Desc
        {
            get { return ResourceManager.GetString("txt_TestAction1Desc", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Test: write to the log.
        /// </summary>
        internal static string txt_TestAction1Title
        {
            get { return ResourceManager.GetString("txt_TestAction1Title", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Waits the given time, with progress and cancel, then returns the chosen result..
        /// </summary>
        internal static string txt_TestAction2Desc
        {
            get { return ResourceManager.GetString("txt_TestAction2Desc", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Test: wait and return a result.
        /// </summary>
        internal static string txt_TestAction2Title
        {
            get { return ResourceManager.GetString("txt_TestAction2Title", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Waits the given time on the main thread..
        /// </summary>
        internal static string txt_TestAction3Desc
        {
            get { return ResourceManager.GetString("txt_TestAction3Desc", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Test: wait on the main thread.
        /// </summary>
        internal static string txt_TestAction3Title
        {
            get { return ResourceManager.GetString("txt_TestAction3Title", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thursday.
        /// </summary>
        internal static string txt_Thursday
        {
            get { return ResourceManager.GetString("txt_Thursday", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tuesday.
        /// </summary>
        internal static string txt_Tuesday
        {
            get { return ResourceManager.GetString("txt_Tuesday", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} waiting.
        /// </summary>
        internal static string txt_WaitsFormat
        {
            get { return ResourceManager.GetString("txt_WaitsFormat", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Wednesday.
        /// </summary>
        internal static string txt_Wednesday
        {
            get { return ResourceManager.GetString("txt_Wednesday", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Weekend.
        /// </summary>
        internal static string txt_Weekend
        {
            get { return ResourceManager.GetString("txt_Weekend", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Workdays.
        /// </summary>
        internal static string txt_Workdays
        {
            get { return ResourceManager.GetString("txt_Workdays", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Works from.
        /// </summary>
        internal static string txt_WorksFrom
        {
            get { return ResourceManager.GetString("txt_WorksFrom", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Works until.
        /// </summary>
        internal static string txt_WorksTo
        {
            get { return ResourceManager.GetString("txt_WorksTo", Culture); }
        }
    }
}
