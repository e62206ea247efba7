/*
 * Handles shortcut, menu and mouse commands for the form's horizontal and vertical planning grids,
 * and adds, removes, copies and edits spots in their blocks. The shortcut handlers take an
 * MpShortcut from the sender, which is either a menu item's Tag or the shortcut itself. They
 * ignore shortcuts for another ShortcutId and dispatch by type: the horizontal handler works on
 * the selected media plan or toggles filters, and the vertical handler works on the spot reference
 * in the active vertical cell. Edits go through advertisingGridView after checks for a resolved
 * block, an open day and an unlocked media plan, and a successful edit redraws the affected
 * vertical row and horizontal cell. Spot copy and paste share the tmpSpotRef field, and the
 * occupation buttons share the justChecking guard.
 */
using System;
using System.Drawing;
using Wintellect.PowerCollections;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.ObjectModel.GridCells;
using MediaPlanner.Utilities;
using storm.controls;
using storm.controls.planningGrid;
using MediaPlanner.Properties;
using SourceGrid;
using SourceGrid.Cells;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using Position = SourceGrid.Position;

namespace MediaPlanner.Forms
{
public partial class AdvertisingScheduleForm : Form, IAdvertisingScheduleEditor
{
	/// <summary>
	/// Registers CallEvent under this form's ShortcutId, then creates the two filter-toggle
	/// shortcuts; a null control is ignored.
	/// </summary>
	public void RegisterShortcutEvents (MediaPlannerControl mpComponent)
	{
		if (mpComponent == null)
			return;
					
		Guid id = ShortcutId;
		mpComponent.RegisterShortcutEvents (id, new EventHandler (CallEvent));

		mpComponent.CreateShortcutEvent (id,
																	   ShortCutType.Show_hideZeroStringMediaplan,
																	   new EventHandler (this.CallEvent));
		mpComponent.CreateShortcutEvent (id,
																	   ShortCutType.Show_HideConflictList,
																	   new EventHandler (this.CallEvent));
	}

	/// <summary>
	/// Undoes the three registration steps; new EventHandler instances over the same method and
	/// target compare equal to the ones passed at registration.
	/// </summary>
	public void UnRegisterShortcutEvents (MediaPlannerControl mpComponent)
	{
		if (mpComponent == null)
			return;
			
		Guid id = ShortcutId;
		mpComponent.UnRegisterShortcutEvents (id, new EventHandler (CallEvent));

		mpComponent.RemoveShortcutEvent (id, ShortCutType.Show_hideZeroStringMediaplan, new EventHandler (this.CallEvent));
		mpComponent.RemoveShortcutEvent (id, ShortCutType.Show_HideConflictList, new EventHandler (this.CallEvent));
	}

	/// <summary>
	/// Handles shortcuts for the horizontal grid and the form. A sender that is neither a
	/// ToolStripMenuItem nor an MpShortcut, or a shortcut whose ShortCutObjectId differs from
	/// ShortcutId, is ignored, so shortcuts belonging to other objects pass through untouched.
	/// </summary>
	void CallEvent (object sender, EventArgs e)
	{
		MpShortcut shortcut = null;
		if (sender is ToolStripMenuItem)
		{
			ToolStripMenuItem menu = (ToolStripMenuItem)sender;
			// The cast assumes the menu item's Tag is an MpShortcut or null; a Tag of another type
			// throws.
			shortcut = (MpShortcut)menu.Tag;
		}
		else if (sender is MpShortcut)
		{
			shortcut = (MpShortcut)sender;
		}
		if (shortcut == null)
			return;
		if (shortcut.ShortCutObjectId != this.ShortcutId)
			return;
		switch (shortcut.ShortCutType)
		{
			// AddSpot and DeleteSpot act on the block selected in HorizontalGrid.
			case ShortCutType.AddSpot:
				this.AddSpot (HorizontalGrid);
				break;
			case ShortCutType.DeleteSpot:
				this.RemoveSpots (HorizontalGrid);
				break;
		  case ShortCutType.RemoveSpot:
		  case ShortCutType.PlayPhonogram:
		  case ShortCutType.SpotPhonogramReleased:
		  case ShortCutType.SpotPhonogramReleasedOff:
		  case ShortCutType.SpotPhonogramReleasedWithoutInformation:
		  case ShortCutType.SetSpotBonusState:
		  case ShortCutType.UnsetSpotBonusState:
		  case ShortCutType.SetClockBoundState:
		  case ShortCutType.SetUnboundState:
		  case ShortCutType.SetFirstInBlockState:
		  case ShortCutType.SetSecondInBlockState:
		  case ShortCutType.SetThirdInBlockState:
		  case ShortCutType.SetLastInBlockState:
		    // The spot-level commands are passed to CheckItem together with their type.
		    this.CheckItem (shortcut.ShortCutType);
		    break;
		  case ShortCutType.ChangeAtSelecting:
		    this.ChangeAtSelection ();
		    break;
			// Each toggle inverts its toolbar button's Checked state and then calls
			// VisibleCellsByFilters, so pressing the shortcut twice returns to the previous state.
			case ShortCutType.Show_hideZeroStringMediaplan:
					this.onlyFilledRowsBtn.Checked = !onlyFilledRowsBtn.Checked;
					this.VisibleCellsByFilters ();
				break;
			case ShortCutType.Show_HideConflictList:
					this.showConflictButton.Checked = !showConflictButton.Checked;
					this.VisibleCellsByFilters ();
				break;
		}
	}

