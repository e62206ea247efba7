/*
 * Builds and queues notification emails when a single step or a whole task finishes. Each
 * SendOnEnd overload first runs BaseCheck, then asks CheckMail for a recipient based on the result
 * and the send flags, then hands BaseSend a replacer lambda. BaseSend fills the settings'
 * MailSubject and MailBody templates through StringHelper.Replace and queues the mail. Each lambda
 * receives a placeholder name, wraps it in percent signs and matches it against the tag constants.
 * An unknown name comes back as its wrapped tag.
 */
using CommonHandlers.EmailSender;
using D3API.Helpers;
using Solrovan.Sys;
using Scheduler.Properties;
using System.Net.Mail;

namespace Scheduler
{
    class TaskNotify
    {
        /// <summary>
        /// Placeholder tags that may appear in MailSubject and MailBody. The replacers compare "%"
        /// + name + "%" against these, so the constants must keep their surrounding percent signs.
        /// </summary>
        public const string ACTION = "%ACTION%";
        public const string ACTION_NAME = "%ACTION_NAME%";
        public const string DATETIME = "%DATETIME%";
        public const string RESULT = "%RESULT%";
        public const string MESSAGE = "%MESSAGE%";

        /// <summary>
        /// Returns false and logs an error when no email sender is configured or settings is null.
        /// Both SendOnEnd overloads stop there without sending.
        /// </summary>
        bool BaseCheck(TaskSettings settings)
        {
            if (Solrovan.SolrovanEnvironment.EmailSenderImpl == null)
            {
                DebugLog.DoDbgLog("TaskScheduler+", $"TaskNotify", 
                    $"IEmailSender is null", EVT_LOG_TYPE.DBG_ERROR);
                return false;
            }
            if (settings == null)
            {
                DebugLog.DoDbgLog("TaskScheduler+", $"TaskNotify",
                    $"TaskSettings is null", EVT_LOG_TYPE.DBG_ERROR);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null or empty mail means CheckMail chose no recipient, so nothing is queued. The body
        /// uses body_replacer_func when one is given and otherwise reuses the subject replacer.
        /// </summary>
        void BaseSend(TaskSettings settings, string mail,
            System.Func<string, string, string> replacer_func, System.Func<string, string, string> body_replacer_func = null)
        {
            if (string.IsNullOrEmpty(mail)) return;
            string subject = StringHelper.Replace(settings.MailSubject, replacer_func);
            string body = StringHelper.Replace(settings.MailBody, body_replacer_func ?? replacer_func);
            // The cast selects the Queue overload whose last parameter is an Attachment, passing
            // null for it.
            EmailSenderExtender.Queue(Solrovan.SolrovanEnvironment.EmailSenderImpl, mail, subject, body, (Attachment)null);
        }

        /// <summary>
        /// Returns the address for the result only when that result's flag is on and its address is
        /// non-empty. For example, with a Failed result, send_on_failed true and an empty
        /// MailAddressOnFail, it logs an error and returns null, so no mail is sent. A result
        /// matching no case also returns null.
        /// </summary>
        string CheckMail(TaskSettings settings, Solrovan.ActionResult result, bool send_on_success, bool send_on_failed, bool send_on_without_effect)
        {
            switch (result)
            {
                case Solrovan.ActionResult.Failed:
                    {
                        if (!send_on_failed) return null;
                        if (string.IsNullOrEmpty(settings.MailAddressOnFail))
                        {
                            DebugLog.DoDbgLog("TaskScheduler+", $"TaskNotify",
                            $"Sending failed mail is enabled, but no address is specified.", EVT_LOG_TYPE.DBG_ERROR);
                            return null;
                        }
                        return settings.MailAddressOnFail;
                    }
                case Solrovan.ActionResult.Success:
                    {
                        if (!send_on_success) return null;
                        if (string.IsNullOrEmpty(settings.MailAddressOnSuccess))
                        {
                            DebugLog.DoDbgLog("TaskScheduler+", $"TaskNotify",
                            $"Sending success mail is enabled, but no address is specified.", EVT_LOG_TYPE.DBG_ERROR);
                            return null;
                        }
                        return settings.MailAddressOnSuccess;
                    }
                case Solrovan.ActionResult.WithoutEffect:
                    {
                        if (!send_on_without_effect) return null;
                        if (string.IsNullOrEmpty(settings.MailAddressOnWithoutEffect))
                        {
                            DebugLog.DoDbgLog("TaskScheduler+", $"TaskNotify",
                            $"Sending without effect mail is enabled, but no address is specified.", EVT_LOG_TYPE.DBG_ERROR);
                            return null;
                        }
                        return settings.MailAddressOnWithoutEffect;
                    }
            }
            return null;
        }

        /// <summary>
        /// In the step variant, the send flags come from the step itself, while the recipient
        /// addresses and the templates come from the task settings.
        /// </summary>
        public void SendOnEnd(ActionStep step, TaskSettings settings)
        {
            if (!BaseCheck(settings)) return;

            System.Func<string, string, string> repl_f = (string s, string fmt) =>
            {
                var tag = "%" + s + "%";

                switch (tag)
                {
                    case ACTION:
                        // Time and result are read from step.SourceStep, the original step that
                        // TaskSettings' copy constructor links to each cloned step.
                        return Properties.Scheduler.repl_Step + " " + step.Type;
                    case ACTION_NAME:
                        return step.Title;
                    case DATETIME:
                        // "G" is the general date/time pattern with long time, formatted in the
                        // current culture.
                        return step.SourceStep.LastDoneTime.ToString("G");
                    case RESULT:
                        // RESULT gives the enum's description text, while MESSAGE below gives the
                        // whole result's ToString.
                        return Solrovan.Base.Attributes.GetEnumDescription(step.SourceStep.LastResult.Result);
                    case MESSAGE:
                        return step.SourceStep.LastResult.ToString();
                }
                return tag;
            };
            string mail = CheckMail(settings, step.SourceStep.LastResult.Result, step.MailSendOnSuccess, step.MailSendOnFail, step.MailSendOnWithoutEffect);
            BaseSend(settings,
                mail,
                repl_f);
        }

        /// <summary>
        /// In the task variant, the send flags come from the settings, and the result is the whole
        /// task's. The subject replacer has no MESSAGE case, so that tag stays unexpanded in the
        /// subject.
        /// </summary>
        public void SendOnEnd(TaskInProgress task, TaskSettings settings)
        {
            if (!BaseCheck(settings)) return;

            System.Func<string, string, string> repl_f = (string s, string fmt) =>
            {
                var tag = "%" + s + "%";

                switch (tag)
                {
                    case ACTION:
                        return Properties.Scheduler.repl_Task + " Steps count [" + task.StepCount + "] ";
                    case ACTION_NAME:
                        return task.SourceTask.Title;
                    case DATETIME:
                        // This is the moment the mail is built, not a recorded finish time.
                        return System.DateTime.Now.ToString("G");
                    case RESULT:
                        return task.SourceTask.ActionResult;
                }
                return tag;
            };
            // The body replacer differs from the subject replacer in two ways. ACTION_NAME expands
            // to the title followed by one line per step, and MESSAGE is supported.
            System.Func<string, string, string> repl_b_f = (string s, string fmt) =>
            {
                var tag = "%" + s + "%";

                switch (tag)
                {
                    case ACTION:
                        return Properties.Scheduler.repl_Task + " Steps count [" + task.StepCount + "] ";
                    case ACTION_NAME:
                        {
                            var sb = new System.Text.StringBuilder(task.SourceTask.Title);
                            sb.AppendLine();
                            foreach (var step in task.GetSteps())
                            {
                                // Each step adds a CRLF-terminated line, e.g. a step titled Copy
                                // of type T gives "Step[Copy-T]:" followed by its LastResult text.
                                sb.AppendFormat("Step[{0}-{1}]:{2}\r\n", step.Title, step.Type, step.LastResult);
                            }
                            return sb.ToString();
                        }
                    case DATETIME:
                        return System.DateTime.Now.ToString("G");
                    case RESULT:
                        return task.SourceTask.ActionResult;
                    case MESSAGE:
                        return task.SourceTask.LastResultCol;
                }
                return tag;
            };

            string mail = CheckMail(settings, task.WholeTaskResult,settings.MailSendOnSuccess,settings.MailSendOnFail,settings.MailSendOnWithoutEffect);
            BaseSend(settings, mail, repl_f, repl_b_f);
        }
    }
}
