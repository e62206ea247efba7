/*
 * A user control that runs loudness block control over past days. The start button processes each
 * day from the picked date up to yesterday on a background task and reports progress in a progress
 * window. One cancellation token source and the current progress item are shared by start, the
 * stop button and handle destruction, and the last two cancel through Stop.
 */
using Solrovan;
using Solrovan.Actions;
using System;
using System.Windows.Forms;

namespace LoudnessComponent.TaskScheduler
{
    public partial class LoudnessControlOfThePast : UserControl, ITunable
	{
		public LoudnessControlOfThePast()
		{
			InitializeComponent();

			InitUI();
		}

		public object TunableSettings { get; set; }
		LoudnessBlockControlArgs _currentArgs;
		
		void InitUI()
		{
			dtPickerStart.Text = Properties.Resources.pastDtPickerStart;
			startPrevBtn.Text = Properties.Resources.pastStartPrevBtn;
			prevScheduleGb.Text = Properties.Resources.pastIncludePast;
			stopPrevBtn.Text = Properties.Resources.pastStopPrevBtn;

			// Settings are read once here, so later runs of this control do not see changes to
			// BlockType.
			_currentArgs = new LoudnessBlockControlArgs();
			_currentArgs.LoadParams();
			
			// The picker range runs from yesterday back to 30 days before it, so today can never
			// be chosen.
			startDateTimePicker.Value = DateTime.Today.AddDays(-1);

			startDateTimePicker.MaxDate = startDateTimePicker.Value;
			startDateTimePicker.MinDate = startDateTimePicker.Value.AddDays(-30);
		}

		private readonly TaskProgressIndication.ViewModels.TaskBatchViewModel _taskBatchVm = new TaskProgressIndication.ViewModels.TaskBatchViewModel();
		private System.Threading.CancellationTokenSource _tokenSource = new System.Threading.CancellationTokenSource();

		async private void startPrevBtn_Click(object sender, EventArgs e)
		{
			if (this.startDateTimePicker.Value.Date >= DateTime.Now)
				return;

			startPrevBtn.Enabled = false;
			TaskProgressIndication.Helpers.TaskProgressHelper.ShowProgressWindow(_taskBatchVm, null);

			try
			{
				// A source cancelled by an earlier Stop is replaced before another run starts.
				if (this._tokenSource.IsCancellationRequested)
				{
					this._tokenSource.Dispose();
					this._tokenSource = new System.Threading.CancellationTokenSource();
				}

				var loudnessTask = this.Control(this.startDateTimePicker.Value);
				// Null means there are no schedule folders, and finally still closes the window
				// and re-enables the button.
				if (loudnessTask == null)
					return;

				await loudnessTask;
			}
			catch (Exception ex)
			{
				DigiException.AssertAndLog("LoudnessControlOfThePast.Start", ex);
			}
			finally
			{
				TaskProgressIndication.Helpers.TaskProgressHelper.CloseProgressWindow();
				startPrevBtn.Enabled = true;
			}
		}

		private void stopPrevBtn_Click(object sender, EventArgs e)
		{
			try
			{
				this.Stop();
			}
			catch (Exception ex)
			{
				DigiException.AssertAndLog("LoudnessControlOfThePast.Stop", ex);
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			try
			{
				this.Stop();
				this._tokenSource.Dispose();
			}
			catch (Exception ex)
			{
				DigiException.AssertAndLog("LoudnessControlOfThePast.OnHandleDestroyed", ex);
			}

			base.OnHandleDestroyed(e);
		}

		System.Threading.Tasks.Task Control(DateTime start_date)
		{
			// Days run from start_date inclusive to today exclusive. Starting on the 10th when
			// today is the 13th processes the 10th to the 12th, with To = 3.
			DateTime curr_date = start_date.Date;
			DateTime stop_date = DateTime.Today;

            var schFolders = Solrovan.AirSchedule.ScheduleManager.GetScheduleFolders(true);
            if (schFolders.Length == 0)
                return null;

			_item = new TaskProgressIndication.Model.TaskProgressItem()
			{
				Title = string.Format("Task {0}", this.GetType().Name),
				From = 0,
				To = (stop_date.Date - curr_date.Date).Days,
				Cancellable = new CancellableImpl()
			};

			_taskBatchVm.Add(_item);

			// Cancellation is checked only between days, so a day already inside ControlBlock
			// finishes first.
			return System.Threading.Tasks.Task.Factory.StartNew(
				() =>
				{
					while (curr_date < stop_date)
					{
						if (_tokenSource.IsCancellationRequested || _item.Cancellable.IsCancelRequested)
							break;

						TaskLoudnessBlockControl.ControlBlock(curr_date, _currentArgs, schFolders, true, new ProgressCallbackProxy(_item));
						curr_date = curr_date.AddDays(1);
						_item.Position++;
					}
				},
				this._tokenSource.Token
				);
		}

		void Stop()
		{
			// Before the first run there is no item to stop, and repeated calls return early once
			// the token or the item is cancelled.
			if (_item == null)
				return;

			if (_tokenSource.IsCancellationRequested)
				return;

			if (this._item.Cancellable == null)
				this._item.Cancellable = new CancellableImpl();

			if (_item.Cancellable.IsCancelRequested)
				return;

			// Both are cancelled because the loop breaks on either one.
			this._tokenSource.Cancel();
			this._item.Cancellable.Cancel();
		}

		TaskProgressIndication.Model.TaskProgressItem _item;
    }
}