	/// <summary>
	/// Handles shortcuts for the vertical grid, with the same unwrapping and ShortcutId filtering
	/// as CallEvent, and does nothing without an active cell. AddSpot needs only
	/// CanSpotAddToVerticalGrid. Every other command needs the active cell's Tag to be a phonogram
	/// reference whose media plan is not locked, plus a block resolved from the selection.
	/// </summary>
	void VerticalGridCallEvent (object sender, EventArgs e)
	{
		MpShortcut shortcut = null;
		if (sender is ToolStripMenuItem)
		{
			ToolStripMenuItem menu = (ToolStripMenuItem)sender;
			shortcut = (MpShortcut)menu.Tag;
		}
		else if (sender is MpShortcut)
		{
			shortcut = (MpShortcut)sender;
		}
		if (shortcut == null)
			return;
		if (shortcut.ShortCutObjectId != this.ShortcutId)
			return;

		if (VerticalGrid.Selection.ActivePosition == Position.Empty)
			return;

		if (shortcut.ShortCutType == ShortCutType.AddSpot)
		{
	    if (!CanSpotAddToVerticalGrid ())
	      return;
		  AddSpot (this.VerticalGrid);
		  return;
		}
		
    // A cell tagged with a CellState is not a spot reference, so the type test stops here.
    Cell cell = (Cell)VerticalGrid[VerticalGrid.Selection.ActivePosition];
    if (cell == null)
    {
      return;
    }
    if (cell.Tag == null)
      return;
    if (!(cell.Tag is ReferenceSet<Phonogram>.ReferenceItem))
      return;

    ReferenceSet<Phonogram>.ReferenceItem itemLink = (ReferenceSet<Phonogram>.ReferenceItem) cell.Tag;

    if (IsObjectLocked (itemLink.Value.MediaPlan.Id))
      return;
      
    // The pair locates the selected block: Second is the vertical row to redraw, and First with
    // Second addresses the horizontal cell.
    Pair<int, int> element = GetSelectedGridBlock (this.VerticalGrid);
    GridBlock block = GetGridBlock (element);
    
    if (block == null)
      return;
		
		switch(shortcut.ShortCutType)
		{
				// Playing changes no data, so it returns before any redraw.
				case ShortCutType.PlayPhonogram:
					PlayPhonogram (itemLink.Value);
						return;
				// A failed removal returns without redrawing.
				case ShortCutType.RemoveSpot:
						if (!advertisingGridView.RemoveSpot (block, itemLink))
							return;
						break;
				case ShortCutType.SpotPhonogramReleased:
						advertisingGridView.SetPhonogramReleased (block, itemLink, true);
						break;
				case ShortCutType.SpotPhonogramReleasedOff:
						advertisingGridView.SetPhonogramReleased (block, itemLink, false);
						break;
				case ShortCutType.SpotPhonogramReleasedWithoutInformation:
						// Passes null, the third state beside true and false, for the
						// without-information case.
						advertisingGridView.SetPhonogramReleased (block, itemLink, null);
						break;
		    case ShortCutType.SetSpotBonusState:
						advertisingGridView.SetSpotBonusState(block, itemLink, true);
						break;
		    case ShortCutType.UnsetSpotBonusState:
						advertisingGridView.SetSpotBonusState(block, itemLink, false);
						break;
		    case ShortCutType.SetClockBoundState:
						advertisingGridView.SetSpotPlacement(block, itemLink, TrailerPlacementMethod.ClockBound);
						break;
		    case ShortCutType.SetUnboundState:
						advertisingGridView.SetSpotPlacement(block, itemLink, TrailerPlacementMethod.Unbound);
						break;
		    case ShortCutType.SetFirstInBlockState:
						advertisingGridView.SetSpotPlacement(block, itemLink, TrailerPlacementMethod.FirstInBlock);
						break;
		    case ShortCutType.SetSecondInBlockState:
						advertisingGridView.SetSpotPlacement(block, itemLink, TrailerPlacementMethod.SecondInBlock);
						break;
		    case ShortCutType.SetThirdInBlockState:
						advertisingGridView.SetSpotPlacement(block, itemLink, TrailerPlacementMethod.ThirdInBlock);
						break;
		    case ShortCutType.SetLastInBlockState:
						advertisingGridView.SetSpotPlacement(block, itemLink, TrailerPlacementMethod.LastInBlock);
						break;
		    // DeleteSpot, ChangeAtSelecting and every unlisted type leave the vertical grid
		    // untouched and return without a redraw.
		    case ShortCutType.DeleteSpot:
		    case ShortCutType.ChangeAtSelecting:
		      return;
		    default:
		      return;
		}

        // Only the changed row and its horizontal cell are redrawn; the toolbar buttons are
        // refreshed afterwards to match the changed spot.
        RedrawVerticalGridRows (new List<int> {element.Second});
        RedrawHorizontalCell(element.First, element.Second);
        UpdateVerticalGridToolStripButtons();
	}

  

