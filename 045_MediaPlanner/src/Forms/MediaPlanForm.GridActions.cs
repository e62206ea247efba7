/*
 * Keyboard, mouse, menu and shortcut handling for the media plan form's planning grid and trailer
 * list. Key presses do one of three things: move planningGrid.ActiveCell within the RowMapping and
 * ColumnMapping bounds, grow a rectangular selection from the SelectionStart anchor, or pass
 * through to the component's shortcut dispatch. CallEvent then routes each MpShortcut that carries
 * this form's ShortcutId to a spot add, remove or property action on mediaGridHelper. The
 * occupation check box, the radio buttons and the stored BlockOccupationType setting are kept in
 * step by LoadBlockOccupation and ChangeBlockOccupation, and both finish by rerunning the
 * active-cell handler. Grid cell positions are translated through RowMapping and ColumnMapping
 * before mediaGridView is asked about a block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Solrovan.Sys;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;
using MediaPlanner.Utilities;
using storm.controls;
using storm.controls.planningGrid;
using D3API;
using DocumentFormat.OpenXml.Bibliography;
using DocumentFormat.OpenXml.EMMA;

namespace MediaPlanner.Forms
{
	public partial class MediaPlanForm : Form, IMediaPlanEditor, IEditForm
	{
		/// <summary>
		/// Plain navigation keys act only when there is an active cell and the target stays inside
		/// the mapped rows and columns. Keys not matched by a case are forwarded as shortcuts.
		/// </summary>
		private void planningGrid_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyData)
			{
				case Keys.Up:
					if (e.Control)
					{
						var specificstart = new CellLocation(0, planningGrid.ActiveCell.Column);
						planningGrid.ActiveCell = specificstart;

					}
					// Moves one row up. At row 0 the cell stays where it is.
					if ((planningGrid.ActiveCell != CellLocation.Empty) && (planningGrid.ActiveCell.Row > 0))
					{
						var start = new CellLocation(planningGrid.ActiveCell.Row - 1, planningGrid.ActiveCell.Column);
						planningGrid.ActiveCell = start;
					}
					break;
				case Keys.Left:
					if ((planningGrid.ActiveCell != CellLocation.Empty) && (planningGrid.ActiveCell.Column > 0))
					{
						var end = new CellLocation(planningGrid.ActiveCell.Row, planningGrid.ActiveCell.Column - 1);
						planningGrid.ActiveCell = end;
					}
					break;
				case Keys.Right:
					// The last valid column is ColumnMapping.Count - 1. With 12 mapped columns,
					// Right stops at column 11. Down uses RowMapping the same way.
					if ((planningGrid.ActiveCell != CellLocation.Empty) && (planningGrid.ActiveCell.Column < planningGrid.ColumnMapping.Count - 1))
					{
						var end = new CellLocation(planningGrid.ActiveCell.Row, planningGrid.ActiveCell.Column + 1);
						planningGrid.ActiveCell = end;
					}
					break;
				case Keys.Down:
					if ((planningGrid.ActiveCell != CellLocation.Empty) && (planningGrid.ActiveCell.Row < planningGrid.RowMapping.Count - 1))
					{
						var end = new CellLocation(planningGrid.ActiveCell.Row + 1, planningGrid.ActiveCell.Column);
						planningGrid.ActiveCell = end;
					}
					break;
				// Home and End keep the row and jump to column 0 or to the last mapped column.
				case Keys.Home:
					if (planningGrid.ActiveCell != CellLocation.Empty)
					{
						var end = new CellLocation(planningGrid.ActiveCell.Row, 0);
						planningGrid.ActiveCell = end;
					}
					break;
				case Keys.End:
					if (planningGrid.ActiveCell != CellLocation.Empty)
					{
						var end = new CellLocation(planningGrid.ActiveCell.Row, planningGrid.ColumnMapping.Count - 1);
						planningGrid.ActiveCell = end;
					}
					break;
				case Keys.PageUp:
					if (planningGrid.ActiveCell != CellLocation.Empty)
					{
						// Jumps ten rows up, clamped at row 0. From row 25 it lands on 15; from
						// row 4 it lands on 0.
						if ((planningGrid.ActiveCell.Row - 10) >= 0)
						{
							var start = new CellLocation(planningGrid.ActiveCell.Row - 10, planningGrid.ActiveCell.Column);
							planningGrid.ActiveCell = start;
						}
						else
						{
							var start = new CellLocation(0, planningGrid.ActiveCell.Column);
							planningGrid.ActiveCell = start;
						}
					}
					break;
				case Keys.PageDown:
					if (planningGrid.ActiveCell != CellLocation.Empty)
					{
						// Jumps ten rows down only when at least one row would remain below the
						// target; otherwise it goes to the last row. With 20 rows, row 5 goes to
						// 15 because 20 > 16. At row 9 the test 20 > 20 fails, so the cell goes to
						// row 19.
						if (planningGrid.RowMapping.Count > (planningGrid.ActiveCell.Row + 1 + 10))
						{
							var end = new CellLocation(planningGrid.ActiveCell.Row + 10, planningGrid.ActiveCell.Column);
							planningGrid.ActiveCell = end;
						}
						else
						{
							var end = new CellLocation(planningGrid.RowMapping.Count - 1, planningGrid.ActiveCell.Column);
							planningGrid.ActiveCell = end;
						}
					}
					break;
				// Ctrl+Insert and Ctrl+C both copy. Shift+Insert and Ctrl+V both paste with
				// AppendType.Rewrite.
				case Keys.Control | Keys.Insert:
				case Keys.Control | Keys.C:
					mediaGridHelper.SpotsCopy();
					break;
				case Keys.Shift | Keys.Insert:
				case Keys.Control | Keys.V:
					SpotsPaste(GridBlocksXmlFormat.AppendType.Rewrite);
					break;
				// Shift+arrows extend a rectangle from SelectionStart. The anchor is fixed at the
				// active cell on the first Shift move and kept for later ones. Example: with (3,2)
				// active, Shift+Down selects (3,2)-(4,2) and activates (4,2); a second Shift+Down
				// selects (3,2)-(5,2).
				case Keys.Shift | Keys.Up:
					if ((planningGrid.ActiveCell != CellLocation.Empty) && (planningGrid.ActiveCell.Row > 0))
					{
						var end = new CellLocation(planningGrid.ActiveCell.Row - 1, planningGrid.ActiveCell.Column);
						if (SelectionStart == CellLocation.Empty)
						{
							SelectionStart = new CellLocation(planningGrid.ActiveCell.Row, planningGrid.ActiveCell.Column);
						}
						// Clearing first keeps the selection exactly equal to the anchor
						// rectangle. Moving back toward the anchor therefore drops cells instead
						// of leaving them selected.
						planningGrid.Selection.Clear();
						planningGrid.Selection.SelectRect(SelectionStart, end);
						planningGrid.ActiveCell = end;
					}
					break;
				case Keys.Shift | Keys.Down:
					if ((planningGrid.ActiveCell != CellLocation.Empty) && (planningGrid.ActiveCell.Row < planningGrid.RowMapping.Count - 1))
					{
						var end = new CellLocation(planningGrid.ActiveCell.Row + 1, planningGrid.ActiveCell.Column);
						if (SelectionStart == CellLocation.Empty)
						{
							SelectionStart = new CellLocation(planningGrid.ActiveCell.Row, planningGrid.ActiveCell.Column);
						}
						planningGrid.Selection.Clear();
						planningGrid.Selection.SelectRect(SelectionStart, end);
						planningGrid.ActiveCell = end;
					}
					break;
				case Keys.Shift | Keys.Left:
					if ((planningGrid.ActiveCell != CellLocation.Empty) && (planningGrid.ActiveCell.Column > 0))
					{
						var end = new CellLocation(planningGrid.ActiveCell.Row, planningGrid.ActiveCell.Column - 1);
						if (SelectionStart == CellLocation.Empty)
						{
							SelectionStart = new CellLocation(planningGrid.ActiveCell.Row, planningGrid.ActiveCell.Column);
						}
						planningGrid.Selection.Clear();
						planningGrid.Selection.SelectRect(SelectionStart, end);
						planningGrid.ActiveCell = end;
					}
					break;
				case Keys.Shift | Keys.Right:
					if ((planningGrid.ActiveCell != CellLocation.Empty) && (planningGrid.ActiveCell.Column < planningGrid.ColumnMapping.Count - 1))
					{
						var end = new CellLocation(planningGrid.ActiveCell.Row, planningGrid.ActiveCell.Column + 1);
						if (SelectionStart == CellLocation.Empty)
						{
							SelectionStart = new CellLocation(planningGrid.ActiveCell.Row, planningGrid.ActiveCell.Column);
						}
						planningGrid.Selection.Clear();
						planningGrid.Selection.SelectRect(SelectionStart, end);
						planningGrid.ActiveCell = end;
					}
					break;

				// Any other key goes to the component's shortcut dispatch under this form's
				// ShortcutId, followed by a cost update request.
				default:
					component.CallShortcutEvent(ShortcutId, (int)e.KeyData);
					uiEvents.PushEvent(UiEvents.UpdateCost);
					break;
			}

			// A key press without Shift, Ctrl or Alt drops the selection and the Shift anchor, so
			// the next Shift move starts a fresh rectangle from the active cell. Copy and paste
			// keep the selection because they carry Ctrl or Shift.
			if (!e.Shift)
			{
				if ((e.KeyData != Keys.Left) || (e.KeyData != Keys.Right) || (e.KeyData != Keys.Up) ||
					(e.KeyData != Keys.Down))
				{
					if ((!e.Control) && (!e.Alt))
					{
						planningGrid.Selection.Clear();
						SelectionStart = CellLocation.Empty;
					}
				}
			}
		}
		/// <summary>
		/// Maps the occupation controls onto mediaGridView.BlockOccupationType. When no view exists
		/// it returns without change, so the CheckedChanged handlers then do nothing.
		/// </summary>
		private void ChangeBlockOccupation()
		{
			if (mediaGridView == null)
			{
				return;
			}
			// The calculation check box takes priority over the radio buttons. When neither the
			// free nor the occupied seconds button is checked, Interruption is used.
			if (occupationCalcCheckBox.Checked)
			{
				mediaGridView.BlockOccupationType = BlockOccupationType.PhotobreakPassability;
			}
			else if (occupiedSecondsRadioButton.Checked)
			{
				mediaGridView.BlockOccupationType = BlockOccupationType.Occupied;
			}
			else if (freeSecondsRadioButton.Checked)
			{
				mediaGridView.BlockOccupationType = BlockOccupationType.Free;
			}
			else
			{
				mediaGridView.BlockOccupationType = BlockOccupationType.Interruption;
			}
			// Reruns the active-cell handler so whatever it derives for the active cell follows
			// the new mode.
			planningGrid_ActiveCellChanged(null, null);
		}
		private void LoadBlockOccupation()
		{
			// The setting is read from component.SettingsNode under SettingsPath followed by
			// BlockOccupationType.
			var settingsNode = component.SettingsNode;
			var value = settingsNode.GetValue(String.Format("{0}\\{1}", SettingsPath, "BlockOccupationType"));
			if (value == null)
			{
				mediaGridView.BlockOccupationType = BlockOccupationType.Interruption;
			}
			else
			{
				// The stored object is unboxed as long and then narrowed to int for the enum cast.
				// It must therefore be held as a boxed 64-bit integer, or the unbox throws.
				mediaGridView.BlockOccupationType = (BlockOccupationType)(int)((long)(value));
			}
			// Interruption falls into the default branch and selects the free-state radio button,
			// so its CheckedChanged handler keeps Interruption. A missing setting therefore also
			// ends up in that mode.
			switch (mediaGridView.BlockOccupationType)
			{
				case BlockOccupationType.PhotobreakPassability:
					occupationCalcCheckBox.Checked = true;
					break;
				case BlockOccupationType.Occupied:
					occupiedSecondsRadioButton.Checked = true;
					break;
				case BlockOccupationType.Free:
					freeSecondsRadioButton.Checked = true;
					break;
				default:
					freeStateRadioButton.Checked = true;
					break;
			}
			planningGrid_ActiveCellChanged(null, null);
		}
		private void occupationCalcCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			ChangeBlockOccupation();
		}
		private void trailersGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			changeTrailerToolStripButton_Click(null, null);
		}
		/// <summary>
		/// Shows the arrange dialog. If the user confirms with a known arrange type, invalid blocks
		/// in the grid view are rearranged.
		/// </summary>
		private void TryArrangePhonograms()
		{
			// The dialog is created once per form, for this plan's network, and reused on later
			// calls with its state kept.
			if (phonogramArrangeForm == null)
			{
				phonogramArrangeForm = new ArrangeLostPhonogramsForm(component, mediaPlan.Network.Id);
			}

			phonogramArrangeForm.DialogResult = DialogResult.Cancel;
			if (phonogramArrangeForm.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}

			// Even after OK, an unknown arrange type leaves the grid untouched.
			if (phonogramArrangeForm.ArrangeType == PhonogramArrangeType.unknown)
			{
				return;
			}

			var alerts = new List<string>();
			// Messages collected while arranging are passed to the component as separate alerts.
			mediaGridView.ArrangeInvalidBlocks(phonogramArrangeForm.ArrangeType, ref alerts);
			foreach (var value in alerts)
			{
				component.SendAlert(value);
			}
		}
		private void showAirButton_CheckedChanged(object sender, EventArgs e)
		{
			mediaGridView.ShowAir = showAirButton.Checked;
		}
		/// <summary>
		/// Enables context menu items to match the clicked cells. Nothing changes for a read-only
		/// grid, or when there is neither an active cell nor a selection.
		/// </summary>
		private void planningGrid_ShowingContextMenu(object sender, EventArgs e)
		{
			if (planningGrid.ReadOnly)
			{
				return;
			}
			if ((planningGrid.ActiveCell == CellLocation.Empty) && (!planningGrid.Selection.Cells.Any()))
			{
				return;
			}
			var isinMediaplan = false;
			// The selection is used when there is one; otherwise the active cell alone is checked.
			List<CellLocation> cellLocations = new List<CellLocation>(planningGrid.Selection.Cells);
			if (cellLocations.Count == 0)
				cellLocations.Add(new CellLocation(planningGrid.ActiveCell.Row, planningGrid.ActiveCell.Column));

			foreach (var cell in cellLocations)
			{
				var ind_x = planningGrid.ColumnMapping[cell.Column];
				var ind_y = planningGrid.RowMapping[cell.Row];
				var block = mediaGridView.GetBlock(ind_x, ind_y);
				if (block == null) continue;
				// A cell counts when its block holds a phonogram reference from this media plan at
				// the version chosen in showVersions. The first such cell ends the search.
				var reference = block.Phonograms.FindReference(ph => ph.Value.MediaPlan.Id == MediaPlan.Id && ph.Version == this.showVersions.SelectedIndex);
				if (reference != null)
				{
					isinMediaplan = true;
					break;
				}
			}
			CopySpots.Enabled = isinMediaplan;


			for(int i=0; i!= planningGrid.ContextMenu.Items.Count; ++i)
			{
				var item = planningGrid.ContextMenu.Items[i];
				if (item == null)
					continue;
				// Items without an MpShortcut tag are built-in entries. Paste depends on whether
				// the grid buffer holds spots; every other untagged item depends on the media plan
				// check.
				var mpItem = (MpShortcut)item.Tag;
				if (mpItem == null)
				{
					item.Enabled = !item.Name.Equals("Paste") ? isinMediaplan : GridBlocksBuffer.IsContainsSpots();
					continue;
				}

				switch (mpItem.ShortCutType)
				{
					case ShortCutType.TrailerAdd:
						item.Enabled = trailersGrid.SelectedRows.Count != 0;
						break;
					case ShortCutType.SpotHold:
					case ShortCutType.TrailerRemove:
					case ShortCutType.SpotAnotherCopies:
					case ShortCutType.SpotLayModule:
					case ShortCutType.SpotThemeSong:
					case ShortCutType.SpotNationalAndGlobal:
					case ShortCutType.SpotEndScreenSupers:
					case ShortCutType.SpotOutscreenSupers:
					case ShortCutType.SpotOtherCategory:
					case ShortCutType.SpotNationalCategory:
					case ShortCutType.SpotGlobal:
					case ShortCutType.SpotFixed:
					case ShortCutType.SpotLight:
					case ShortCutType.SpotBase:
					case ShortCutType.SpotRadio:
					case ShortCutType.SpotSpecific:
					case ShortCutType.SpotTime:
						item.Enabled = isinMediaplan;
						break;
					case ShortCutType.SpotDate:
					case ShortCutType.SpotPhonogramName:
						// Date and name changes also need the change-set permission.
						item.Enabled = isinMediaplan && component.CheckPermission(RIGHTS.СauseCodeChangeSet, true);
						break;
					default:
						break;
				}
			}
		}
		/// <summary>
		/// Starting a new mouse selection discards the keyboard anchor, so Shift moves then start
		/// from the active cell.
		/// </summary>
		private void planningGrid_PerformingMouseAction(object sender, MouseActionEventArgs e)
		{
			if (e.Action == BaseGridMouseActions.NewSelection)
			{
				SelectionStart = CellLocation.Empty;
			}
		}
		/// <summary>
		/// Setting Handled marks the release actions as done by this form.
		/// </summary>
		private void planningGrid_PerformingClickAction(object sender, ClickActionEventArgs e)
		{
			if (e.Action == SpecialClickActions.SetReleasedPhonograms)
			{
				SetReleasedPhonograms();
				e.Handled = true;
				return;
			}
			if (e.Action == SpecialClickActions.SetNotReleasedPhonograms)
			{
				SetNotReleasedPhonograms();
				e.Handled = true;
			}
		}
		/// <summary>
		/// Works as a toggle. value stays true only if every release in the affected blocks is set
		/// and true. In that case the cells are cleared with null; otherwise they are all marked
		/// released. Example: one unreleased phonogram among three gives true for all, and pressing
		/// again clears them.
		/// </summary>
		public void SetReleasedPhonograms()
		{
			bool value = true;
			var blocks = mediaGridHelper.GetSelectionOrActiveBlocks();
			foreach (var block in blocks)
			{
				var phonogramReleases = mediaGridView.GetPhonogramReleases(block, false);
				foreach (var release in phonogramReleases)
				{
					if (release.Released.HasValue == false)
					{
						value = false;
					}
					else if (release.Released.Value == false)
					{
						value = false;
					}
				}
			}
			// Grid positions go through RowMapping and ColumnMapping before reaching
			// mediaGridView.
			var selection = mediaGridHelper.GetSelectionOrActiveCells();
			foreach (var item in selection)
			{
				mediaGridView.SetPhonogramReleased(planningGrid.RowMapping[item.Row], planningGrid.ColumnMapping[item.Column], null, value ? (bool?)null : true);
			}
		}
		/// <summary>
		/// Mirror of SetReleasedPhonograms. If every release is already false the marks are
		/// cleared; otherwise all cells are marked not released.
		/// </summary>
		public void SetNotReleasedPhonograms()
		{
			bool value = true;
			var blocks = mediaGridHelper.GetSelectionOrActiveBlocks();
			foreach (var block in blocks)
			{
				var phonogramReleases = mediaGridView.GetPhonogramReleases(block, false);
				foreach (var release in phonogramReleases)
				{
					if (release.Released.HasValue == false)
					{
						value = false;
					}
					else if (release.Released.Value == true)
					{
						value = false;
					}
				}
			}
			var selection = mediaGridHelper.GetSelectionOrActiveCells();
			foreach (var item in selection)
			{
				mediaGridView.SetPhonogramReleased(planningGrid.RowMapping[item.Row], planningGrid.ColumnMapping[item.Column], null, value ? (bool?)null : false);
			}
		}
		private void menuButton_Click(object sender, EventArgs e)
		{
			// Opens the main menu at the button's top-right corner, converted to screen
			// coordinates.
			Point newpos = new Point(this.menuButton.Width, 0);
			newpos = this.menuButton.PointToScreen(newpos);
			mainMenu.Show(newpos);
		}

		private void bonusCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			AdjustAddParameters();
		}

		private void freeSecondsRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			ChangeBlockOccupation();
		}

		private void occupiedSecondsRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			ChangeBlockOccupation();
		}

		private void freeStateRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			ChangeBlockOccupation();
		}

		private void arrangePhonogramsMenuItem_Click(object sender, EventArgs e)
		{
			TryArrangePhonograms();
		}

		#region Events
		/// <summary>
		/// Does nothing without a media plan. Otherwise it puts the covenantee into the title and
		/// label and assigns it to every phonogram of the plan. ResetBindings(false) redraws the
		/// trailer grid values without rebuilding its columns.
		/// </summary>
		public void RefreshCovenantee()
		{
			if (mediaPlan != null)
			{
				Text = string.Format(Resources.Str_MediaPlanTitle, mediaPlan.Covenantee.Name, mediaPlan.Name);

				
				covenanteeName.Text = mediaPlan.Covenantee.Name;
				var mediaplanphonograms = this.phonograms;
				if (mediaplanphonograms != null)
				{
					foreach (var ph in mediaplanphonograms)
					{
						ph.Covenantee = mediaPlan.Covenantee;
					}
				}
				trailersSource.ResetBindings(false);
			}
		}

		/// <summary>
		/// Writes an Add log entry with the plan, spot, contractor, plan number, type and element
		/// id when present. It then adds the phonogram and rechecks the spots.
		/// </summary>
		internal void AddPhonogram(Phonogram phonogram)
		{
			var logbuilder = new System.Text.StringBuilder();
			logbuilder.AppendFormat("@ Add spot to mediaplan @ Mediaplan={0}({1}), ", MediaPlan.Id, MediaPlan.Name);
			logbuilder.AppendFormat("Spot={0}({1}), ",phonogram.Id, phonogram.Text);
			logbuilder.AppendFormat("Contractor={0}({1}), ", MediaPlan.Covenantee.Id, MediaPlan.Covenantee.Name);
			logbuilder.AppendFormat("Number={0}, ", phonogram.PlanIdentifier);
			logbuilder.AppendFormat("Type={0}, ", phonogram.Type.Name);
			if (phonogram.DDB_ID != null)
				logbuilder.AppendFormat("Element={0} ", (int)phonogram.DDB_ID);
			component.WriteLog(logbuilder.ToString(), Actions.Add);
			phonograms.Add(phonogram);
			CheckSpots();
		}
		
		private void changeTariffScaleMenuItem_Click(object sender, EventArgs e)
		{
			TryChangeTariffScale();
		}

		private void placementMethods_SelectedIndexChanged(object sender, EventArgs e)
		{
			AdjustAddParameters();
		}

		/// <summary>
		/// Cancel leaves the comment as it was. Any other result copies the edited text back and
		/// updates the tooltip to match.
		/// </summary>
		private void ShowEditCommentForm()
		{
			var form = new EditCommentForm();
			form.CommentText = commentEdit.Text;
			if (DialogResult.Cancel == form.ShowDialog())
				return;

			commentEdit.Text = form.CommentText;
			CommentTooltip.SetToolTip(commentEdit, commentEdit.Text);
		}

		private void editCommentMediaPlanMenuItem_Click(object sender, EventArgs e)
		{
			ShowEditCommentForm();
		}

		/// <summary>
		/// Changing the payment way or the payer enables the apply button.
		/// </summary>
		private void paymentWay_IndexChanged(object sender, EventArgs e)
		{
			SetApplyButtonState(true);
		}

		private void payersList_IndexChanged(object sender, EventArgs e)
		{
			SetApplyButtonState(true);
		}
		/// <summary>
		/// Reloads each external inner phonogram of the trailer rows from the data accessor,
		/// replacing the stored value in place. The grids, the period view and the cost are
		/// refreshed afterwards.
		/// </summary>
		private void refreshMenuItem_Click(object sender, EventArgs e)
		{
			foreach (DataGridViewRow row in trailersGrid.Rows)
			{
				if (row == null)
					continue;
				Phonogram phonogram = (Phonogram)row.DataBoundItem;
				if (phonogram == null)
					continue;
				for (int i = 0; i != phonogram.InnerPhonograms.Count; ++i)
				{
					var p = phonogram.InnerPhonograms[i].Value;
					if (p == null)
						continue;
					if (p is ExternalPhonogram)
					{
						var t = (ExternalPhonogram)p;
						// External phonograms with a negative Id are left as they are and not
						// fetched.
						if ((t == null) || (t.Id < 0))
							continue;
						phonogram.InnerPhonograms[i].Value = component.DataAccessor.GetExternalPhonogram(t.Id);
					}
				}
			}
			planningGrid.RefreshData();
			trailersGrid.Invalidate();
			mediaGridView.RefreshAll();
			changePeriodButton_Click(changePeriodButton, null);
			uiEvents.PushEvent(UiEvents.UpdateCost);
		}

		/// <summary>
		/// Accepts either a menu item carrying an MpShortcut in its Tag or an MpShortcut directly.
		/// Anything else is ignored.
		/// </summary>
		private void CallEvent(object sender, EventArgs e)
		{
			MpShortcut shortcut = null;
			if (sender is ToolStripMenuItem)
			{
				var item = (ToolStripMenuItem)sender;
				shortcut = (MpShortcut)item.Tag;
			}
			else if (sender is MpShortcut)
			{
				shortcut = (MpShortcut)sender;
			}
			if (shortcut == null)
				return;
			// Shortcuts addressed to another object id are ignored, so only this form's shortcuts
			// act here.
			if (shortcut.ShortCutObjectId != ShortcutId)
				return;
			switch (shortcut.ShortCutType)
			{
				case ShortCutType.TrailerAdd:
					AddSpot();
					break;
				case ShortCutType.TrailerRemove:
					RemoveSpot();
					break;
				case ShortCutType.SpotHold:
				case ShortCutType.SpotThemeSong:
				case ShortCutType.SpotLayModule:
				case ShortCutType.SpotNationalAndGlobal:
				case ShortCutType.SpotEndScreenSupers:
				case ShortCutType.SpotOutscreenSupers:
				case ShortCutType.SpotOtherCategory:
				case ShortCutType.SpotNationalCategory:
				case ShortCutType.SpotGlobal:
				case ShortCutType.SpotFixed:
				case ShortCutType.SpotLight:
				case ShortCutType.SpotBase:
				case ShortCutType.SpotRadio:
				case ShortCutType.SpotSpecific:
				case ShortCutType.SpotTime:
				case ShortCutType.SpotPhonogramName:
				case ShortCutType.SpotDate:
					// Every spot property shortcut, including date and name, goes through
					// CheckItem with its own type.
					CheckItem(shortcut.ShortCutType);
					break;

				case ShortCutType.SpotAnotherCopies:
					ChangeAtSelection();
					break;
				case ShortCutType.OccupationCalcMode:
					occupationCalcCheckBox.Checked = true;
					break;
				case ShortCutType.CalculationByFreeSeconds:
					freeSecondsRadioButton.Checked = true;
					break;
				case ShortCutType.CalculationByOccupiedSeconds:
					occupiedSecondsRadioButton.Checked = true;
					break;
				case ShortCutType.CalculationByPhotobreakState:
					freeStateRadioButton.Checked = true;
					break;
				case ShortCutType.SelectAllSpots:
					mediaGridHelper.SelectAllSpots();
					break;
				// Redirect shortcuts one to five add the trailer whose PlanNumber matches the
				// number.
				case ShortCutType.RedirectFirst:
					AddSpot(1);
					break;
				case ShortCutType.RedirectSecond:
					AddSpot(2);
					break;
				case ShortCutType.RedirectThird:
					AddSpot(3);
					break;
				case ShortCutType.RedirectFourth:
					AddSpot(4);
					break;
				case ShortCutType.RedirectFifth:
					AddSpot(5);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Refuses in view-only mode with a message. It also stops when OnBeforeSpotChanged returns
		/// false; otherwise the helper adds the spot.
		/// </summary>
		private void AddSpot()
		{
			if (viewonlyFlag)
			{
				MessageBox.Show(MediaPlanner.Properties.Resources.Str_ViewMode);
				return;
			}
			if (!OnBeforeSpotChanged())
			{
				return;
			}
			mediaGridHelper.AddSpot();
		}
		
		/// <summary>
		/// Selects the first trailer row whose phonogram has the given PlanNumber and adds it. If
		/// no row matches, nothing happens.
		/// </summary>
		private void AddSpot(int spot_number)
		{
			for (int i = 0; i < trailersGrid.RowCount; i++)
			{
				DataGridViewRow dataGridViewRow = trailersGrid.Rows[i];
				Phonogram phonogram = dataGridViewRow.DataBoundItem as Phonogram;
				if (phonogram != null && phonogram.PlanNumber == spot_number)
				{
					trailersGrid.SelectRow(i);
					AddSpot();
					return;
				}
			}
		}

		/// <summary>
		/// Uses the same guards as AddSpot, and requests a cost update after removing the spot.
		/// </summary>
		private void RemoveSpot()
		{
			if (viewonlyFlag)
			{
				MessageBox.Show(MediaPlanner.Properties.Resources.Str_ViewMode);
				return;
			}
			if (!OnBeforeSpotChanged())
			{
				return;
			}
			mediaGridHelper.RemoveSpot();
			uiEvents.PushEvent(MediaPlanner.ObjectModel.UiEvents.UpdateCost);
		}
		

		/// <summary>
		/// Only the view-only flag is checked here before the helper applies the property to the
		/// spots.
		/// </summary>
		private void CheckItem(ShortCutType type)
		{
			if (viewonlyFlag)
			{
				MessageBox.Show(MediaPlanner.Properties.Resources.Str_ViewMode);
				return;
			}
			mediaGridHelper.SetSpotProperties(type);
		}
		#endregion
	}
}
