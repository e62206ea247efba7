/*
 * Holds one task's settings: options shown in a property grid through localized attributes, the
 * mail flags, addresses and templates that TaskNotify reads, and the ordered step list. Clone
 * produces a copy whose steps are fresh clones, each linked back to its original through
 * SourceStep. AddStep, DeleteStep, StepUp and StepDown edit the step order in place.
 */
using Solrovan.Actions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using NetHelpers.Localized;
using D3API.PropertyGrid;

namespace Scheduler
{
    internal partial class TaskSettings : ICloneable, IMailNotify
    {
        #region Properties
        [TypeConverter(typeof(BooleanTypeConverter))]
        [LocalizedCategory("Category_Settings", "Scheduler")]
        [LocalizedDisplayName("col_AllowParallele", "Scheduler")]
        [LocalizedDescription("desc_AllowParallele", "Scheduler")]
        public bool AllowParallel { get; set; }

        [LocalizedCategory("Category_Settings", "Scheduler")]
        [LocalizedDisplayName("col_MaxParallelCount", "Scheduler")]
        [LocalizedDescription("desc_MaxParallelCount", "Scheduler")]
        public int MaxParallelCount { get; set; }

        [TypeConverter(typeof(LocalizedEnumConverter))]
        [LocalizedCategory("Category_Settings", "Scheduler")]
        [LocalizedDisplayName("col_OvertaskAction", "Scheduler")]
        public QueuePolicy OvertaskAction { get; set; }

        /// <summary>
        /// Browsable(false) hides Enabled from the property grid, but it is still copied by Clone.
        /// </summary>
        [Browsable(false)] public bool Enabled { get; set; }

        [TypeConverter(typeof(BooleanTypeConverter))]
        [LocalizedDisplayName("col_OnSuccessTask", "Scheduler"), LocalizedDescription("desc_OnSuccessTask", "Scheduler")]
        [LocalizedCategory("mail_Settings", "Scheduler")]
        public bool MailSendOnSuccess { get; set; }

        [TypeConverter(typeof(BooleanTypeConverter))]
        [LocalizedDisplayName("col_OnFailTask", "Scheduler"), LocalizedDescription("desc_OnFailTask", "Scheduler")]
        [LocalizedCategory("mail_Settings", "Scheduler")]
        public bool MailSendOnFail { get; set; }

        [TypeConverter(typeof(BooleanTypeConverter))]
        [LocalizedDisplayName("col_OnWithoutEffectTask", "Scheduler"), LocalizedDescription("desc_OnWithoutEffectTask", "Scheduler")]
        [LocalizedCategory("mail_Settings", "Scheduler")]
        public bool MailSendOnWithoutEffect { get; set; }

        /// <summary>
        /// ReadOnly(true) makes the property grid show this address without allowing edits there.
        /// </summary>
        [LocalizedDisplayName("col_MailAddressOnSuccess", "Scheduler"),
            LocalizedDescription("desc_MailAddressOnSuccess", "Scheduler"), ReadOnly(true)]
        [LocalizedCategory("mail_Settings", "Scheduler")]
        public string MailAddressOnSuccess { get; set; }
        [LocalizedDisplayName("col_MailAddressOnWithoutEffect", "Scheduler"),
        LocalizedDescription("desc_MailAddressOnWithoutEffect", "Scheduler"), ReadOnly(true)]
        [LocalizedCategory("mail_Settings", "Scheduler")]
        public string MailAddressOnWithoutEffect { get; set; }
        [LocalizedDisplayName("col_MailAddressOnFail", "Scheduler"),
        LocalizedDescription("desc_MailAddressOnFail", "Scheduler"), ReadOnly(true)]
        [LocalizedCategory("mail_Settings", "Scheduler")]
        public string MailAddressOnFail { get; set; }

        [LocalizedDisplayName("col_MailSubject", "Scheduler"),
            LocalizedDescription("desc_MailSubject", "Scheduler"), ReadOnly(true)]
        [LocalizedCategory("mail_Settings", "Scheduler")]
        public string MailSubject { get; set; }