  /// <summary>
  /// Both paste handlers call SpotsPaste and differ only in the AppendType they pass.
  /// </summary>
  void PasteWithRewrite_Click(object sender, EventArgs e)
  {
    SpotsPaste (GridBlocksXmlFormat.AppendType.Rewrite);
  }

  void PasteWithAppend_Click(object sender, EventArgs e)
  {
    SpotsPaste (GridBlocksXmlFormat.AppendType.Append);
  }

  void CopySpots_Click(object sender, EventArgs e)
  {
  SpotsCopy();
  }
  
  /// <summary>
  /// Copies one spot reference from the active vertical cell into tmpSpotRef. The field is cleared
  /// first, so a failed copy never leaves an older reference behind to paste. References from
  /// MultiLocal media plans are dropped, so such spots cannot be copied.
  /// </summary>
  void CopyVGSpots_Click(object sender, EventArgs e)
  {
    this.tmpSpotRef = null;
    Cell cell = (Cell)VerticalGrid[VerticalGrid.Selection.ActivePosition];
    if (cell == null)
    {
      return;
    }
    if (cell.Tag == null)
      return;
    if (!(cell.Tag is ReferenceSet<Phonogram>.ReferenceItem))
      return;
    
    this.tmpSpotRef = (ReferenceSet<Phonogram>.ReferenceItem) cell.Tag;
    if (this.tmpSpotRef.Value.MediaPlan.PlanType == MediaPlanType.MultiLocal)
      this.tmpSpotRef = null;
  }
  
