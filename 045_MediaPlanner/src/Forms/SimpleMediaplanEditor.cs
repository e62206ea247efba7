/*
 * Provides a form for placing and removing spots of one media plan on a planning grid limited to a
 * date range, and then saving them. The constructor builds a MediaGridView over the network's
 * media grid and wires it to the PlanningGrid and a MediaGridHelper. It also fills the grid's
 * context menu from the component's shortcut settings. Menu clicks, forwarded key presses and
 * callbacks registered with the component all go through CallEvent, which acts only on shortcuts
 * stamped with this form's own Guid. Toolbar and radio buttons change the filters and the
 * occupation display on the shared view, and most view events end by refreshing the conflicts
 * list. OK validates and saves, then refreshes the owning component's grid; closing unregisters
 * the shortcut callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;
using MediaPlanner.Utilities;
using storm.controls;
using storm.controls.planningGrid;

namespace MediaPlanner.Forms
{
	/// <summary>
	/// Also serves as the IMediaPlanEditor that the grid helper and view can query for phonograms
	/// and block costs.
	/// </summary>
	public class SimpleMediaplanEditor : Form, IMediaPlanEditor
	{
		private MediaPlannerControl _component;
		private MediaPlan _mediaPlan;
		private DateTime _editFrom;
		private DateTime _editTo;
		private MediaGridView _mediaGridView;
		private MediaGridHelper _mediaGridHelper;
		private IContainer components;
		private Button cancelButton;
		private Button okButton;
		private PlanningGrid planningGrid;
		private ToolStrip toolStrip1;
		private ToolStripLabel toolStripLabel1;
		private ToolStripButton advertisingBlocksBtn;
		private ToolStripButton newsBlocksBtn;
		private ToolStripButton showBlocksBtn;
		private ToolStripButton musicBlocksBtn;
		private ToolStripButton untypedBlocksBtn;
		private ToolStripButton onlyFilledRowsBtn;
		private ToolStripButton onlyFilledColumnsBtn;
		private RadioButton freeStateRadioButton;
		private RadioButton freeSecondsRadioButton;
		private RadioButton occupiedSecondsRadioButton;
		private RadioButton occupationCalcCheckBox;
		private ListBox conflicts;
		private DataGridViewEx trailersGrid;
		private BindingSource trailersSource;
		private SplitContainer bottomSplitContainer;
		private SplitContainer topSplitContainer;
		private DataGridViewTextBoxColumn trailersDbId;
		private DataGridViewTextBoxColumnEx trailerTextColumn;
		private DataGridViewTextBoxColumnEx trailerLengthColumn;
		/// <summary>
		/// Each form instance gets its own id. It is stamped on every menu shortcut copy and used
		/// to register with the component, so shortcuts raised for another open editor are ignored
		/// here.
		/// </summary>
		Guid _shortcutId = Guid.NewGuid();

		public SimpleMediaplanEditor(MediaPlannerControl component, MediaPlan media_plan, DateTime edit_from, DateTime edit_to)
		{
			// Controls must exist before InitMediaGrid reads toolbar states and binds the trailers
			// source, so the designer setup runs first.
			InitializeComponent();

			_component = component;
			_mediaPlan = media_plan;
			_editFrom = edit_from;
			_editTo = edit_to;
			// Runs before the context menu is built; if the view could not be built,
			// _mediaGridView and _mediaGridHelper stay null.
			InitMediaGrid();
			InitMediaGridContextMenu();
		}

		private void MoveMediaPlanForm_Load(object sender, EventArgs e)
		{

		}

		private void InitMediaGrid()
		{
			// Starts with no trailer selected; the designer value of 0 is overridden here.
			planningGrid.TrailerIndex = -1;
			planningGrid.UpdateGridSize(_component.Settings.HorizontalGridScaleValue);
			trailersSource.DataSource = new BindingSet<Phonogram>(_mediaPlan.Phonograms);
			MediaGrid mediaGrid = _component.GetMediaGrid(_mediaPlan.Network);
			// Blocks cached in the shared media grid are dropped before the view is built, so only
			// this plan and date range are loaded.
			mediaGrid.ClearBlocks();

			_mediaGridView = MediaGridView.BuildWithProgress(mediaGrid, _mediaPlan, this, _editFrom, _editTo, true);
			// On a null view the rest of the setup is skipped, which is why several handlers below
			// check _mediaGridView for null first.
			if (_mediaGridView == null)
				return;

			// Reading Handle forces the window handle to be created if it does not exist yet, so
			// the helper receives a valid value.
			_mediaGridHelper = new MediaGridHelper(_component, planningGrid, _mediaGridView, Handle.ToInt32());
			_mediaGridHelper.RefreshGridColors();
			_mediaGridView.CurrentVersion = _mediaPlan.Version;
			// Current version and range both use the plan's single version, so only that version
			// is edited and shown.
			_mediaGridView.SetVersionRange(_mediaPlan.Version, _mediaPlan.Version);
			_mediaGridView.MediaGridViewType = MediaGridView.MediaGridType.MediaplanGrid;
			_mediaGridView.ClearCheckedAttributes();
			// Only attributes flagged CheckConflicts are checked for conflicts, and only those
			// flagged DisallowConflicts are checked for duplicates; with no user attribute
			// settings, both sets stay empty.
			if (_component.Settings.UserAttributeSettings != null)
				_mediaGridView.AddCheckedAttributesIds(_component.Settings.UserAttributeSettings.Where(x => x.CheckConflicts).Select(x => x.AttributeId));
			_mediaGridView.ClearCheckedDisallowDuplicateAttributes();
			if (_component.Settings.UserAttributeSettings != null)
				_mediaGridView.AddCheckedDisallowDuplicateAttributesIds(
					_component.Settings.UserAttributeSettings.Where(x => x.DisallowConflicts).Select(x => x.AttributeId));

			_mediaGridView.ClosedDays = _component.DataAccessor.GetClosedDays(_mediaPlan.Network.Id);

			// Filters are seeded from the toolbar buttons' current checked states: all block types
			// are shown by default, and empty rows and columns are not hidden.
			MediaGridFilterSet filters = new MediaGridFilterSet();
			filters[GridBlockType.Advertisement] = advertisingBlocksBtn.Checked;
			filters[GridBlockType.Music] = musicBlocksBtn.Checked;
			filters[GridBlockType.News] = newsBlocksBtn.Checked;
			filters[GridBlockType.Show] = showBlocksBtn.Checked;
			filters[GridBlockType.Undefined] = untypedBlocksBtn.Checked;
			filters.HideEmptyRows = onlyFilledRowsBtn.Checked;
			filters.HideEmptyColumns = onlyFilledColumnsBtn.Checked;
			_mediaGridView.Filters.AddRange(filters);

			_mediaGridView.BlockContentChanged += OnBlockChanged;
			_mediaGridView.MetadataChanged += OnMetadataChanged;
			_mediaGridView.Changed += OnMediaGridViewChanged;
			_mediaGridView.CostChanged += OnCostChanged;
			_mediaGridView.OnBeforeSpotChanged += OnBeforeSpotChanged;

			// The view is attached to the grid only after filters and handlers are in place.
			planningGrid.MediaPlan = _mediaGridView;

			// Applies the occupation mode selected by the radio buttons; the designer checks
			// occupationCalcCheckBox, so the initial mode is Block.
			ChangeBlockOccupation();
		}

		private void InitMediaGridContextMenu()
		{
			planningGrid.ContextMenu.Items.Clear();
			// The shortcut list is copied before iterating.
			var available_shortcuts = new List<MpShortcut>(_component.Settings.ShortCuts.ToArray());
			foreach (MpShortcut shortcut in available_shortcuts)
			{
				if (shortcut.ShortCutType == ShortCutType.Separator)
				{
					planningGrid.ContextMenu.Items.Add(new ToolStripSeparator());
					continue;
				}
				ToolStripMenuItem menu = new ToolStripMenuItem(shortcut.Description);
				menu.Name = shortcut.ShortCutType.ToString();
				menu.ShortcutKeyDisplayString = shortcut.ShortCut;
				// Each item gets its own copy of the shortcut, stamped with this form's id, so
				// CallEvent can recognise its own items.
				var msc = (MpShortcut)shortcut.CreateCopy();
				msc.ShortCutObjectId=_shortcutId;

				menu.Tag = msc;
				menu.Click += CallEvent;
				// Shortcut types ordered from Red to Yellow in the enum are grouped under one
				// "Position" submenu, created the first time one appears and then found by its
				// Name.
				if (shortcut.ShortCutType >= ShortCutType.Red && shortcut.ShortCutType <= ShortCutType.Yellow)
				{
					string grp_name = "Position";
					ToolStripMenuItem grp = (ToolStripMenuItem)planningGrid.ContextMenu.Items[grp_name];
					if (grp == null)
					{
						grp = new ToolStripMenuItem(Resources.Str_SpotPositioning);
						grp.Name = grp_name;
						planningGrid.ContextMenu.Items.Add(grp);
					}
					grp.DropDownItems.Add(menu);
				}
				else
					planningGrid.ContextMenu.Items.Add(menu);
			}
			// Pairs with the unregister call in OnFormClosing, using the same id and handler.
			_component.RegisterShortcutEvents(_shortcutId, CallEvent);
		}

		private bool ValidateData()
		{
			if (_mediaGridView == null)
				return false;
			// Every spot number in a modified block must match the PlanNumber of a phonogram in
			// the plan. Example: modified numbers {1, 3} with phonograms numbered {1, 2} fail on
			// 3, show an error and return false.
			List<short> modified_spots = _mediaGridView.GetModifiedBlocksSpotNumbers();
			foreach (short planNumber in modified_spots)
				if (!_mediaPlan.Phonograms.Any(ph => ph.PlanNumber == planNumber))
				{
					MessageBox.Show(Resources.Str_IncorrectSpotsState, Resources.Str_Error, MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}
			return true;
		}

		public bool TrySaveData()
		{
			if (! ValidateData())
				return false;
			// Changes are written to the view first, then the plan itself is updated through the
			// data accessor.
			_mediaGridView.SaveChanges(true);

			_component.DataAccessor.UpdateMediaPlan(_mediaPlan);

			return true;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
            if (!TrySaveData())
                return;

            // After a successful save, the shared grid cache is reset and the component's grid
            // reloaded so it reflects the saved plan; on failure the form stays open.
            _mediaGridView.MediaGrid.ResetCache();
			_component.UpdateMediaPlanGrid();

			DialogResult = DialogResult.OK;
			Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			// The shortcut callback is removed whenever closing is processed, whether the form was
			// closed through OK, Cancel or the window.
			_component.UnRegisterShortcutEvents(_shortcutId, CallEvent);
		}
		public Phonogram GetPhonogram(int number)
		{
			// Returns null when no phonogram has that plan number.
			return _mediaPlan.Phonograms.FirstOrDefault(x => x.PlanNumber == number);
		}

		public List<Phonogram> GetPhonograms()
		{
			// Reads phonograms in the trailers grid's current row order and skips rows with no
			// bound item.
			var trailers = new List<Phonogram>();
			foreach (DataGridViewRow row in trailersGrid.Rows)
			{
				Phonogram tr = (Phonogram)row.DataBoundItem;
				if (tr != null)
					trailers.Add(tr);
			}

			return trailers;
		}

		public decimal GetBlockPureCost(GridBlock block)
		{
			// Always returns 0 for any block.
			return 0;
		}

		/// <summary>
		/// Изменение способа, по которому вычисляется заполненность блока
		/// </summary>
		private void ChangeBlockOccupation()
		{
			if (_mediaGridView == null)
				return;
			// The radio buttons are checked in fixed priority order, and FreeState is the fallback
			// when none of the first three is checked.
			if (occupationCalcCheckBox.Checked)
				_mediaGridView.BlockOccupationType = BlockOccupationType.Block;
			else if (occupiedSecondsRadioButton.Checked)
				_mediaGridView.BlockOccupationType = BlockOccupationType.Occupant;
			else if (freeSecondsRadioButton.Checked)
				_mediaGridView.BlockOccupationType = BlockOccupationType.Free;
			else
				_mediaGridView.BlockOccupationType = BlockOccupationType.FreeState;

			// Refreshes the conflicts list so it matches the new occupation mode.
			planningGrid_ActiveCellChanged(null, null);
		}

		// обработка внешней перерисовки таблицы

		private void OnBlockChanged(object sender, MediaBlockEventArgs e)
		{
			try
			{
				// oбновление только по текущей ячейке
				int r = planningGrid.RowMapping[planningGrid.ActiveCell.Row];
				int c = planningGrid.ColumnMapping[planningGrid.ActiveCell.Column];
				if (e.Column == c && e.Row == r)
					_mediaGridHelper.RefreshConflicts(conflicts);
			}
			catch
			{
			}
		}

		private void OnMetadataChanged(object sender, EventArgs e)
		{
			_mediaGridHelper.RefreshConflicts(conflicts);
			planningGrid.RefreshData();
			planningGrid_ActiveCellChanged(this, e);
		}

		private void OnMediaGridViewChanged(object sender, EventArgs e)
		{
		}

		private void OnCostChanged(object sender, EventArgs e)
		{

		}

		private bool OnBeforeSpotChanged()
		{
			// Always permits the change, so AddSpot and RemoveSpot always proceed to the helper.
			return true;
		}

		// обработка локальной перерисовки при смене активной ячейки таблицы

		private void planningGrid_ActiveCellChanged(object sender, EventArgs e)
		{
			if (_mediaGridView == null)
				return;
			_mediaGridHelper.RefreshConflicts(conflicts);
		}

		private void planningGrid_PerformingMouseAction(object sender, MouseActionEventArgs e)
		{
		}

		private void planningGrid_PerformingClickAction(object sender, ClickActionEventArgs e)
		{
			// Both phonogram release actions are marked handled and nothing else is done for them.
			if (e.Action == SpecialClickActions.SetReleasedPhonograms)
			{
				e.Handled = true;
				return;
			}
			if (e.Action == SpecialClickActions.SetNotReleasedPhonograms)
			{
				e.Handled = true;
				return;
			}
		}

		// обработка нажатий кнопок - фильтров таблицы
		private void SetFilter(ToolStripButton btn, GridBlockType block_type)
		{
			if (_mediaGridView == null) return;

			using (new HourGlassCursor())
			{
				// The filter is updated under an hourglass cursor, and the selection is cleared
				// afterwards because the visible rows and columns may have changed.
				_mediaGridView.Filters[block_type] = btn.Checked;
			}
			planningGrid.Selection.Clear();
		}

		private void advertisingBlocksBtn_Click(object sender, EventArgs e)
		{
			SetFilter(advertisingBlocksBtn, GridBlockType.Advertisement);
		}

		private void showBlocksBtn_Click(object sender, EventArgs e)
		{
			SetFilter(showBlocksBtn, GridBlockType.Show);
		}

		private void newsBlocksBtn_Click(object sender, EventArgs e)
		{
			SetFilter(newsBlocksBtn, GridBlockType.News);
		}

		private void musicBlocksBtn_Click(object sender, EventArgs e)
		{
			SetFilter(musicBlocksBtn, GridBlockType.Music);
		}

		private void untypedBlocksBtn_Click(object sender, EventArgs e)
		{
			SetFilter(untypedBlocksBtn, GridBlockType.Undefined);
		}

		private void onlyFilledRowsBtn_Click(object sender, EventArgs e)
		{
			if (_mediaGridView == null) return;
			using (new HourGlassCursor())
			{
				_mediaGridView.Filters.HideEmptyRows = onlyFilledRowsBtn.Checked;
			}
			planningGrid.Selection.Clear();
		}

		private void onlyFilledColumnsBtn_Click(object sender, EventArgs e)
		{
			if (_mediaGridView == null) return;
			using (new HourGlassCursor())
			{
				_mediaGridView.Filters.HideEmptyColumns = onlyFilledColumnsBtn.Checked;
			}
			planningGrid.Selection.Clear();
		}

		private void occupationCalcCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			ChangeBlockOccupation();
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

		private void trailersGrid_SelectionChanged(object sender, EventArgs e)
		{
			bool has_selected_rows = trailersGrid.SelectedRows.Count > 0;
			if (has_selected_rows)
			{
				DataGridViewRow row = trailersGrid.SelectedRows[0];
				Phonogram tr = (Phonogram)row.DataBoundItem;
				// MultiSelect is off, so at most one row is selected; its phonogram's PlanNumber
				// becomes the grid's trailer index, and -1 means none.
				planningGrid.TrailerIndex = (int)tr.PlanNumber;
				return;
			}
			else
				planningGrid.TrailerIndex=-1;
		}
		
		private void CallEvent(object sender, EventArgs e)
		{
			MpShortcut shortcut = null;
			// A menu click carries the shortcut in the item's Tag; a component callback passes the
			// shortcut itself as sender. Any other sender yields null and is ignored.
			if (sender is ToolStripMenuItem)
			{
				ToolStripMenuItem item = (ToolStripMenuItem)sender;
				shortcut = (MpShortcut)item.Tag;
			}
			else if (sender is MpShortcut)
				shortcut = (MpShortcut)sender;
			if (shortcut==null)
				return;
			if (shortcut.ShortCutObjectId != _shortcutId)
				return;
				// Colour types, and Separator, set spot properties. The four display shortcuts
				// only check a radio button and rely on its CheckedChanged handler to call
				// ChangeBlockOccupation.
				switch (shortcut.ShortCutType)
				{
					case ShortCutType.AddSpot:
						AddSpot();
						break;
					case ShortCutType.RemoveSpot:
						RemoveSpot();
						break;
					case ShortCutType.Separator:
					case ShortCutType.Red:
					case ShortCutType.Green:
					case ShortCutType.Blue:
					case ShortCutType.Brown:
					case ShortCutType.DarkBlue:
					case ShortCutType.DarkGreen:
					case ShortCutType.DarkRed:
					case ShortCutType.Gray:
					case ShortCutType.LightBlue:
					case ShortCutType.LightGreen:
					case ShortCutType.Purple:
					case ShortCutType.Yellow:
						_mediaGridHelper.SetSpotProperties(shortcut.ShortCutType);
						break;
					case ShortCutType.ChangeTransfer:
						_mediaGridHelper.ChangeAtSelection(this, _component, _mediaPlan.Version);
						break;
					case ShortCutType.OccupationCalc:
						occupationCalcCheckBox.Checked = true;
						break;
					case ShortCutType.FreeSeconds:
						freeSecondsRadioButton.Checked = true;
						break;
					case ShortCutType.OccupiedSeconds:
						occupiedSecondsRadioButton.Checked = true;
						break;
					case ShortCutType.Free:
						freeStateRadioButton.Checked = true;
						break;
					case ShortCutType.SelectAllAdvsOnVersion:
						_mediaGridHelper.SelectAllSpots();
						break;
				}
		}

		private void AddSpot()
		{
			if (!OnBeforeSpotChanged()) return;

			_mediaGridHelper.AddSpot();
		}

		private void RemoveSpot()
		{
			if (!OnBeforeSpotChanged()) return;
			_mediaGridHelper.RemoveSpot();
		}
		private void planningGrid_KeyDown(object sender, KeyEventArgs e)
		{

			switch (e.KeyData)
			{
				// Ctrl+C and Ctrl+Insert copy spots; Shift+Insert and Ctrl+V paste them in Rewrite
				// mode. Any other combination is passed to the component as an int with this
				// form's id, and it may come back through CallEvent.
				case Keys.Control | Keys.C:
				case Keys.Control | Keys.Insert:
					_mediaGridHelper.SpotsCopy();
					break;
				case Keys.Shift | Keys.Insert:
				case Keys.Control | Keys.V:
					_mediaGridHelper.SpotsPaste(GridBlocksXmlFormat.AppendType.Rewrite);
					break;
				default:
					_component.CallShortcutEvent(_shortcutId, (int)e.KeyData);
					break;
			}
			// After a key is handled, the selection is cleared unless Shift, Ctrl or Alt was held
			// or a bare arrow key was pressed. Example: Delete alone clears it, but Ctrl+C keeps
			// it.
			if (!e.Shift)
			{
				if (e.KeyData != Keys.Left && e.KeyData != Keys.Right && e.KeyData != Keys.Up && e.KeyData != Keys.Down)
				{
					if (!e.Control && !e.Alt)
					{
						planningGrid.Selection.Clear();
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; the shortcut callback is removed in
			// OnFormClosing.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The top split holds the planning grid above a bottom split, which holds the trailers
		/// grid and the conflicts list. The trailers grid is read-only, binds to trailersSource,
		/// and shows the DDB_ID, Text and Duration properties.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SimpleMediaplanEditor));
			this.bottomSplitContainer = new SplitContainer();
			this.trailersGrid = new DataGridViewEx();
			this.trailersDbId = new DataGridViewTextBoxColumn();
			this.trailerTextColumn = new DataGridViewTextBoxColumnEx();
			this.trailerLengthColumn = new DataGridViewTextBoxColumnEx();
			this.trailersSource = new BindingSource(this.components);
			this.conflicts = new ListBox();
			this.topSplitContainer = new SplitContainer();
			this.planningGrid = new PlanningGrid();
			this.cancelButton = new Button();
			this.okButton = new Button();
			this.freeStateRadioButton = new RadioButton();
			this.freeSecondsRadioButton = new RadioButton();
			this.occupiedSecondsRadioButton = new RadioButton();
			this.occupationCalcCheckBox = new RadioButton();
			this.toolStrip1 = new ToolStrip();
			this.toolStripLabel1 = new ToolStripLabel();
			this.advertisingBlocksBtn = new ToolStripButton();
			this.newsBlocksBtn = new ToolStripButton();
			this.showBlocksBtn = new ToolStripButton();
			this.musicBlocksBtn = new ToolStripButton();
			this.untypedBlocksBtn = new ToolStripButton();
			this.onlyFilledRowsBtn = new ToolStripButton();
			this.onlyFilledColumnsBtn = new ToolStripButton();
			((ISupportInitialize)this.bottomSplitContainer).BeginInit();
			this.bottomSplitContainer.Panel1.SuspendLayout();
			this.bottomSplitContainer.Panel2.SuspendLayout();
			this.bottomSplitContainer.SuspendLayout();
			((ISupportInitialize)this.trailersGrid).BeginInit();
			((ISupportInitialize)this.trailersSource).BeginInit();
			((ISupportInitialize)this.topSplitContainer).BeginInit();
			this.topSplitContainer.Panel1.SuspendLayout();
			this.topSplitContainer.Panel2.SuspendLayout();
			this.topSplitContainer.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// bottomSplitContainer
			// 
			resources.ApplyResources(this.bottomSplitContainer, "bottomSplitContainer");
			this.bottomSplitContainer.Name = "bottomSplitContainer";
			this.bottomSplitContainer.Panel1.Controls.Add(this.trailersGrid);
			this.bottomSplitContainer.Panel2.Controls.Add(this.conflicts);
			// 
			// trailersGrid
			// 
			this.trailersGrid.AllowUserToAddRows = false;
			this.trailersGrid.AllowUserToDeleteRows = false;
			this.trailersGrid.AllowUserToOrderColumns = true;
			this.trailersGrid.AutoGenerateColumns = false;
			this.trailersGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			resources.ApplyResources(this.trailersGrid, "trailersGrid");
			this.trailersGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.trailersGrid.Columns.AddRange(new DataGridViewColumn[] {
				this.trailersDbId,
				this.trailerTextColumn,
				this.trailerLengthColumn});
			this.trailersGrid.DataSource = this.trailersSource;
			this.trailersGrid.DefaultSortedColumn = "";
			this.trailersGrid.DefaultSortedOrder = SortOrder.None;
			this.trailersGrid.MultiSelect = false;
			this.trailersGrid.Name = "trailersGrid";
			this.trailersGrid.RowTemplate.Height = 24;
			this.trailersGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.trailersGrid.VirtualMode = true;
			this.trailersGrid.SelectionChanged += new EventHandler(this.trailersGrid_SelectionChanged);
			// 
			// trailersDbId
			// 
			this.trailersDbId.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			this.trailersDbId.DataPropertyName = "DDB_ID";
			this.trailersDbId.FillWeight = 70F;
			resources.ApplyResources(this.trailersDbId, "trailersDbId");
			this.trailersDbId.Name = "trailersDbId";
			this.trailersDbId.ReadOnly = true;
			// 
			// trailerTextColumn
			// 
			this.trailerTextColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.trailerTextColumn.DataPropertyName = "Text";
			this.trailerTextColumn.FillWeight = 111.5502F;
			resources.ApplyResources(this.trailerTextColumn, "trailerTextColumn");
			this.trailerTextColumn.Name = "trailerTextColumn";
			this.trailerTextColumn.ReadOnly = true;
			this.trailerTextColumn.Resizable = DataGridViewTriState.True;
			this.trailerTextColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
			// 
			// trailerLengthColumn
			// 
			this.trailerLengthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			this.trailerLengthColumn.DataPropertyName = "Duration";
			resources.ApplyResources(this.trailerLengthColumn, "trailerLengthColumn");
			this.trailerLengthColumn.Name = "trailerLengthColumn";
			this.trailerLengthColumn.ReadOnly = true;
			this.trailerLengthColumn.Resizable = DataGridViewTriState.True;
			this.trailerLengthColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
			// 
			// conflicts
			// 
			this.conflicts.BorderStyle = BorderStyle.FixedSingle;
			resources.ApplyResources(this.conflicts, "conflicts");
			this.conflicts.FormattingEnabled = true;
			this.conflicts.Name = "conflicts";
			// 
			// topSplitContainer
			// 
			resources.ApplyResources(this.topSplitContainer, "topSplitContainer");
			this.topSplitContainer.Name = "topSplitContainer";
			this.topSplitContainer.Panel1.Controls.Add(this.planningGrid);
			this.topSplitContainer.Panel2.Controls.Add(this.bottomSplitContainer);
			// 
			// planningGrid
			// 
			this.planningGrid.AllowDrop = true;
			this.planningGrid.ClosedDayCellColor = Color.Transparent;
			this.planningGrid.CommaColor = Color.Transparent;
			this.planningGrid.ConflictColor = Color.Transparent;
			this.planningGrid.DisabledCellColor = Color.Transparent;
			resources.ApplyResources(this.planningGrid, "planningGrid");
			this.planningGrid.EmptyCellColor = Color.Transparent;
			this.planningGrid.FirstOccupiedColor = Color.Transparent;
			this.planningGrid.FullCellColor = Color.Transparent;
			this.planningGrid.FullCellOutlineColor = Color.Transparent;
			this.planningGrid.LastOccupiedColor = Color.Transparent;
			this.planningGrid.MediaPlan = null;
			this.planningGrid.Name = "planningGrid";
			this.planningGrid.PartialCellColor = Color.Transparent;
			this.planningGrid.ReadOnly = false;
			this.planningGrid.SecondOccupiedColor = Color.Transparent;
			this.planningGrid.ThirdOccupiedColor = Color.Transparent;
			this.planningGrid.TrailerIndex = 0;
			this.planningGrid.VertScrollPos = 0;
			this.planningGrid.WeekendCellColor = Color.Transparent;
			this.planningGrid.ActiveCellChanged += new EventHandler(this.planningGrid_ActiveCellChanged);
			this.planningGrid.PerformingMouseAction += new EventHandler<MouseActionEventArgs>(this.planningGrid_PerformingMouseAction);
			this.planningGrid.PerformingClickAction += new EventHandler<ClickActionEventArgs>(this.planningGrid_PerformingClickAction);
			this.planningGrid.KeyDown += new KeyEventHandler(this.planningGrid_KeyDown);
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// freeStateRadioButton
			// 
			resources.ApplyResources(this.freeStateRadioButton, "freeStateRadioButton");
			this.freeStateRadioButton.Image = Resources.mediaplan_spots;
			this.freeStateRadioButton.Name = "freeStateRadioButton";
			this.freeStateRadioButton.UseVisualStyleBackColor = true;
			this.freeStateRadioButton.CheckedChanged += new EventHandler(this.freeStateRadioButton_CheckedChanged);
			// 
			// freeSecondsRadioButton
			// 
			resources.ApplyResources(this.freeSecondsRadioButton, "freeSecondsRadioButton");
			this.freeSecondsRadioButton.Image = Resources.show_seconds;
			this.freeSecondsRadioButton.Name = "freeSecondsRadioButton";
			this.freeSecondsRadioButton.UseVisualStyleBackColor = true;
			this.freeSecondsRadioButton.CheckedChanged += new EventHandler(this.freeSecondsRadioButton_CheckedChanged);
			// 
			// occupiedSecondsRadioButton
			// 
			resources.ApplyResources(this.occupiedSecondsRadioButton, "occupiedSecondsRadioButton");
			this.occupiedSecondsRadioButton.Image = Resources.show_filled_seconds;
			this.occupiedSecondsRadioButton.Name = "occupiedSecondsRadioButton";
			this.occupiedSecondsRadioButton.UseVisualStyleBackColor = true;
			this.occupiedSecondsRadioButton.CheckedChanged += new EventHandler(this.occupiedSecondsRadioButton_CheckedChanged);
			// 
			// occupationCalcCheckBox
			// 
			resources.ApplyResources(this.occupationCalcCheckBox, "occupationCalcCheckBox");
			this.occupationCalcCheckBox.Checked = true;
			this.occupationCalcCheckBox.Image = Resources.show_numbers;
			this.occupationCalcCheckBox.Name = "occupationCalcCheckBox";
			this.occupationCalcCheckBox.TabStop = true;
			this.occupationCalcCheckBox.UseVisualStyleBackColor = true;
			this.occupationCalcCheckBox.CheckedChanged += new EventHandler(this.occupationCalcCheckBox_CheckedChanged);
			// 
			// toolStrip1
			// 
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new ToolStripItem[] {
				this.toolStripLabel1,
				this.advertisingBlocksBtn,
				this.newsBlocksBtn,
				this.showBlocksBtn,
				this.musicBlocksBtn,
				this.untypedBlocksBtn,
				this.onlyFilledRowsBtn,
				this.onlyFilledColumnsBtn});
			this.toolStrip1.Name = "toolStrip1";
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
			// 
			// advertisingBlocksBtn
			// 
			this.advertisingBlocksBtn.Checked = true;
			this.advertisingBlocksBtn.CheckOnClick = true;
			this.advertisingBlocksBtn.CheckState = CheckState.Checked;
			this.advertisingBlocksBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.advertisingBlocksBtn.Image = Resources.advertisment_ru;
			resources.ApplyResources(this.advertisingBlocksBtn, "advertisingBlocksBtn");
			this.advertisingBlocksBtn.Name = "advertisingBlocksBtn";
			this.advertisingBlocksBtn.Click += new EventHandler(this.advertisingBlocksBtn_Click);
			// 
			// newsBlocksBtn
			// 
			this.newsBlocksBtn.Checked = true;
			this.newsBlocksBtn.CheckOnClick = true;
			this.newsBlocksBtn.CheckState = CheckState.Checked;
			this.newsBlocksBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.newsBlocksBtn.Image = Resources.news_ru;
			resources.ApplyResources(this.newsBlocksBtn, "newsBlocksBtn");
			this.newsBlocksBtn.Margin = new Padding(2, 1, 0, 2);
			this.newsBlocksBtn.Name = "newsBlocksBtn";
			this.newsBlocksBtn.Click += new EventHandler(this.newsBlocksBtn_Click);
			// 
			// showBlocksBtn
			// 
			this.showBlocksBtn.Checked = true;
			this.showBlocksBtn.CheckOnClick = true;
			this.showBlocksBtn.CheckState = CheckState.Checked;
			this.showBlocksBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.showBlocksBtn.Image = Resources.blab_ru;
			resources.ApplyResources(this.showBlocksBtn, "showBlocksBtn");
			this.showBlocksBtn.Margin = new Padding(2, 1, 0, 2);
			this.showBlocksBtn.Name = "showBlocksBtn";
			this.showBlocksBtn.Click += new EventHandler(this.showBlocksBtn_Click);
			// 
			// musicBlocksBtn
			// 
			this.musicBlocksBtn.Checked = true;
			this.musicBlocksBtn.CheckOnClick = true;
			this.musicBlocksBtn.CheckState = CheckState.Checked;
			this.musicBlocksBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.musicBlocksBtn.Image = Resources.music_ru;
			resources.ApplyResources(this.musicBlocksBtn, "musicBlocksBtn");
			this.musicBlocksBtn.Margin = new Padding(2, 1, 0, 2);
			this.musicBlocksBtn.Name = "musicBlocksBtn";
			this.musicBlocksBtn.Click += new EventHandler(this.musicBlocksBtn_Click);
			// 
			// untypedBlocksBtn
			// 
			this.untypedBlocksBtn.Checked = true;
			this.untypedBlocksBtn.CheckOnClick = true;
			this.untypedBlocksBtn.CheckState = CheckState.Checked;
			this.untypedBlocksBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
			resources.ApplyResources(this.untypedBlocksBtn, "untypedBlocksBtn");
			this.untypedBlocksBtn.Margin = new Padding(2, 1, 0, 2);
			this.untypedBlocksBtn.Name = "untypedBlocksBtn";
			this.untypedBlocksBtn.Click += new EventHandler(this.untypedBlocksBtn_Click);
			// 
			// onlyFilledRowsBtn
			// 
			this.onlyFilledRowsBtn.CheckOnClick = true;
			this.onlyFilledRowsBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.onlyFilledRowsBtn, "onlyFilledRowsBtn");
			this.onlyFilledRowsBtn.Margin = new Padding(2, 1, 0, 2);
			this.onlyFilledRowsBtn.Name = "onlyFilledRowsBtn";
			this.onlyFilledRowsBtn.Click += new EventHandler(this.onlyFilledRowsBtn_Click);
			// 
			// onlyFilledColumnsBtn
			// 
			this.onlyFilledColumnsBtn.CheckOnClick = true;
			this.onlyFilledColumnsBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.onlyFilledColumnsBtn, "onlyFilledColumnsBtn");
			this.onlyFilledColumnsBtn.Name = "onlyFilledColumnsBtn";
			this.onlyFilledColumnsBtn.Click += new EventHandler(this.onlyFilledColumnsBtn_Click);
			// 
			// SimpleMediaplanEditor
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.topSplitContainer);
			this.Controls.Add(this.freeStateRadioButton);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.occupationCalcCheckBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.freeSecondsRadioButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.occupiedSecondsRadioButton);
			this.Name = "SimpleMediaplanEditor";
			this.ShowInTaskbar = false;
			this.Load += new EventHandler(this.MoveMediaPlanForm_Load);
			this.bottomSplitContainer.Panel1.ResumeLayout(false);
			this.bottomSplitContainer.Panel2.ResumeLayout(false);
			((ISupportInitialize)this.bottomSplitContainer).EndInit();
			this.bottomSplitContainer.ResumeLayout(false);
			((ISupportInitialize)this.trailersGrid).EndInit();
			((ISupportInitialize)this.trailersSource).EndInit();
			this.topSplitContainer.Panel1.ResumeLayout(false);
			this.topSplitContainer.Panel2.ResumeLayout(false);
			((ISupportInitialize)this.topSplitContainer).EndInit();
			this.topSplitContainer.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