        [LocalizedDisplayName("col_MailBody", "Scheduler"),
            LocalizedDescription("desc_MailBody", "Scheduler"), ReadOnly(true)]
        [LocalizedCategory("mail_Settings", "Scheduler")]
        public string MailBody { get; set; }
        #endregion


        #region TaskSettings constructors
        /// <summary>
        /// A BindingList raises list-change events, so bound controls follow additions, removals
        /// and reordering.
        /// </summary>
        internal BindingList<ActionStep> Steps = new BindingList<ActionStep>();

        /// <summary>
        /// Defaults: parallel runs are allowed but capped at one, the task is enabled, and the
        /// overtask policy is Queue.
        /// </summary>
        public TaskSettings()
        {
            AllowParallel = true;
            MaxParallelCount = 1; Enabled = true; OvertaskAction = QueuePolicy.Queue;
        }

        /// <summary>
        /// Steps are cloned rather than shared, so changes to the copy's list or steps leave the
        /// source's list unchanged. Every other setting is copied by value or reference as it
        /// stands.
        /// </summary>
        private TaskSettings(TaskSettings clone_source)
        {
            BindingList<ActionStep> n_steps = new BindingList<ActionStep>();
            foreach (ActionStep src_step in clone_source.Steps)
            {
                ActionStep t = src_step.Clone();
                // This back-link lets TaskNotify read LastDoneTime and LastResult from the
                // original step when given the clone.
                t.SourceStep = src_step;
                n_steps.Add(t);
            }
            Steps = n_steps;
            MaxParallelCount = clone_source.MaxParallelCount;
            AllowParallel = clone_source.AllowParallel;
            Enabled = clone_source.Enabled;
            OvertaskAction = clone_source.OvertaskAction;


            MailSendOnSuccess = clone_source.MailSendOnSuccess;
            MailSendOnWithoutEffect = clone_source.MailSendOnWithoutEffect;
            MailSendOnFail = clone_source.MailSendOnFail;
            MailAddressOnSuccess = clone_source.MailAddressOnSuccess;
            MailAddressOnWithoutEffect = clone_source.MailAddressOnWithoutEffect;
            MailAddressOnFail = clone_source.MailAddressOnFail;
            MailSubject = clone_source.MailSubject;
            MailBody = clone_source.MailBody;
        }
        #endregion

        #region TaskSettings clone, add/delete/up/down functions
        /// <summary>
        /// Returns object as ICloneable requires, so callers cast the result to TaskSettings.
        /// </summary>
        public object Clone()
        {
            return new TaskSettings(this);
        }

        /// <summary>
        /// A null after appends the new step. Otherwise the step is inserted right after after:
        /// with [A,B,C] and after=B, index 1 gives insertion at 2, producing [A,B,new,C]. If after
        /// is not in the list, IndexOf yields -1 and the step goes to position 0.
        /// </summary>
        public ActionStep AddStep(ActionStep after, ActionInfo action, object args, string step_name, NextStepCondition cond = NextStepCondition.Any)
        {
            var newStep = new ActionStep(new ActionWithArgs(action.Action, args), cond, step_name);
            if (after == null)
            {
                Steps.Add(newStep);
            }
            else
            {
                int index = Steps.IndexOf(after);
                Steps.Insert(index + 1, newStep);
            }

            return newStep;
        }

        public void DeleteStep(ActionStep step)
        {
            // Remove does nothing when the step is not in the list.
            Steps.Remove(step);
        }

        public void StepUp(ActionStep step)
        {
            int index = Steps.IndexOf(step);
            // A first step (index 0) or an absent one (-1) stays put. Otherwise, for example,
            // index 2 is removed and reinserted at 1.
            if (index <= 0) return;
            Steps.RemoveAt(index);
            Steps.Insert(index - 1, step);
        }

        public void StepDown(ActionStep step)
        {
            int index = Steps.IndexOf(step);
            // An absent step or the last one stays put. With three steps, index 1 moves to 2,
            // while index 2 is the last and returns unchanged.
            if (index < 0 || index >= Steps.Count - 1) return;
            Steps.RemoveAt(index);
            Steps.Insert(index + 1, step);
        }
        #endregion
    }
}