  /// <summary>
  /// Pastes tmpSpotRef into the block selected in the vertical grid. It stops on a missing or empty
  /// cell, a missing block, a closed day or a locked media plan of the copied spot, and redraws
  /// only when AddSpotRef succeeds. tmpSpotRef is kept, so one copy can be pasted into several
  /// blocks.
  /// </summary>
  void PasteVGSpots_Click(object sender, EventArgs e)
  {
    if (this.tmpSpotRef == null)
      return;
    Cell cell = (Cell)VerticalGrid[VerticalGrid.Selection.ActivePosition];
    if (cell == null)
      return;
    if (cell.Tag == null)
      return;
    // The target may hold a spot or a non-empty CellState; only CellState.Empty is refused.
    if ((cell.Tag is CellState) && (CellState) cell.Tag == CellState.Empty)
      return;

    Pair<int, int> selectedCell = GetSelectedGridBlock (VerticalGrid);
    GridBlock block = GetGridBlock (selectedCell);
    if (block == null)
      return;
    if (advertisingGridView.IsDayClosed (block))
      return;
    if (IsObjectLocked (tmpSpotRef.Value.MediaPlan.Id))
      return;
    
    if (!advertisingGridView.AddSpotRef (block, tmpSpotRef))
      return;
    
    RedrawVerticalGridRows (new List<int> {selectedCell.Second});
    RedrawHorizontalCell(selectedCell.First, selectedCell.Second);
  }

  void SpotProperty_Click(object sender, EventArgs e)
  {
    OpenActiveSpotProperty();
  }

  /// <summary>
  /// Edits the spot in the active vertical cell. When the phonogram has an AvailableLocalSpot, that
  /// local spot is edited instead of the referenced value.
  /// </summary>
  private void OpenActiveSpotProperty()
  {
    ReferenceSet<Phonogram>.ReferenceItem item = GetActiveCellSpot();
    if (item == null)
      return;
    Phonogram ph = item.Value.AvailableLocalSpot == null ? item.Value : item.Value.AvailableLocalSpot;
    SpotPropertyChange(ph);
  }
  
  /// <summary>
  /// A null spot only logs a warning. When PhonogramInput.Edit returns true, the change is applied
  /// and the whole view refreshed: every horizontal cell, all vertical rows, the filters, and both
  /// checkers are restarted.
  /// </summary>
  private void SpotPropertyChange(Phonogram spot)
  {
    if (spot == null)
    {
        CurrentComponent.CallbackTable.SendMessage (Solrovan.Sys.EVT_LOG_TYPE.EVT_WARNING, Resources.Str_MultilocalSpotDoesNotExist);
        return;
    }
    
    if (PhonogramInput.Edit (CurrentComponent, spot, this))
    {
    	ChangeSpotProps(spot);
    	 RedrawAllHorizontalCells ();
        RedrawVerticalGridRows (true);
        VisibleCellsByFilters ();
				StartVerticalGridChecker ();
				StartDayChecker ();
    }
  }
  

  /// <summary>
  /// Opens the media plan of the spot in the active vertical cell; a cell without a spot does
  /// nothing.
  /// </summary>
  void OpenMediaplanItem_Click(object sender, EventArgs e)
  {
    ReferenceSet<Phonogram>.ReferenceItem item = GetActiveCellSpot();
    if (item == null)
      return;
    OpenMediaplan (item.Value.MediaPlan);
  }

  void SelectMediaplan_Click(object sender, EventArgs e)
  {
    SelectMediaplanByActiveSpot();
  }
  
	/// <summary>
	/// Performs the same Tag checks as GetActiveCellSpot but uses a type test, so a Tag of any
	/// other type is ignored instead of throwing.
	/// </summary>
	private void SelectMediaplanByActiveSpot()
	{
  	Cell cell = (Cell)VerticalGrid[VerticalGrid.Selection.ActivePosition];
    if (cell == null)
      return;
    if (cell.Tag == null)
      return;
    if (!(cell.Tag is ReferenceSet<Phonogram>.ReferenceItem))
      return;

    ReferenceSet<Phonogram>.ReferenceItem itemLink = (ReferenceSet<Phonogram>.ReferenceItem) cell.Tag;

    SelectMediaplan (itemLink.Value.MediaPlan);
	}


