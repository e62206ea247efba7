/*
 * Drives the media plan editor's closing, status, version-view, grid-filter and save logic.
 * Closing from the window or from Cancel goes through CheckChangesWhileClosing, then
 * Close(saveData), which calls TrySaveData when saving and then closes the form. Status buttons
 * are built by InitStatuses, enabled by SetAllowedStatuses from the plan's status and the user's
 * rights, and changed in statusButton_Click after a confirmation. The fields initialStatus (status
 * at load or last save), currentStatus, statusButtons and formState are shared across these paths,
 * and the enabled Apply button serves as the "unsaved changes" flag.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Linq;

using Solrovan.Sys;

using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;
using MediaPlanner.Properties;


using storm.controls;
using storm.controls.planningGrid;

namespace MediaPlanner.Forms
{
	public partial class MediaPlanForm : Form, IMediaPlanEditor, IEditForm
	{
		/// <summary>
		/// Lazily yields one binding per button, each pairing the same action with that button;
		/// nothing is created until the sequence is enumerated.
		/// </summary>
		private IEnumerable<MouseActionBinding> GetBindings(MouseAction action,
			IEnumerable<MouseButtonInfo> buttons)
		{
			foreach (var b in buttons)
				yield return new MouseActionBinding(action, b);
		}

		private IEnumerable<ClickActionBinding> GetBindings(ClickAction action,
			IEnumerable<MouseClickInfo> buttons)
		{
			foreach (var b in buttons)
				yield return new ClickActionBinding(action, b);
		}

		/// <summary>
		/// 0x0010 is WM_CLOSE: when CheckChangesWhileClosing refuses, the message is swallowed
		/// before the base handler, so the window stays open.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 0x0010)
				if (!CheckChangesWhileClosing())
				{
					// Cancel closing.
					return;
				}
			base.WndProc(ref m);
		}

		/// <summary>
		/// With unsaved changes the prompt path saves, discards or keeps the form open by itself;
		/// only when nothing changed is the form closed directly without saving.
		/// </summary>
		private void cancelButton_Click(object sender, EventArgs e)
		{
            if (applyButton.Enabled)
            {
                CheckChangesWhileClosing();
                return;
            }

			Close(false);
		}

		/// <summary>
		/// Returns true when a pending close may proceed. Because Close() sets formState to Closing
		/// before closing the window, the WM_CLOSE it produces re-enters here and passes at once
		/// instead of prompting a second time.
		/// </summary>
		bool CheckChangesWhileClosing()
		{
			if (formState >= FormState.Closing) return true;

			DialogResult dialogResult = DialogResult.No;
			bool hasModifiedChanges = applyButton.Enabled;

			if (hasModifiedChanges)
			{
				dialogResult = MessageBox.Show(Resources.Str_SaveChangesText,
					Resources.Str_SaveChangesTitle,
					MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Question);

				// Cancel keeps the form open and leaves all edits in place.
				if (dialogResult == DialogResult.Cancel) return false;

				// A lock error makes saving impossible, so Yes becomes a close without saving;
				// false is returned because the form has already been closed here.
				if (dialogResult == DialogResult.Yes && lockEditor.ContainsError)
				{
					MessageBox.Show(string.Format("{0}:\n{1}\n{2}", Resources.Str_ExceptionHappen, lockEditor.ErrorText, Resources.Str_MpCloseWithoutSave),
						Resources.Str_Alert, MessageBoxButtons.OK, MessageBoxIcon.Error);
					Close(false);
					return false;
				}

				// On Yes or No this closes the form itself and returns its result; true then lets the
				// pending WM_CLOSE reach a form that is already closing.
				return Close(dialogResult == DialogResult.Yes);
			}

			return true;
		}

		/// <summary>
		/// Any result other than OK rolls back the grid and the plan's owners, then runs the
		/// discard branch of Close with call_close false, which resets the status and clears the
		/// cache without closing the form again. The lock is released in every case unless the
		/// objects are already disposed.
		/// </summary>
		private void MediaPlanForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult != DialogResult.OK)
			{
				if (mediaGridView != null)
				{
					// restoring initial state from a cache.
					mediaGridView.RejectChanges();
				}

				// remove all owners from the temporary post.
				MediaPlan.PrepareOwnersFromDb();

				// Action = "Cancel"
				Close(false, false);
			}

			if (!objectsDisposed && lockEditor != null)
			{
				lockEditor.Unlock();
			}
		}

		/// <summary>
		/// Moves the active cell one row up; the check keeps the row from going below 0.
		/// </summary>
		private void scrollUpButton_Click(object sender, EventArgs e)
		{
			if (planningGrid.ActiveCell.Row > 0)
				planningGrid.ActiveCell = new CellLocation(
					planningGrid.ActiveCell.Row - 1, planningGrid.ActiveCell.Column);
		}

		/// <summary>
		/// Jumps to row 0 in the same column; nothing happens when already at the top.
		/// </summary>
		private void scrollTopButton_Click(object sender, EventArgs e)
		{
			if (planningGrid.ActiveCell.Row > 0)
				planningGrid.ActiveCell = new CellLocation(
					0, planningGrid.ActiveCell.Column);
		}

		/// <summary>
		/// The last visible row is the limit: with 10 visible rows maxrow is 9, so row 9 stays put.
		/// With no rows maxrow is -1 and no move happens; a negative active row is also ignored.
		/// </summary>
		private void scrollDownButton_Click(object sender, EventArgs e)
		{
			int maxrow = mediaGridView.GetVisibleRowsCount() - 1;
			if (planningGrid.ActiveCell.Row < maxrow && planningGrid.ActiveCell.Row >= 0)
				planningGrid.ActiveCell = new CellLocation(
					planningGrid.ActiveCell.Row + 1, planningGrid.ActiveCell.Column);
		}

		/// <summary>
		/// Same bounds as one-row-down, but jumps straight to the last visible row.
		/// </summary>
		private void scrollBottomButton_Click(object sender, EventArgs e)
		{
			int maxrow = mediaGridView.GetVisibleRowsCount() - 1;
			if (planningGrid.ActiveCell.Row < maxrow && planningGrid.ActiveCell.Row >= 0)
				planningGrid.ActiveCell = new CellLocation(
					maxrow, planningGrid.ActiveCell.Column);
		}

		/// <summary>
		/// Creates one progress button per status and keeps them in statusButtons keyed by status.
		/// Reserved and Approved exist only outside simplified mode, so later code must not assume
		/// they have buttons.
		/// </summary>
		private void InitStatuses()
		{
			statusButtons.Add(MediaPlanStatus.None, progressControl.CreateButton());
			statusButtons.Add(MediaPlanStatus.Agreed, progressControl.CreateButton());

			if (IsSimplifiedMediaPlanStateCheckMode() == false)
			{
				statusButtons.Add(MediaPlanStatus.Reserved, progressControl.CreateButton());
				statusButtons.Add(MediaPlanStatus.Approved, progressControl.CreateButton());

				//set names
				statusButtons[MediaPlanStatus.Approved].Text = Resources.Str_MediaPlanApprovedStatus;
				statusButtons[MediaPlanStatus.Reserved].Text = Resources.Str_MediaPlanReservedStatus;
			}

			statusButtons.Add(MediaPlanStatus.ToAir, progressControl.CreateButton());
			statusButtons.Add(MediaPlanStatus.Closed, progressControl.CreateButton());
			statusButtons.Add(MediaPlanStatus.Blocked, progressControl.CreateButton());

			//set names
			statusButtons[MediaPlanStatus.None].Text = Resources.Str_MediaPlanNoneStatus;
			statusButtons[MediaPlanStatus.Agreed].Text = Resources.Str_MediaPlanAgreedStatus;
			statusButtons[MediaPlanStatus.ToAir].Text = Resources.Str_MediaPlanToAirStatus;
			statusButtons[MediaPlanStatus.Closed].Text = Resources.Str_MediaPlanClosedStatus;
			statusButtons[MediaPlanStatus.Blocked].Text = Resources.Str_MediaPlanBlockedStatus;

			//switch on current status
			statusButtons[this.initialStatus].Status = ProgressStatus.Completed;

			// Every button shares one click handler, which finds the status again through
			// GetStatus.
			foreach (IProgressButton b in statusButtons.Values)
			{
				b.Click += new EventHandler(statusButton_Click);
				progressControl.Buttons.Add(b);
			}
		}

		/// <summary>
		/// Enables only the buttons reachable from the plan's current status, each also gated by
		/// its own right. For example, from ToAir in full mode Approved, Closed and Blocked may be
		/// enabled, while in simplified mode Agreed may be too. Without the general change-status
		/// right every button is disabled.
		/// </summary>
		private void SetAllowedStatuses()
		{
			if (component.CheckPermission(RIGHTS.MEDIAPLAN_CHANGESTATUS, true))
			{
				statusButtons[MediaPlanStatus.None].Enabled =
					mediaPlan.Status == MediaPlanStatus.Agreed;
				statusButtons[MediaPlanStatus.Agreed].Enabled =
					mediaPlan.Status == MediaPlanStatus.None ||
					mediaPlan.Status == MediaPlanStatus.Approved ||
					mediaPlan.Status == MediaPlanStatus.Reserved ||
					(mediaPlan.Status == MediaPlanStatus.ToAir && IsSimplifiedMediaPlanStateCheckMode());

				if (IsSimplifiedMediaPlanStateCheckMode() == false)
				{
					statusButtons[MediaPlanStatus.Reserved].Enabled =
						(mediaPlan.Status == MediaPlanStatus.Agreed ||
						mediaPlan.Status == MediaPlanStatus.Approved) &&
						component.CheckPermission(RIGHTS.MEDIAPLAN_CHANGERESERVED, true);

					statusButtons[MediaPlanStatus.Approved].Enabled =
						(mediaPlan.Status == MediaPlanStatus.Agreed ||
						mediaPlan.Status == MediaPlanStatus.Reserved ||
						mediaPlan.Status == MediaPlanStatus.ToAir) &&
						component.CheckPermission(RIGHTS.MEDIAPLAN_CHANGEAPPROVED, true);
				}

				statusButtons[MediaPlanStatus.ToAir].Enabled =
					((mediaPlan.Status == MediaPlanStatus.Agreed && IsSimplifiedMediaPlanStateCheckMode()) ||
					mediaPlan.Status == MediaPlanStatus.Approved ||
					mediaPlan.Status == MediaPlanStatus.Closed ||
					mediaPlan.Status == MediaPlanStatus.Blocked)
                    && component.CheckPermission(RIGHTS.MEDIAPLAN_CHANGETOAIR, true);

				statusButtons[MediaPlanStatus.Closed].Enabled =
					(mediaPlan.Status == MediaPlanStatus.Blocked ||
					mediaPlan.Status == MediaPlanStatus.ToAir) &&
					component.CheckPermission(RIGHTS.MEDIAPLAN_CHANGECLOSED, true);

				statusButtons[MediaPlanStatus.Blocked].Enabled =
					mediaPlan.Status == MediaPlanStatus.ToAir &&
					component.CheckPermission(RIGHTS.MEDIAPLAN_CHANGEBLOCKED, true);
			}
			else
			{
				foreach (IProgressButton b in statusButtons.Values)
					b.Enabled = false;
			}

			//always enable current status
			if (statusButtons.ContainsKey(mediaPlan.Status))
				statusButtons[mediaPlan.Status].Enabled = true;
		}

		/// <summary>
		/// Confirms the change and, for Reserved, asks for a term. It then sets the plan's status
		/// and calls ApplyNewStatus, restoring the old status if that fails; on success it toggles
		/// the button states and marks the form as modified.
		/// </summary>
		private void statusButton_Click(object sender, EventArgs e)
		{
			IProgressButton b = (IProgressButton)sender;
			MediaPlanStatus newStatus = GetStatus(b);

			// Clicking the status that is both initial and current does nothing.
			if (newStatus == initialStatus && currentStatus == newStatus)
			{
				return;
			}

			if (AskStatus(currentStatus, newStatus))
			{
				if (newStatus == MediaPlanStatus.Reserved)
				{
					// Cancelling the reservation dialog aborts before the plan's status is
					// touched; on OK the term, the current time as start and the previous status
					// are stored.
					Reservation reserveForm = new Reservation();
					if (reserveForm.ShowDialog() != DialogResult.OK)
						return;
					mediaPlan.ReservTerm = reserveForm.ReservationTerm;
					mediaPlan.ReservDateFrom = DateTime.Now;
					mediaPlan.PrevStatus = currentStatus;
				}

				mediaPlan.Status = newStatus == currentStatus ? initialStatus : newStatus;

				//проверка на пересечения выходов роликов, если план не подтвержжденный
				if ((short)currentStatus < (short)MediaPlanStatus.Reserved) this.CheckSpotsByStatus();

				MediaPlanStatus newSimplifiedStatus = GetSimplifiedMediaPlanStatus(currentStatus);

				// On failure the plan's status is put back to currentStatus and the buttons are
				// left as they were.
				if (!ApplyNewStatus())
				{
					mediaPlan.Status = currentStatus;
					return;
				}

				// Toggles the clicked button and the button for the computed status; that status
				// must have a button in statusButtons.
				SwitchStatus(b);
				SwitchStatus(statusButtons[newSimplifiedStatus]);
				// Enabling Apply is what the closing logic treats as unsaved changes.
				SetApplyButtonState(true);

				// Compares statuses by their underlying short values: spot counts are recomputed
				// when the new status lies past Reserved and the old one lies before Approved.
				if ((short)newSimplifiedStatus > (short)MediaPlanStatus.Reserved && (short)currentStatus < (short)MediaPlanStatus.Approved)
				{
					UpdateSpotsCount();
				}
			}
		}

		/// <summary>
		/// Recomputes each phonogram's spot and day counts from the grid's statistics, then
		/// repaints the trailers grid. Nothing happens before the grid or the phonogram list
		/// exists.
		/// </summary>
		private void UpdateSpotsCount()
		{
			if (mediaGridView is null || phonograms is null) return;

			foreach (Phonogram t in phonograms)
			{
				SpotStatistics stat = mediaGridView.GetSpotStatistics(t);
				t.SpotsCount = stat.SpotsCount;
				t.DaysCount = stat.DaysCount;
			}

			trailersGrid.Invalidate();
		}

		/// <summary>
		/// Returns false without asking when the status would not change. The second button (No) is
		/// the default, so pressing Enter does not confirm.
		/// </summary>
		private bool AskStatus(MediaPlanStatus currentStatus, MediaPlanStatus newStatus)
		{
			if (currentStatus == newStatus) return false;

			return
				MessageBox.Show(string.Format(Resources.Str_StatusChangeConfirmation + " \"{0}\"?",
					statusButtons[newStatus].Text.ToLower()), Resources.Str_Confirmation,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2) == DialogResult.Yes;
		}

		/// <summary>
		/// Toggles only between NotStarted and Completed; any other status is left as is, and null
		/// is ignored.
		/// </summary>
		private static void SwitchStatus(IProgressButton button)
		{
			if (button == null)
				return;

			switch (button.Status)
			{
				case ProgressStatus.NotStarted:
					button.Status = ProgressStatus.Completed;
					break;
				case ProgressStatus.Completed:
					button.Status = ProgressStatus.NotStarted;
					break;
			}
		}

		private MediaPlanStatus GetCurrentStatus()
		{
			return currentStatus;
		}

		/// <summary>
		/// Reverse lookup by reference through the dictionary; a button not in it maps to None.
		/// </summary>
		private MediaPlanStatus GetStatus(IProgressButton button)
		{
			foreach (MediaPlanStatus status in statusButtons.Keys)
				if (statusButtons[status] == button)
					return status;

			return MediaPlanStatus.None;
		}

		/// <summary>
		/// Colours a trailer cell with the conflict colour when any of its external phonograms is
		/// flagged as removed; the first such one is enough.
		/// </summary>
		private void trailersGrid_CellFormatting(object sender,
			DataGridViewCellFormattingEventArgs e)
		{
			DataGridView view = (DataGridView)sender;

			// Return if the grid is still initializing.
			if (view.Rows.Count <= e.RowIndex)
				return;

			var phonogram = (Phonogram)view.Rows[e.RowIndex].DataBoundItem;

			// Return if the item is NULL.
			if (phonogram is null)
				return;

			// Return if the external trailers is empty.
			if (phonogram.InnerPhonograms is null || phonogram.InnerPhonograms.Count == 0)
				return;

			foreach (var ext in phonogram.GetExternalPhomograms())
				if (ext.RemovedFlag)
				{
					e.CellStyle.BackColor = component.Settings.ConflictColor;
					return;
				}
		}
		
		private void OnVerticalViewGridAddTrailer(object sender, EventArgs e)
		{
			AddSpot();
		}

		/// <summary>
		/// Maps the version selector to the grid. Index 0 gives version 0 with range (0,0), index 1
		/// gives version 1 with range (1,1), and any higher index gives version 1 with range (0,1).
		/// </summary>
		private void ApplyVersion()
		{
			if (mediaGridView == null)
			{
				return;
			}

			mediaGridView.CurrentVersion = (showVersions.SelectedIndex == 0 ? 0 : 1);
			mediaGridView.SetVersionRange((showVersions.SelectedIndex == 1 ? 1 : 0), (showVersions.SelectedIndex == 0 ? 0 : 1));

			//NOTE: grid CurrentVersion = 0 зарезервирована для варианта расчетного вставки.
			mediaGridView.ReadOnly =
				(versionSelectionPanel.Visible && showVersions.SelectedIndex == 0
				|| versionSelectionPanel.Visible && showVersions.SelectedIndex > 0 && !component.CheckPermission(RIGHTS.MEDIAPLAN_CHANGEOTHER, true)
				|| !versionSelectionPanel.Visible && !component.CheckPermission(mediaPlan.ContainsOwner(component.GetCurrentUser().Id) ? RIGHTS.MEDIAPLAN_CHANGEOWNED : RIGHTS.MEDIAPLAN_CHANGENOTOWNED, true)
				|| this.initialStatus == MediaPlanStatus.Closed || this.initialStatus == MediaPlanStatus.Blocked);

			// Counts depend on the selected version, so they are recomputed after switching.
			UpdateSpotsCount();
		}

		private void showVersions_SelectionChangeCommitted(object sender, EventArgs e)
		{
			ApplyVersion();
		}

		private void advertisingBlocksBtn_Click(object sender, EventArgs e)
		{
			// While this flag is set, toggling a block-type button leaves the grid filters
			// untouched.
			if (this._ignoreBlockTypeCheckBoxes) return;

			if (mediaGridView == null) return;

			using (new HourGlassCursor())
			{
				mediaGridView.Filters[GridBlockType.Advertisement] = advertisingBlocksBtn.Checked;
			}

			// Filtering changes which rows and columns exist, so the selection is cleared and the
			// vertical view is rebuilt from the grid.
			planningGrid.Selection.Clear();
			verticalViewGrid.UpdateGrid(mediaGridView);
		}

		private void showBlocksBtn_Click(object sender, EventArgs e)
		{
			if (this._ignoreBlockTypeCheckBoxes) return;

			if (mediaGridView == null) return;

			using (new HourGlassCursor())
			{
				mediaGridView.Filters[GridBlockType.Show] = showBlocksBtn.Checked;
			}

			planningGrid.Selection.Clear();
			verticalViewGrid.UpdateGrid(mediaGridView);
		}

		/// <summary>
		/// Same pattern as the advertising toggle, for news blocks.
		/// </summary>
		private void newsBlocksBtn_Click(object sender, EventArgs e)
		{
			if (this._ignoreBlockTypeCheckBoxes) return;

			if (mediaGridView == null) return;

			using (new HourGlassCursor())
			{
				mediaGridView.Filters[GridBlockType.News] = newsBlocksBtn.Checked;
			}

			planningGrid.Selection.Clear();
			verticalViewGrid.UpdateGrid(mediaGridView);
		}

		private void musicBlocksBtn_Click(object sender, EventArgs e)
		{
			if (this._ignoreBlockTypeCheckBoxes) return;

			if (mediaGridView == null) return;

			using (new HourGlassCursor())
			{
				mediaGridView.Filters[GridBlockType.Music] = musicBlocksBtn.Checked;
			}

			planningGrid.Selection.Clear();
			verticalViewGrid.UpdateGrid(mediaGridView);
		}

		/// <summary>
		/// Same pattern, for blocks without a type.
		/// </summary>
		private void untypedBlocksBtn_Click(object sender, EventArgs e)
		{
			if (this._ignoreBlockTypeCheckBoxes) return;

			if (mediaGridView == null) return;

			using (new HourGlassCursor())
			{
				mediaGridView.Filters[GridBlockType.Undefined] = untypedBlocksBtn.Checked;
			}

			planningGrid.Selection.Clear();
			verticalViewGrid.UpdateGrid(mediaGridView);
		}

		/// <summary>
		/// Hides or shows grid rows with no content; the selection and vertical view are reset as
		/// for block filters.
		/// </summary>
		private void onlyFilledRowsBtn_Click(object sender, EventArgs e)
		{
			if (this._ignoreBlockTypeCheckBoxes) return;

			if (mediaGridView == null) return;

			using (new HourGlassCursor())
			{
				mediaGridView.Filters.HideEmptyRows = onlyFilledRowsBtn.Checked;
			}
			planningGrid.Selection.Clear();
			verticalViewGrid.UpdateGrid(mediaGridView);
		}

		/// <summary>
		/// Hides or shows grid columns with no content, with the same reset.
		/// </summary>
		private void onlyFilledColumnsBtn_Click(object sender, EventArgs e)
		{
			if (this._ignoreBlockTypeCheckBoxes) return;

			if (mediaGridView == null) return;

			using (new HourGlassCursor())
			{
				mediaGridView.Filters.HideEmptyColumns = onlyFilledColumnsBtn.Checked;
			}
			planningGrid.Selection.Clear();
			verticalViewGrid.UpdateGrid(mediaGridView);
		}

		/// <summary>
		/// The scroll value is used directly as the row index, and only while a column is active.
		/// </summary>
		private void detailsScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			if (planningGrid.ActiveCell.Column >= 0)
				planningGrid.ActiveCell = new CellLocation(
					e.NewValue, planningGrid.ActiveCell.Column);
		}

		/// <summary>
		/// Reapplies input bindings, grid colours and conflict highlighting after settings change.
		/// </summary>
		private void Settings_Changed(object sender, EventArgs e)
		{
			RefreshBindings();
			this.mediaGridHelper.RefreshGridColors();
			this.mediaGridHelper.RefreshConflicts(conflicts);
		}

		/// <summary>
		/// Returns false when the form must stay open: after a failed save, or when
		/// CheckQuestionSpots reports spots to resolve after a save that succeeded. Otherwise it
		/// sets DialogResult, saves the profile unless the result is Abort, and closes the window
		/// when call_close is true.
		/// </summary>
		public bool Close(bool saveData, bool call_close = true)
		{
			if (saveData)
			{
				if (TrySaveData())
				{
					//Fix bug: approve & save.
					mediaGridView.MediaGrid.ResetCache();
					component.UpdateMediaPlanGrid();
					ApplyVersion();

					if (CheckQuestionSpots()) return false;
					DialogResult = DialogResult.OK;
				}
				else
				{
					/* если была ошибка сохранения, то восстанавливаем текущий медиаплан из БД и обновляем грид */
					component.UpdateMediaPlanGrid();
					ApplyVersion();
					return false;
				}
			}
			else
			{
				// Discarding reverts the status to initialStatus and drops the plan's cached data;
				// a MultiLocal plan also gets an empty schedule object.
				if (mediaPlan.PlanType == MediaPlanType.MultiLocal)
				{
					mediaPlan.Schedule = new Schedule(-1);
				}

				MediaPlan.Status = initialStatus;
				component.DataAccessor.ClearMediaPlanCache(MediaPlan.Id);

				/* если была ошибка авторизации, то ни чего не выводим */
				if (DialogResult != DialogResult.Abort)
				{
					DialogResult = DialogResult.Cancel;
				}
			}

			/* если была ошибка авторизации, то настройки не сохраняем */
			if (DialogResult != DialogResult.Abort)
				SaveProfile();

			if (call_close)
			{
				// Closing must be set before Close() so the WM_CLOSE it raises passes
				// CheckChangesWhileClosing without prompting.
				this.formState = FormState.Closing;

				Close();

				this.formState = FormState.Closed;
			}

			return true;
		}

		/// <summary>
		/// Saves the plan in a fixed order: validate, check for a duplicate name and log a status
		/// change. Plans that were Blocked or Closed only store their new status. Otherwise form
		/// values are copied in, costs computed, the plan added or updated, phonograms and grid
		/// changes saved, tariffs, dates and owners stored, and initialStatus updated. Returns
		/// false only before anything is written.
		/// </summary>
		public bool TrySaveData()
		{
			// An automatic name is used only for a new plan (Id -1) when the setting is on;
			// otherwise the text box value is used.
			string mediaplanName = component.Settings.MediaplanNameAutoGenerate && mediaPlan.Id == -1
				? component.DataAccessor.GetNextMediaplanName()
				: mediaplanNameTextBox.Text;

			if (!ValidateData())
			{
				return false;
			}

			//Если запрещено разрешать одинаковые имена, то делаем проверку на существование в таблице.
			if (component.Settings.DisableEqualsMediaPlanNameCheck &&
				component.DataAccessor.MediaplanNameExists(mediaPlan.Id, mediaplanName))
			{
				MessageBox.Show(Resources.Str_EqualsMediaPlanName, Resources.Str_Error,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			//logging statuses changes.
			if (!mediaPlan.IsNew() && mediaPlan.Status != this.initialStatus)
			{
				if (mediaPlan.Status == MediaPlanStatus.Reserved)
				{
					component.WriteLog(string.Format("@ Change mediaplan status @ Mediaplan={0}({1}), Status={2}, Info={3}",
						mediaPlan.Id, mediaPlan.Name, mediaPlan.Status.ToString(), string.Format("Reserved for:{0}hour(s)",
							mediaPlan.ReservTerm.HasValue ? mediaPlan.ReservTerm : 0)), Actions.MEDIAPLAN_CHANGE_STATUS);
				}
				else
				{
					component.WriteLog(string.Format("@ Change mediaplan status @ Mediaplan={0}({1}), Status={2}",
						mediaPlan.Id, mediaPlan.Name, mediaPlan.Status.ToString()), Actions.MEDIAPLAN_CHANGE_STATUS);
				}
			}

			//Остановка закрытого или заблокированного медиаплана.
			if (this.initialStatus == MediaPlanStatus.Blocked || this.initialStatus == MediaPlanStatus.Closed)
			{
				mediaPlan.Status = GetCurrentStatus();
				this.initialStatus = mediaPlan.Status;
				component.DataAccessor.UpdateMediaPlan(mediaPlan);

				return true;
			}

			//Редактирование медиаплана
			mediaPlan.Name = mediaplanName;
			mediaPlan.ModifyDate = DateTime.Now;
			mediaPlan.Description = commentEdit.Text.Trim();
			mediaPlan.BeginDate = beginPeriodPicker.Value.Date;
			mediaPlan.EndDate = endPeriodPicker.Value.Date;

			if (mediaGridView.ContainsModifiedBlocks())
				mediaPlan.LastPositionChangedTime = DateTime.Now;

			if (mediaPlan.PlanType == MediaPlanType.MultiLocal)
			{
				mediaPlan.Schedule = mediaPlan.ScheduleItems.FirstOrDefault(x => { return x.IsFederalSchedule; } );
			}

			if (mediaPlan.UserCreator == null)
			{
				mediaPlan.UserCreator = component.GetCurrentUser();
			}

			// Last state.
			mediaPlan.Status = GetCurrentStatus();

			tariffication.DiscardGrid();

			// For Reserved and later statuses the selector moves off version 0 before the released
			// cost is taken, which also raises its index-changed handler.
			if (mediaPlan.Status >= MediaPlanStatus.Reserved && TariffScaleValuesContains)
			{
				if (showVersions.SelectedIndex == 0)
					showVersions.SelectedIndex = 1;
				mediaPlan.ReleasedCost = tariffication.GetCost(false, false);
			}

			if (TariffScaleValuesContains)
				mediaPlan.Cost = tariffication.GetCost(true, true);

			// If status changed before.
			if (mediaPlan.Payment == null)
			{
				mediaPlan.Payment = (PaymentType)paymentWay.SelectedItem;
			}

			// Colect log information.
			// Fix bug: save schedule

			SaveCurrentLocation();

			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("Contractor={0}({1}), ", mediaPlan.Covenantee.Id, mediaPlan.Covenantee.Name);
			sb.AppendFormat("Network={0}({1}), ", mediaPlan.Network.Id, mediaPlan.Network.Name);
			// For a MultiLocal plan mediaPlan.Schedule is the federal item found above, which
			// PrepareRootScheduleForMultilocal puts in every such plan's schedule items;
			// Covenantee and Network are dereferenced the same way.
			sb.AppendFormat("Schedule={0}({1}), ", mediaPlan.Schedule.Id, mediaPlan.Schedule.Name);
			sb.AppendFormat("Type={0}, ", mediaPlan.PlanType);
			sb.AppendFormat("From={0}, ", mediaPlan.BeginDate.ToString());
			sb.AppendFormat("To={0}, ", mediaPlan.EndDate.ToString());
			sb.AppendFormat("Status={0}", mediaPlan.Status);

			// A new plan receives its Id from the insert; schedules, or players and profiles, are
			// written only when that Id is positive.
			if (mediaPlan.IsNew())
			{
				mediaPlan.Id = component.DataAccessor.AddMediaPlan(mediaPlan);

				if (mediaPlan.Id > 0 && mediaPlan.PlanType == MediaPlanType.MultiLocal && mediaPlan.ScheduleItems.Count > 0)
				{
					component.DataAccessor.AddMediaPlanSchedule(mediaPlan);
				}
				else if (mediaPlan.Id > 0 && (mediaPlan.PlanType == MediaPlanType.Network))
				{
					component.DataAccessor.UpdatePlayersByMediaplan(mediaPlan.Id, mediaPlan.Players);
					component.DataAccessor.UpdatePlayerProfilesByMediaplan(mediaPlan.Id, mediaPlan.Profiles);
				}

				StringBuilder sb1 = new StringBuilder();
				sb1.AppendFormat("@ Create mediaplan @ Mediaplan={0}({1}), ", mediaPlan.Id, mediaPlan.Name);
				sb1.Append(sb.ToString());
				component.WriteLog(sb1.ToString(), Actions.MEDIAPLAN_UPDATE);
			}
			else
			{
				component.DataAccessor.UpdateMediaPlan(mediaPlan);

				if (mediaPlan.PlanType == MediaPlanType.MultiLocal && mediaPlan.ScheduleItems.Count > 0)
				{
					component.DataAccessor.UpdateMediaPlanSchedules(mediaPlan);
				}

				StringBuilder sb2 = new StringBuilder();
				sb2.AppendFormat("@ Update mediaplan @ Mediaplan={0}({1}), ", mediaPlan.Id, mediaPlan.Name);
				sb2.Append(sb.ToString());
				component.WriteLog(sb2.ToString(), Actions.MEDIAPLAN_UPDATE);
			}

			// Remove spots and phonograms.
			foreach (Phonogram p in phonograms.ReferenceSet.RemovedValues)
			{
				component.DataAccessor.DeletePhonogram(p);
				component.DataAccessor.RemoveAllSpotFromVersion(p, mediaGridView.CurrentVersion);
			}

			// Update phonograms with preserving the plan number.
			foreach (Phonogram p in phonograms.ReferenceSet.Items)
			{
				// The plan number is saved first and put back afterwards.
				var savedPlanNumber = p.PlanNumber;

				component.DataAccessor.UpdatePhonogram(p);

				p.PlanNumber = savedPlanNumber;
			}

			// Call only after removing phonograms.
			mediaGridView.SaveChanges(true);

			//Call after mediaGridView.SaveChanges
			this.phonograms.ReferenceSet.ClearRemovedItems();

			tariffication.Save(component);

			// Points every phonogram at the saved plan object, which may have just received its
			// Id.
			foreach (Phonogram p in phonograms.ReferenceSet.Items)
			{
				p.MediaPlan = mediaPlan;
			}
			
			// Reservation data is kept only while the plan is Reserved.
			if (mediaPlan.Status != MediaPlanStatus.Reserved)
			{
				mediaPlan.ReservTerm = null;
				mediaPlan.ReservDateFrom = null;
				mediaPlan.PrevStatus = null;
			}
			mediaPlan.Payment = (PaymentType)paymentWay.SelectedItem;

			Organization payer = (Organization)payersList.SelectedItem;
			// A payer whose Id is 0 or less stands for "no payer" and is stored as null.
			mediaPlan.Organization = payer.Id <= 0 ? null : payer;

			// Dates are refreshed from the store before the final update, then owners are saved
			// under the plan's Id.
			component.DataAccessor.RefreshMediaPlanDates(mediaPlan);
			component.DataAccessor.UpdateMediaPlan(mediaPlan);
			component.DataAccessor.OwnersSave(mediaPlan.Id, MediaPlan.GetOwners());

			//Обновление имени на экране
			mediaplanNameTextBox.Text = mediaplanName;

			mediaPlan.BeginDate = beginPeriodPicker.Value.Date;
			mediaPlan.EndDate = endPeriodPicker.Value.Date;

			// Later closes and status changes compare against the status just saved.
			initialStatus = mediaPlan.Status;
			return true;
		}

		/// <summary>
		/// Clears date errors; the view interval is recalculated only for the one-, two- and
		/// four-week views.
		/// </summary>
		private void beginPeriodPicker_ValueChanged(object sender, EventArgs e)
		{
			errorProvider.SetError(beginPeriodPicker, "");
			errorProvider.SetError(endPeriodPicker, "");

			//focus on new date-starter if it was chosen from mediapan period tab
			ViewIntervalType view = GetViewIntervalType();

			if (view == ViewIntervalType.Week1 || view == ViewIntervalType.Week2 || view == ViewIntervalType.Week4)
				RecalculateViewInterval();
		}

		/// <summary>
		/// Adjusts the add parameters and queues a cost update for the newly selected version.
		/// </summary>
		private void showVersions_SelectedIndexChanged(object sender, EventArgs e)
		{
			AdjustAddParameters();
			this.uiEvents.PushEvent(UiEvents.UpdateCost);
		}
	}
}
