/*
 * Handles the media plan editing form's actions: removing and playing spots, validating and saving
 * edits, loading the form, editing owners, building the spot-type menu, changing the viewed
 * period, remembering the active cell, listing spot discounts and binding grid mouse actions. Most
 * handlers work on shared form state: the phonograms list, mediaGridView and planningGrid, the
 * version chosen in showVersions and the apply button state. Edits mark grid blocks as modified
 * and enable Apply. ApplyChanges saves them, and it runs before any period change so that pending
 * edits are saved before the grid is reloaded. Loading picks the schedules and selects one before
 * cost, conflict and profile setup, and it can end early in read-only mode.
 */
using System;
using System.Linq;
using System.Data;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using storm.controls.planningGrid;
using MediaPlanner;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;
using Solrovan.Sys;
using storm.controls;
using MediaPlanner.Properties;
using D23API.Broadcasts.Models;

namespace MediaPlanner.Forms
{
	public partial class MediaPlanForm : Form, IMediaPlanEditor, IEditForm
	{
		#region Handlers

		/// <summary>
		/// Removes the selected spot from every grid cell of the chosen version, logs the removal,
		/// drops it from phonograms and closes the gap in plan numbers. Each refusal or cancel
		/// returns before any change is made.
		/// </summary>
		private void removeTrailerToolStripButton_Click(object sender, EventArgs e)
		{
			if (trailersGrid.SelectedRows.Count == 0)
			{
				return;
			}

			Phonogram currentTrailer = (Phonogram)(trailersGrid.SelectedRows[0].DataBoundItem);
			int selectedVersion = showVersions.SelectedIndex;
			// In version 0 the spot cannot be removed while the plan is Reserved, Approved, ToAir,
			// Blocked or Closed, whatever its placements.
			if (selectedVersion == 0)
			{
				if (currentStatus == MediaPlanStatus.Reserved
					 || currentStatus == MediaPlanStatus.Approved
					 || currentStatus == MediaPlanStatus.ToAir
					 || currentStatus == MediaPlanStatus.Blocked
					 || currentStatus == MediaPlanStatus.Closed)
				{
					MessageBox.Show(Resources.Str_PhonogramIsInUse, Resources.Str_Warning, MessageBoxButtons.OK,
					                MessageBoxIcon.Warning);
					return;
				}
			}

			// For versions 1 and 2, removal is refused only when the spot is placed in version 0
			// in the grid and also exists in version 0 in the data accessor; both checks must
			// hold.
			if (selectedVersion == 1
			    || selectedVersion == 2)
			{
				if (mediaGridView.CheckInUse(currentTrailer, 0))
				{
					if (component.DataAccessor.SpotExistsInVersion(currentTrailer, 0))
					{
						MessageBox.Show(Resources.Str_PhonogramIsInUse, Resources.Str_Warning, MessageBoxButtons.OK,
						                MessageBoxIcon.Warning);
						return;
					}
				}
			}

			// Indexes 1 and 2 address the same grid version: a selection of 2 becomes 1 here, so
			// the confirmation, the removal loop and the re-check all use version 1.
			selectedVersion = selectedVersion == 2 ? 1 : selectedVersion;
			// Confirmation is asked only if the spot is actually placed in this version; an
			// unplaced spot is removed from the list without a prompt.
			if (mediaGridView.CheckInUse(currentTrailer, selectedVersion))
			{
				if (MessageBox.Show(Resources.Str_ConfirmToDeleteSpot_Text, Resources.Str_ConfirmToDeleteSpot_Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question)
				    == DialogResult.Cancel)
				{
					return;
				}
			}
			
			for (int i = 0; i != mediaGridView.Rows.Count; ++i)
			{
				for (int j = 0; j != mediaGridView.ColumnsCount; ++j)
				{
					mediaGridView.RemoveTrailer(i, j, currentTrailer, selectedVersion);
				}
			}

			// If the grid still reports the spot in use after the loop, the handler warns and
			// stops before logging, so the list keeps any spot the grid still shows.
			if (mediaGridView.CheckInUse(currentTrailer, selectedVersion))
			{
				MessageBox.Show(Resources.Str_PhonogramIsInUse, Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			var message = new StringBuilder();
			message.AppendFormat("@ Remove spot from mediaplan @ Mediaplan={0}({1}), ", MediaPlan.Id, MediaPlan.Name);
			message.AppendFormat("Spot={0}({1}), ", currentTrailer.Id, currentTrailer.Text);
			message.AppendFormat("Contractor={0}({1}), ", MediaPlan.Covenantee.Id, MediaPlan.Covenantee.Name);
			message.AppendFormat("Number={0}, ", currentTrailer.PlanIdentifier);
			message.AppendFormat("Type={0}, ", currentTrailer.Type.Name);
			if (currentTrailer.DDB_ID != null)
			{
				// Element is appended only for a non-null DDB_ID; otherwise the message ends with
				// the trailing "Type=..., " separator.
				message.AppendFormat("Element={0}",  currentTrailer.DDB_ID);
			}
			component.WriteLog(message.ToString(), Actions.Delete);

			phonograms.Remove(currentTrailer);
			// Closes the numbering gap: removing plan number 3 from spots numbered 1 to 5 turns 4
			// and 5 into 3 and 4, and numbers below 3 stay unchanged.
			short oldPlanNumber = currentTrailer.PlanNumber;
			foreach (Phonogram elem in phonograms)
			{
				if (elem.PlanNumber > (oldPlanNumber))
				{
					elem.PlanNumber--;
				}
			}
			decrementTrailes.DecrementTrailerNumber(oldPlanNumber);
			// The selection handler is invoked directly so that its handling runs against the list
			// as it stands after the removal.
			trailersGrid_SelectionChanged(this, EventArgs.Empty);
			trailersGrid.Invalidate();
			
			// The removal only changes the form's state, so every block is marked modified and
			// Apply is enabled to persist it.
			mediaGridView.SetAllModified();
			SetApplyButtonState(true);
		}

		private void playTrailerToolStripButton_Click(object sender, EventArgs e)
		{
			if (trailersGrid.SelectedRows.Count == 0)
			{
				return;
			}

			Phonogram currentTrailer = (Phonogram)(trailersGrid.SelectedRows[0].DataBoundItem);
			// A selected row may have no bound spot; in that case nothing is played.
			if (currentTrailer == null)
			{
				return;
			}
			mediaGridHelper.PlayPhonogram(currentTrailer);
		}

		/// <summary>
		/// Runs three checks in order and returns false at the first failure: a name made only of
		/// whitespace counts as empty and is flagged by errorProvider, then the bonus limits are
		/// checked, then every spot number in modified blocks must match a PlanNumber in
		/// phonograms.ReferenceSet.
		/// </summary>
		private bool ValidateData()
		{
			if (mediaplanNameTextBox.Text.Trim() == string.Empty)
			{
				errorProvider.SetError(mediaplanNameTextBox, Resources.Str_EmptyOrganizationNameError);
				return false;
			}

			if (!CanBonusedSpotAdd())
			{
				return false;
			}		 

			var spotsNumbers = mediaGridView.GetModifiedBlocksSpotNumbers();
			var list = new List<Phonogram>(phonograms.ReferenceSet.Items);
			// For example, if modified blocks reference numbers 1, 2 and 5 but the set holds only
			// 1 to 4, the form shows an error and validation fails.
			foreach (var planNumber in spotsNumbers)
			{
				if (!list.Exists(ph => ph.PlanNumber == planNumber))
				{
					MessageBox.Show(Resources.Str_IncorrectSpotsState, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			
			return true;
		}

		/// <summary>
		/// Without MP_ADD_SPOT_BONUS, any change that leaves a nonzero bonused count is refused. A
		/// MaxBonusCount of 0, the MP_ADD_OVER_BONUS right or an unchanged bonused count skips the
		/// limit check.
		/// </summary>
		private bool CanBonusedSpotAdd()
		{
			int bonusedSpotsCount = mediaGridView.GetSpotsCount(MediaGridView.SpotsCountFlags.Bonused);
			if (!component.CheckPermission(RIGHTS.MP_ADD_SPOT_BONUS, true) && bonusedSpotsCount > 0 && OldBonusedSpotsCount != bonusedSpotsCount)
			{
				MessageBox.Show(Resources.Str_AddSpotBonusPermission, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			if(mediaPlan.TariffScale.MaxBonusCount == 0 || component.CheckPermission(RIGHTS.MP_ADD_OVER_BONUS, true) )
				return true;
			
			if (OldBonusedSpotsCount == bonusedSpotsCount)
				return true;

			// In percentage mode the count becomes a truncated percentage of all spots: 3 bonused
			// of 40 gives 300/40 = 7, which fails a limit of 5. With no spots at all the value is
			// 0 and always passes.
			if (mediaPlan.TariffScale.IsMaxBonusCountPercentage)
			{
				var spotsCount = mediaGridView.GetSpotsCount(MediaGridView.SpotsCountFlags.All);
				var percentCount = spotsCount == 0 ? 0 : bonusedSpotsCount*100/spotsCount;
				bonusedSpotsCount = percentCount;
			}
			if (mediaPlan.TariffScale.MaxBonusCount < bonusedSpotsCount)
			{
				MessageBox.Show(Resources.Str_MaxSpotBonusedOverMax,
					Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}
	    public bool CheckQuestionSpots()
	    {
	        return false;
	    }

	    private void okButton_Click(object sender, EventArgs e)
		{
			if (lockEditor.ContainsError)
			{
                MessageBox.Show(string.Format("{0}:\n{1}\n{2}", Resources.Str_ExceptionHappen, 
                    lockEditor.ErrorText, Resources.Str_MpCloseWithoutSave), Resources.Str_Alert,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }          
			// When the lock editor holds an error, the form closes without saving, after the
			// message above; otherwise it closes with saving.
			Close(!lockEditor.ContainsError);
		}

		private void applyButton_Click(object sender, EventArgs e)
		{
			ApplyChanges();
		}

		/// <summary>
		/// With a lock error the form closes without saving and returns false. Otherwise
		/// TrySaveData decides the result. The grid refresh, ApplyVersion and the interval
		/// recalculation run whether or not the save succeeded.
		/// </summary>
		private bool ApplyChanges(bool refresh_interval = true)
		{
			if (lockEditor.ContainsError)
			{
                MessageBox.Show(string.Format("{0}:\n{1}\n{2}", Resources.Str_ExceptionHappen,
                     lockEditor.ErrorText, Resources.Str_MpCloseWithoutSave), Resources.Str_Alert,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close(false);
				return false;
			}
			bool saved = TrySaveData();
			if(saved)
				{

				    mediaGridView.MediaGrid.ResetCache();
				    // After a save, Apply stays enabled only if the grid still reports modified
				    // blocks.
				    SetApplyButtonState(mediaGridView.ContainsModifiedBlocks());
				    
					if(MediaPlan.PlanType == MediaPlanType.MultiLocal)
					{
					    // Multi-local plans are switched back to the first schedule in the list
					    // after a successful save.
					    schedulesComboBox.SelectedIndex = 0;
					    SetSchedule(MediaPlan.Schedule);
					}
				    SaveDefaultMediaplanViewInterval();
				}
			component.UpdateMediaPlanGrid();
			ApplyVersion();
			CheckQuestionSpots();
		    // ApplySelectedIntervalToGrid passes false here, so that saving does not recalculate
		    // the view interval while a new period is being applied.
		    if (refresh_interval && GetViewIntervalType() == ViewIntervalType.Mediaplan)
                RecalculateViewInterval();
            return saved;
		}

		private void MediaPlanForm_Load(object sender, EventArgs e)
		{
			// The loading flag covers only the owner, layout and settings setup. It is cleared
			// before any schedule is selected.
			IsMediaPlanLoading = true;

			PrepareManagersForMediaplan();

			networkNameLabel.Text = MediaPlan.Network.Name;

			schedulesComboBox.Enabled = (MediaPlan.PlanType != MediaPlanner.ObjectModel.MediaPlanType.MultiLocal);

			changeSpotToolStripButton.Enabled = false;
			createSpotCopyToolStripButton.Enabled = false;

			
			verticalViewGrid.LoadLayout(component.SettingsNode);

			gridSettings = new GridSettings(component, this);

			IsMediaPlanLoading = false;

			// A new multi-local plan gets its root schedules prepared and the first listed
			// schedule set, and every block is marked modified so the whole plan counts as
			// unsaved.
			if (MediaPlan.IsNew())
			{
				if (MediaPlan.PlanType == MediaPlanner.ObjectModel.MediaPlanType.MultiLocal)
				{
					List<Schedule> rootSchedules = new List<Schedule>(MediaPlan.ScheduleItems);
					MediaPlannerControlHelper.PrepareRootScheduleForMultilocal(rootSchedules, MediaPlan.Schedule);

					FillSchedulesList(rootSchedules);

					SetSchedule((Schedule) schedulesComboBox.SelectedItem);
					mediaGridView.SetMediaPlanAllModified();
				}
				else
				{
					FillSchedulesList(new Schedule[] { MediaPlan.Schedule }.ToList());
					schedulesComboBox.SelectedValue = MediaPlan.Schedule.Id;
					SetSchedule(MediaPlan.Schedule);

					RefreshGrid();
				}
			}
			else
			{//edit mode
				// In edit mode a schedule selection that reports an error aborts the form without
				// saving. A false result without an error leaves the form read-only and skips
				// cost, conflict, profile and event setup below.
				bool isError;
				if (MediaPlan.PlanType == MediaPlanner.ObjectModel.MediaPlanType.MultiLocal)
				{
					List<Schedule> rootSchedules = new List<Schedule>(MediaPlan.ScheduleItems);
					MediaPlannerControlHelper.PrepareRootScheduleForMultilocal(rootSchedules, MediaPlan.Schedule);
					FillSchedulesList(rootSchedules);
				}
				else
				{
					FillSchedulesList(new Schedule[] { MediaPlan.Schedule }.ToList());
				}
				var selectedSchedule = (Schedule) schedulesComboBox.SelectedItem;
				bool result = SetScheduleWithCancelation(selectedSchedule, out isError);
				if (isError)
				{
				    DialogResult = DialogResult.Abort;
				    Close(saveData: false);
				    return;
				}
				if (!result)
				{
					SetReadOnlyState(true);
					return;
				}
			}

			uiEvents.PushEvent(UiEvents.UpdateCost);

			mediaGridHelper.RefreshConflicts(conflicts);

			LoadProfile();
			SetStartLocation();

			// Event handlers are attached only after the schedule is in place, so the initial load
			// does not raise them.
			verticalViewGrid.OnCursorPositionChangedEvent += OnVerticalGridCursorPositionChanged;
			verticalViewGrid.AddTrailer += OnVerticalViewGridAddTrailer;

			paymentWay.SelectedIndexChanged += paymentWay_IndexChanged;
			payersList.SelectedIndexChanged += payersList_IndexChanged;

			UpdateSpotTypesDropDown();

			vatPanel.Visible = (component.Settings.VatEnabled);
		}

		private void PrepareManagersForMediaplan()
		{
			tb_managers.Tbox.ReadOnly = true;
			tb_managers.ButtonAction.Click += ManagersButton_Click;
			tb_managers.Tbox.Text = MediaPlannerEntityHelper.MediaplanOwnersToString(MediaPlan.GetOwners().ToList());
		}
		private void ManagersButton_Click(object sender, EventArgs e)
		{
			//проверим, есть ли право на работу с медиапланом
			if (!component.CheckPermission(RIGHTS.MP_READ, false))
				return;

			//если есть вообще право на работу с медиапланами, проверим, есть ли права на редактирование конкретного медиаплана
			if (component.CheckPermission((MediaPlan.ContainsOwner(component.GetCurrentUser().Id) ? RIGHTS.MP_CHANGE : RIGHTS.MP_CREATE), false))
			{
				// Reached only with MP_READ, plus MP_CHANGE when the current user already owns the
				// plan or MP_CREATE when the user does not. The owner text below is refreshed even
				// when editing was not allowed.
				var editedOwners = MediaPlannerEntityHelper.EditMediaplanOwners(component.DataAccessor.GetUsers(), MediaPlan.GetOwners().ToList(), this);
				MediaPlan.SetOwners(editedOwners);
			}

			tb_managers.Tbox.Text = MediaPlannerEntityHelper.MediaplanOwnersToString(MediaPlan.GetOwners().ToList());
		}

		/// <summary>
		/// Builds one menu item per distinct show type and broadcast pair from the tariff scale's
		/// base costs. When there are no costs, every show type is used with a null broadcast. The
		/// tuple stored in Tag is what SpotTypeToolStripItemClick passes to addTrailer.
		/// </summary>
		private void UpdateSpotTypesDropDown()
		{
			addTrailerBtn.DropDownItems.Clear();

			var costs = component.DataAccessor.GetBaseCosts(MediaPlan.TariffScale);
			var specialTrailerTypes = costs.Select(x => new Tuple<SpotShowType, IBroadcast>(x.ShowType, x.Broadcast)).Distinct().ToList();
			if (specialTrailerTypes.Count == 0)
			{
				specialTrailerTypes = component.DataAccessor.GetSpotShowTypes()
					.Select(x => new Tuple<SpotShowType, IBroadcast>(x, null)).ToList();
			}
			// Sorting is by show type name only, so one name can appear twice with different
			// broadcasts.
			specialTrailerTypes = specialTrailerTypes.OrderBy(x => x.Item1.Name).ToList();
			
			foreach (var trailerKind in specialTrailerTypes)
			{
				ToolStripItem menuItem = new ToolStripMenuItem();
				menuItem.Text = trailerKind.Item1.Name;
				menuItem.Tag = trailerKind;
				menuItem.Click += new System.EventHandler(SpotTypeToolStripItemClick);
				addTrailerBtn.DropDownItems.Add(menuItem);
			}
		}

		void SpotTypeToolStripItemClick(object sender, System.EventArgs e)
		{
			ToolStripMenuItem currentMenuItem = (ToolStripMenuItem) sender;
			var elem = (Tuple<SpotShowType, IBroadcast>) currentMenuItem.Tag;
			addTrailer(elem);
		}

		/// <summary>
		/// Scans display columns, mapped to grid columns through ColumnMapping, for the block at
		/// the saved row whose date equals the saved block date; the first match wins and column 0
		/// is the fallback. The cell is activated only when both indexes fit the current mappings.
		/// </summary>
		private void SetStartLocation()
		{
			int currentRow = mediaPlan.Settings.CurrentRow;
			int currentColumn = 0;
			for (int i = 0; i != planningGrid.ColumnMapping.Count; ++i)
			{
				int j = planningGrid.ColumnMapping[i];
				GridBlock block = mediaGridView.GetBlock(j, currentRow);
				if ((block != null) && (block.Date == mediaPlan.Settings.CurrentBlockDate))
				{
					currentColumn = i;
					break;
				}
			}
			if (currentRow < planningGrid.RowMapping.Count && currentColumn < planningGrid.ColumnMapping.Count)
			{
				planningGrid.ActiveCell = new CellLocation(currentRow, currentColumn);
			}
		}

		/// <summary>
		/// Stores the active cell as a grid row and a block date rather than display positions.
		/// Nothing is stored when the grid is empty or no cell is active. The row is stored even
		/// when no block exists there, while the date is kept from before.
		/// </summary>
		private void SaveCurrentLocation()
		{
			if ((planningGrid.ColumnMapping.Count == 0) || planningGrid.RowMapping.Count == 0)
			{
				return;
			}
			if ((planningGrid.ActiveCell.Column < 0) || (planningGrid.ActiveCell.Row < 0))
			{
				return;
			}
			int column = planningGrid.ColumnMapping[planningGrid.ActiveCell.Column];
			int row = planningGrid.RowMapping[planningGrid.ActiveCell.Row];
			GridBlock block = mediaGridView.GetBlock(column, row);
			if (block != null)
			{
				mediaPlan.Settings.CurrentBlockDate = block.Date;
			}
			mediaPlan.Settings.CurrentRow = row;
		}

		private void FillSchedulesList(List<Schedule> schedules)
		{
			schedulesComboBox.ValueMember = "Id";
			schedulesComboBox.DisplayMember = "Name";
			schedulesComboBox.DataSource = schedules;
		}

		private void FillPayersList()
		{
			List<Organization> payers = component.DataAccessor.GetOrganizations(MediaPlan.Covenantee);
			// A nameless placeholder organization at index 0 lets the list show no payer.
			Organization empty = new Organization();
			empty.Name = " ---- ";
			payers.Insert(0, empty);
			payersList.DataSource = payers;
			payersList.ValueMember = "Id";
			payersList.DisplayMember = "Name";
		}

		/// <summary>
		/// Only widens the plan period: a plan from day 10 to day 20 with a grid from day 5 to day
		/// 15 becomes day 5 to day 20, and a narrower grid changes nothing.
		/// </summary>
		private void UpdateMediaPlanPeriod()
		{
			DateTime begin = mediaGridView.Begin.Date;
			DateTime end = mediaGridView.End.Date;
			if (begin < mediaPlan.BeginDate)
			{
				mediaPlan.BeginDate = begin;
			}
			if (end > mediaPlan.EndDate)
			{
				mediaPlan.EndDate = end;
			}
		}

		private bool IsPeriodChanged()
		{
			return beginPeriodPicker.Value.Date != _defaultMediaplanPeriaodBeginDate
				|| endPeriodPicker.Value.Date != _defaultMediaplanPeriaodEndDate;
		}

		private void changePeriodButton_Click(object sender, EventArgs e)
		{
			if (!IsPeriodChanged())
				return;
			ApplySelectedIntervalToGrid();

		    // The picker values are compared again after the interval is applied: they select the
		    // Mediaplan type when they equal the default period, and Custom otherwise.
		    if (beginPeriodPicker.Value.Date == _defaultMediaplanPeriaodBeginDate
		        && endPeriodPicker.Value.Date == _defaultMediaplanPeriaodEndDate)
		        SetViewIntervalType(ViewIntervalType.Mediaplan);
		    else
                SetViewIntervalType(ViewIntervalType.Custom);
		}

		private void ApplySelectedIntervalToGrid()
		{
			DateTime begin = beginPeriodPicker.Value.Date;
			DateTime end = endPeriodPicker.Value.Date;
			// Equal begin and end dates are accepted as a one-day period; only an end before the
			// begin is flagged on both pickers.
			if (end >= begin)
			{
				using (new HourGlassCursor())
				{
					// Pending edits are applied first without the interval recalculation, and a
					// failed save cancels the period change.
					if (applyButton.Enabled && (!ApplyChanges(false)))
					{
						return;
					}
					component.WriteLog(string.Format("@ Changing mediaplan interval @ Mediaplan={0}({1}) - Begin=\"{2}\", End=\"{3}\"", mediaPlan.Id, mediaPlan.Name, begin.ToString(CultureInfo.InvariantCulture), end.ToString(CultureInfo.InvariantCulture)), Actions.Update);
					// Compared before SetPeriod, because afterwards the grid bounds equal the
					// picked dates; Apply is enabled only when the grid period really moved.
					bool contains_modified_blocks = mediaGridView.Begin != begin || mediaGridView.End != end;
					component.DataAccessor.ClearMediaPlanCache();
					MediaPlan.ReloadPhonograms();
					mediaGridView.SetPeriod(begin, end, true);
					UpdateMediaPlanPeriod();
					tariffication.DiscardGrid();
					verticalViewGrid.UpdateGrid(mediaGridView);
					SetVerticalGridCursorPosition(planningGrid.ActiveCell);
					if (contains_modified_blocks)
					{
						SetApplyButtonState(true);
					}
				}
			}
			else
			{
				string message = Resources.Str_DatesOverlap;
				errorProvider.SetError(beginPeriodPicker, message);
				errorProvider.SetError(endPeriodPicker, message);
			}
		}

		private void planningGrid_ActiveCellChanged(object sender, EventArgs e)
		{
			if (mediaGridView == null)
			{
				return;
			}

			InitScrollBar();
			// A version update moves the active cell without syncing the vertical grid cursor;
			// conflicts and discounts are refreshed in both cases.
			if (!(e is UpdateVersionEventArgs))
			{
				SetVerticalGridCursorPosition(planningGrid.ActiveCell);
			}

			mediaGridHelper.RefreshConflicts(conflicts);
			RefreshSpotsDiscount();
		}

		/// <summary>
		/// Lists discount rows for the active cell's block: each spot of the selected version that
		/// belongs to this plan gets one row per non-special spot discount. For example, 2 such
		/// spots and 3 discounts give 6 rows. A missing block clears the grid.
		/// </summary>
		private void RefreshSpotsDiscount()
		{
			var cell = planningGrid.GetRealLocation(planningGrid.ActiveCell);
			var block = mediaGridView.GetBlock(cell.Column, cell.Row);
			var items = new List<SpotDiscountView>();
			if (block != null)
			{
				var schedule = (Schedule) schedulesComboBox.SelectedItem;
				var version = showVersions.SelectedIndex;
				foreach (var spot in block.Phonograms)
				{
					if ((spot.Version != version) || (spot.Value.MediaPlan != MediaPlan))
					{
						continue;
					}

					items.AddRange(tariffication.Discounts.Where(x => x.Discount.Type.BaseDiscountType == BaseDiscountType.SpotDiscount && !x.Discount.Type.IsSpecialDiscount()).Select(x => new SpotDiscountView(schedule, spot, x)));
				}
			}
			spotDiscountsSource.DataSource = items;
			spotDiscountsGrid.Invalidate();
		}

		/// <summary>
		/// Rebuilds the planning grid's mouse and click bindings and its spot styles from the
		/// current settings. Each action's buttons are converted through GetBindings.
		/// </summary>
		private void RefreshBindings()
		{
			List<MouseActionBinding> mouse_bindings = new List<MouseActionBinding>();
			mouse_bindings.AddRange(GetBindings(BaseGridMouseActions.NewSelection, component.Settings.NewSelectionButtons));
			mouse_bindings.AddRange(GetBindings(BaseGridMouseActions.AddSelection, component.Settings.AddSelectionButtons));
			mouse_bindings.AddRange(GetBindings(BaseGridMouseActions.BeginDragDrop, component.Settings.BeginDragDropButtons));
			planningGrid.SetMouseActionBindings(mouse_bindings.ToArray());

			List<ClickActionBinding> click_bindings = new List<ClickActionBinding>();
			click_bindings.AddRange(GetBindings(BaseGridClickActions.ShowContextMenu, component.Settings.ContextMenuButtons));
			click_bindings.AddRange(GetBindings(PlanningGridClickActions.AddTrailer, component.Settings.AddTrailerButtons));
			click_bindings.AddRange(GetBindings(SpecialClickActions.SetReleasedPhonograms, component.Settings.SetPhonogramReleasedClick));
			click_bindings.AddRange(GetBindings(SpecialClickActions.SetNotReleasedPhonograms, component.Settings.SetPhonogramNotReleasedClick));
			planningGrid.SetClickActionBindings(click_bindings.ToArray());

			click_bindings = new List<ClickActionBinding>();
			click_bindings.AddRange(GetBindings(BaseGridClickActions.ShowContextMenu, component.Settings.ContextMenuButtons));
			click_bindings.AddRange(GetBindings(SpecialClickActions.SetReleasedPhonograms, component.Settings.SetPhonogramReleasedClick));
			click_bindings.AddRange(GetBindings(SpecialClickActions.SetNotReleasedPhonograms, component.Settings.SetPhonogramNotReleasedClick));
			planningGrid.TrailerStyles[PlanningGridStyleSettings.Default] = component.Settings.DefaultTrailerStyle;
			planningGrid.TrailerStyles[PlanningGridStyleSettings.Released] = component.Settings.ReleasedTrailerStyle;
			planningGrid.TrailerStyles[PlanningGridStyleSettings.NotReleased] = component.Settings.NotReleasedTrailerStyle;
			planningGrid.TrailerStyles[PlanningGridStyleSettings.BonusRelease] = component.Settings.BonusReleaseStyle;
			planningGrid.TrailerStyles[PlanningGridStyleSettings.SpotInTimeState] = component.Settings.MediaPlanSpotsInTimeStateStyle;
		}
		#endregion
	}
}