  /// <summary>
  /// Scans the media plans grid row by row, selects the first row whose id column equals
  /// mediaPlan.Id, and stops. The cast assumes the id cell holds a boxed int.
  /// </summary>
  private void SelectMediaplan (MediaPlan mediaPlan)
  {
    for (int i = 0; i < this.AdvertisingMediaplansGrid.Rows.Count; i++)
    {
      DataGridViewCell cell = this.AdvertisingMediaplansGrid.Rows[i].Cells[this.mediaPlanIdColumn.Name];
      if (cell == null)
        continue;
      if ((int) cell.Value != mediaPlan.Id)
        continue;
      this.AdvertisingMediaplansGrid.SelectRow (i);
      break;
    }
  }

  /// <summary>
  /// Selects the first spots grid row whose bound phonogram has the same media plan and
  /// PlanIdentifier as spotRef. Rows without a bound phonogram are skipped, and a null spotRef
  /// selects nothing.
  /// </summary>
  private void SelectSpot (ReferenceSet<Phonogram>.ReferenceItem spotRef)
  {
    for (int i = 0; i < this.SpotsGrid.Rows.Count; i++)
    {
      DataGridViewRow row = this.SpotsGrid.Rows[i];
      if (row == null)
        continue;
      Phonogram ph = (Phonogram) row.DataBoundItem;
      if(ph == null)
        continue;
      if (spotRef != null && (BusinessEntity) spotRef.Value.MediaPlan != ph.MediaPlan)
        continue;
      if(spotRef == null || spotRef.Value.PlanIdentifier != ph.PlanIdentifier)
        continue;
      this.SpotsGrid.SelectRow (i);
      break;
    }
  }

  /// <summary>
  /// Returns null for a missing cell, a null Tag or any CellState Tag. Any other Tag is cast to a
  /// phonogram reference, and a Tag of another type throws.
  /// </summary>
  private ReferenceSet<Phonogram>.ReferenceItem GetActiveCellSpot()
  {
    Cell cell = (Cell)VerticalGrid[VerticalGrid.Selection.ActivePosition];
    if (cell == null)
      return null;
    if (cell.Tag == null)
      return null;
    if (cell.Tag is CellState)
      return null;
    return (ReferenceSet<Phonogram>.ReferenceItem) cell.Tag;
  }
   
  /// <summary>
  /// Makes the three occupation buttons act as a radio group. justChecking blocks re-entry while
  /// this handler changes other buttons' Checked state, and the finally clears it even when an
  /// exception is thrown. Example: with BlockOccupationBtn checked, checking
  /// BlockFreeSecondsOccupationBtn unchecks BlockOccupationBtn and switches the grid to
  /// FreeSeconds.
  /// </summary>
  private void OnOccupationChecked (object sender, EventArgs e)
  {
    if(justChecking)
      return;
    try
    {
      justChecking = true;
      
      ToolStripButton[] btns = new ToolStripButton[] {BlockOccupationBtn, BlockFreeSecondsOccupationBtn, BlockFillSecondsOccupationBtn};
      
      ToolStripButton senderBtn = (ToolStripButton)sender;
      
      if(senderBtn.Checked)
      {
        
        System.Array.ForEach (btns, delegate(ToolStripButton testBtn) {if(testBtn != senderBtn) testBtn.Checked = false;});
        
        
        ChangeGridOccupation ();
      }
      else
      {
        // The sender has just been unchecked; if no other button is checked, it is checked again
        // so one mode always stays on.
        if(!System.Array.Exists(btns, testBtn => testBtn != senderBtn && testBtn.Checked))
          senderBtn.Checked = true;
      }
      
    }
    finally
    {
      justChecking = false;
    }
  }
  
  /// <summary>
  /// Pushes the chosen occupation type to the view, then redraws every horizontal cell and
  /// reapplies the filters.
  /// </summary>
  private void ChangeGridOccupation ()
  {
    SetCurrentOccupationStateToGridView ();
    RedrawAllHorizontalCells ();
    VisibleCellsByFilters ();
  }
  
