using System;

using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Threading;

using Solrovan;
using Solrovan.Sys;
using Solrovan.AirSchedule;
using Solrovan.Actions;



namespace Solrovan.Plugins.AdjustScheduleBlockSizes
{
	// Action for adjusting commercial block size with optional item pre-filling
	// This action is meant to solve the following problem:
	//     commercials don't fit the block's size for whatever reason (e.g. materials
	//     are shorter in real duration or a job has been scheduled incorrectly)
	//     and after playback there is a void space in the commercial block (which is undesired)
	//     or generally there are undesired CTMs being played after commercial in the same block
	//
	internal class AdjustBlockSizesAction : IProgressiveAction, IActionDescription, IActionWithArgs
	{
		// there has to be only once instance of adjusting per (server's) app
		// because of similar reasons as with scheduling
		private static string _Title;
		private static string _Description;

		private static AdjustCommercialBlkSizes _CommandInProgress = null;

		/// <summary>
		/// Title and description are static, so every new instance overwrites them with the same
		/// resource strings.
		/// </summary>
		public AdjustBlockSizesAction()
		{
			_Title = Properties.Resources.ComponentTitle;
			_Description = Properties.Resources.ComponentDescription;
		}

		// IUnique
		public virtual string UID
		{
			get { return _UID; }
			// UID is fixed per action type, so any attempt to set it throws.
			set { throw new DigiException("Do not set UID for actions"); }
		}

		// IDescription
		public virtual string Title
		{
			get { return _Title; }
		}

		public virtual string Description
		{
			get { return _Description; }
		}

		// IAction
		public virtual IActionDescription Info
		{
			get { return this; }
		}
		public virtual ICloneable CreateArgObject()
		{
			return new AdjustBlkSizesArgs();
		}

		/// <summary>
		/// Target and arguments are ignored; only a run already in progress blocks another.
		/// </summary>
		public bool CanDo(object target, object arguments)
		{
			// block adjusing must exactly one instance in the running Solrovan Media Server
			// effectively not to be more than one timer task running parallel
			// and affect schedule folders and schedules with transactions (at a time)

			return _CommandInProgress == null;
		}

		[Requirement("Thread", "Main")]
		public void Do(object target, object arguments)
		{
			this.DoProgressive(target, arguments, null);
		}
		[Requirement("Thread", "Main")]
		public void DoProgressive(object target, object arguments, IProgressCallback callback)
		{
			// The static field is set before the run and cleared in finally, so CanDo reports
			// false only while a run is in progress, even when the run throws.
			_CommandInProgress = new AdjustCommercialBlkSizes(target, arguments, callback);
			try
			{
				_CommandInProgress.ExecuteSync();
			}
			finally
			{
				_CommandInProgress = null;
			}
		}

		/// <summary>
		/// This string is also the log ID used by AdjustCommercialBlkSizes, so both stay in step.
		/// </summary>
		private static string _UID = "AdjustCommercialBlkSizes";

	}
}