  /// <summary>
  /// The first checked button in the order shown wins; with none checked, the view keeps its
  /// current type.
  /// </summary>
  private void SetCurrentOccupationStateToGridView ()
  {
    if(BlockOccupationBtn.Checked)
    {
      advertisingGridView.BlockOccupationType = BlockOccupationType.BlockOccupancy;
    }
    else if(BlockFreeSecondsOccupationBtn.Checked)
    {
      advertisingGridView.BlockOccupationType = BlockOccupationType.FreeSeconds;
    }
    else if(BlockFillSecondsOccupationBtn.Checked)
    {
      advertisingGridView.BlockOccupationType = BlockOccupationType.FillSeconds;
    }
  }
  
   /// <summary>
   /// Returns the first payment type with a matching Id, or the default value when none matches.
   /// </summary>
   private PaymentType GetPaymentTypeById(short id)
  {
    return PaymentTypes.Find(delegate(PaymentType currentItem){
                              return currentItem.Id == id;
                             });
  }
  
   /// <summary>
   /// Styles media plan rows by status, then by editor. The ToAir style applies only when the font
   /// is not already bold. A non-empty Editor value then sets the read-only font and back color,
   /// replacing the status font but keeping its fore color. Example: an Approved plan with an
   /// editor gets the read-only font and background with the Approved fore color.
   /// </summary>
   private void MediaPlanGridCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
   {
     if (e.RowIndex < 0)
       return;
          
     DataGridViewCell statusCell = AdvertisingMediaplansGrid.Rows[e.RowIndex].Cells["mediaplanStatusId"];
     if(statusCell != null)
     {
     	// The cast assumes the status cell holds a MediaPlanStatus value.
     	MediaPlanStatus mpStatus = (MediaPlanStatus)statusCell.Value;
     	if(mpStatus == MediaPlanStatus.ToAir && !e.CellStyle.Font.Bold)
     	{
		    e.CellStyle.Font = CurrentComponent.Settings.OnAirMpStyle.GetRealFont ();
        e.CellStyle.ForeColor = CurrentComponent.Settings.OnAirMpStyle.Color;
     	}
     	if(mpStatus == MediaPlanStatus.Approved)
     	{
		    e.CellStyle.Font = CurrentComponent.Settings.ApprovedMpStyle.GetRealFont ();
        e.CellStyle.ForeColor = CurrentComponent.Settings.ApprovedMpStyle.Color;
     	}
     	if(mpStatus == MediaPlanStatus.Reserved)
     	{
		    e.CellStyle.Font = CurrentComponent.Settings.ReservedMpStyle.GetRealFont ();
        e.CellStyle.ForeColor = CurrentComponent.Settings.ReservedMpStyle.Color;
     	}
     	if(mpStatus == MediaPlanStatus.Blocked)
     	{
		    e.CellStyle.Font = CurrentComponent.Settings.BlockedMpStyle.GetRealFont ();
        e.CellStyle.ForeColor = CurrentComponent.Settings.BlockedMpStyle.Color;
     	}
     }
     
     
     DataGridViewCell cell = AdvertisingMediaplansGrid.Rows[e.RowIndex].Cells["Editor"];
     if (cell == null || cell.Value == null || string.IsNullOrEmpty(cell.Value.ToString()))
       return;

		    e.CellStyle.Font = CurrentComponent.Settings.MpReadOnlyStyle.GetRealFont ();
        e.CellStyle.BackColor = CurrentComponent.Settings.MpReadOnlyStyle.Color;
   }
   
   /// <summary>
   /// On a change to any cell in a row, copies that row's SpotLinkType combo value into the bound
   /// phonogram's PlacementMethod; header indexes below zero are skipped.
   /// </summary>
   private void OnSpotGridValueChanged (object sender, DataGridViewCellEventArgs e)
   {
     if (e.RowIndex < 0 || e.ColumnIndex < 0)
       return;
     
     DataGridViewRow row = SpotsGrid.Rows[e.RowIndex];
     if (row == null)
       return;
          
     DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)row.Cells["SpotLinkType"];
     if (cell == null)
       return;
          
     Phonogram ph = (Phonogram) row.DataBoundItem;
     ph.PlacementMethod =  (TrailerPlacementMethod) cell.Value;
   } 
   
   /// <summary>
   /// A right click focuses the non-empty cell under the pointer, updates the menu items for its
   /// Tag and whether its day is closed, then shows the grid's context menu. The horizontal grid
   /// shows no menu on a closed day and stores the point in ContextMenuPosition. Clicks that reach
   /// the end show conflict information for the active cell.
   /// </summary>
   private void OnGridMouseClick(object sender, MouseEventArgs e)
   {
     SourceGrid.Grid grid = (SourceGrid.Grid) sender;
     if (grid == null)
       return;
     if (e.Button == MouseButtons.Right)
     {
       Point p = new Point(e.X, e.Y);
       Position pos = grid.PositionAtPoint(p);
       
       if(pos == Position.Empty)
        return;
       Cell activeCell = (Cell)grid[pos];
       if (activeCell == null)
           return;
           
       if (activeCell.Tag == null)
           return;
       
       if (activeCell.Tag is CellState && (CellState)activeCell.Tag == CellState.Empty)
       {
           return;
       }
      // Focusing first makes the clicked cell the active selection, so the block read next and
      // later menu commands refer to it.
      grid.Selection.Focus(pos, true);
      
      Pair<int, int> cell = GetSelectedGridBlock (grid);
      GridBlock block = GetGridBlock (cell);
      
      Boolean isDayClosed = advertisingGridView.IsDayClosed (block);
      
      UpdateMenuItemsState(activeCell.Tag, isDayClosed);
      
      if(grid == HorizontalGrid)
      {
        if(isDayClosed)
          return;
        ContextMenuPosition = p;
        HorizontalGridContextMenu.Show(grid, p);
      }
      else if(grid == VerticalGrid)
      {
          VerticalGridContextMenu.Show(grid, p);
      }
    }
  
    ICell currentCell = grid[grid.Selection.ActivePosition];
    
    if(currentCell == null)
      return;
    
    ShowConflictsInformation(currentCell);
   }
   
   /// <summary>
   /// A double click acts only when the pointer is over the active cell, and on the vertical grid
   /// only on a non-empty tagged cell. A left double click then runs the action chosen in the
   /// settings.
   /// </summary>
   private void OnGridMouseDoubleClick(object sender, MouseEventArgs e)
   {
     SourceGrid.Grid grid = (SourceGrid.Grid) sender;
     if (grid == null)
       return;
     
     if (grid == HorizontalGrid)
     {
         if(grid.MouseCellPosition != HorizontalGrid.Selection.ActivePosition)
         {
             return;
         }
     }
     else if (grid == VerticalGrid)
     {
         if(grid.MouseCellPosition != VerticalGrid.Selection.ActivePosition)
         {
             return;
         }
     }

     if(grid == VerticalGrid)
     {
       Cell activeCell = (Cell)grid[grid.Selection.ActivePosition];
       if (activeCell == null)
           return;
      
       if (activeCell.Tag == null)
           return;
       
       if (activeCell.Tag is CellState && (CellState)activeCell.Tag == CellState.Empty)
       {
           return;
       }
     }

     
     if (e.Button == MouseButtons.Left)
			{
				ReferenceSet<Phonogram>.ReferenceItem item = GetActiveCellSpot();
        switch(CurrentComponent.Settings.GetActiveDoubleClickAction())
        {
            case DoubleClickActions.OpenMediaplanAction:
                if(item == null)
          				return;
                OpenMediaplan (item.Value.MediaPlan);
                break;
            case DoubleClickActions.SpotPlayAction:
              if(item == null)
          				return;
              PlayPhonogram(item.Value);
							break;
						case DoubleClickActions.SpotPropertyAction:
              if (item == null)
                return;
              Phonogram sProp = item.Value.AvailableLocalSpot == null ? item.Value : item.Value.AvailableLocalSpot;
              SpotPropertyChange(sProp);
              break;
						// Adding by double click needs a selected Local media plan; the vertical
						// grid also requires CanSpotAddToVerticalGrid.
						case DoubleClickActions.AddSpotAction:
              MediaPlan selectedMediaPlan = GetSelectedMediaPlan ();
              if (selectedMediaPlan == (BusinessEntity)null)
                return;
              if (selectedMediaPlan.PlanType != MediaPlanType.Local)
                return;
              if (grid == VerticalGrid && CanSpotAddToVerticalGrid ())
                AddSpot(grid);
              if (grid == HorizontalGrid)
                AddSpot (grid);

                break;
        }
				
			}
   }
   
   /// <summary>
   /// Uses the phonogram bound to the first selected spots grid row. No selection does nothing, and
   /// a row without a bound phonogram logs a warning.
   /// </summary>
   private void AddSpot (SourceGrid.Grid grid)
   {
     if (SpotsGrid.SelectedRows.Count == 0)
                return;

            Phonogram ph = (Phonogram)SpotsGrid.SelectedRows[0].DataBoundItem;
            if (ph == null)
            {
                CurrentComponent.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_WARNING, Resources.Str_SpotDoesNotExist);
                return;
            }
    AddSpot (grid, ph);
   }
   /// <summary>
   /// Checks run in order: a MultiLocal plan is refused silently, then a missing block, a failed
   /// block (error box), a closed day (warning box) and a locked plan. After a successful add, the
   /// row and cell are redrawn and the filters reapplied.
   /// </summary>
   private void AddSpot (SourceGrid.Grid grid, Phonogram ph)
   {
     if (ph.MediaPlan.PlanType == MediaPlanType.MultiLocal)
       return;
       
     Pair<int, int> cell = GetSelectedGridBlock (grid);
     GridBlock block = GetGridBlock (cell);
     
     if(block == null)
       return;

		 if (advertisingGridView.IsBlockFail (block))
     {
     	MessageBox.Show (Resources.Str_BlockNotFound, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
     	return;
     }
     
     if (advertisingGridView.IsDayClosed (block))
     {
     	MessageBox.Show (Resources.Str_CanNotAddSpotToClosedDay, Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
     	return;
     }
     if (IsObjectLocked (ph.MediaPlan.Id))
        return;
     
     if (advertisingGridView.AddSpot (block, ph, null))
     { 
     	RedrawVerticalGridRows (new List<int> {cell.Second});
      RedrawHorizontalCell(cell.First, cell.Second);
      VisibleCellsByFilters ();
     }
   }
   /// <summary>
   /// Removes from the selected block every spot of the media plan selected in the plans grid. A
   /// closed day shows a warning, and a missing or MultiLocal plan does nothing. The redraw happens
   /// only when all removals succeed.
   /// </summary>
   private void RemoveSpots (SourceGrid.Grid grid)
   {
     Pair<int, int> cell = GetSelectedGridBlock (grid);
     GridBlock block = GetGridBlock (cell);

		 if (block == null)
       return;
		if (advertisingGridView.IsDayClosed (block))
     {
     	MessageBox.Show (Resources.Str_CanNotRemoveSpotFromClosedDay, Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
     	return;
     }
	    MediaPlan mediaPlan = GetSelectedMediaPlan ();
      if (mediaPlan == (BusinessEntity)null)
     			return;
			if (mediaPlan.PlanType == MediaPlanType.MultiLocal)
     			return;
     if (RemoveSpots (mediaPlan, block))
     {
     	RedrawVerticalGridRows (new List<int> {cell.Second});
    	RedrawHorizontalCell(cell.First, cell.Second );
      }
   }
   
   /// <summary>
   /// Removes at most one matching spot per call and then recurses, so each scan restarts on the
   /// block's current phonograms rather than continuing a loop over them. Returns false on a locked
   /// plan or the first failed removal, and true once no spot of the plan remains; the recursion
   /// depth equals the number of matching spots.
   /// </summary>
   private bool RemoveSpots (MediaPlan mediaPlan, GridBlock block)
   {
      if (IsObjectLocked ((int) mediaPlan.Id))
        return false;
        
      foreach(ReferenceSet<Phonogram>.ReferenceItem ph  in block.Phonograms)
      {
        if (ph.Value.MediaPlan == mediaPlan)
        {
          if (!advertisingGridView.RemoveSpot (block, ph))
            return false;
          return RemoveSpots (mediaPlan, block);
        }
      }
      return true;
   }
   
   private void ChangeAtSelection ()
   {
   }
}
}
