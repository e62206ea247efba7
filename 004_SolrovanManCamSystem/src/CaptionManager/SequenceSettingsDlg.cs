/*
 * A user control for editing caption rule sequences in two linked grids. The upper grid lists the
 * TitrationActionSequence rules from Settings.SequenceManager, and the lower grid lists the
 * SequenceAction entries of whichever rule is selected, with their display names looked up in
 * Settings.ActionManager. Context-menu drop-downs built in the constructor carry enum values in
 * their Tag, and one shared click handler writes the chosen value onto the selected rule or
 * action. Both grids are bound to freshly built List copies, so adding, removing or reordering
 * goes through the manager or the rule's ActionSequence and is followed by a rebind. The lower
 * grid accepts TitrationAction objects dropped from outside (appended to the selected rule) and
 * SequenceAction rows dragged within itself (reordered).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Solrovan.Sys;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.Properties;
using Solrovan.ManCamSystem.CaptionManager;


namespace Solrovan.ManCamSystem.CaptionManager
{
  /// <summary>
  /// Диалог Параметры последовательности.
  /// </summary>
  public partial class SequenceSettingsDlg : UserControl
  {
    /// <summary>
    /// Supplies SequenceManager for the rule grid and ActionManager for name lookup; every handler
    /// that rebinds a grid reads it.
    /// </summary>
    private CaptionSettings Settings;
    /// <summary>
    /// Конструктор диалога Параметры последовательности.
    /// </summary>
    public SequenceSettingsDlg(CaptionSettings settings)
    {
      // Must run first, because the menu items that receive drop-down entries below are created
      // here.
      InitializeComponent();

      // Each drop-down entry keeps its enum value in Tag; OnToolStripItemClick chooses what to
      // change by the runtime type of that Tag, so element entries carry MediaType and the reset
      // entry carries MediaType.Undefined.
      ToolStripItem elementTypeItem = ElementTypeMenuItem.DropDownItems.Add(Resources.Str_AdvertisingStr);
      elementTypeItem.Tag = MediaType.Commercials;
      elementTypeItem.Click += new EventHandler(OnToolStripItemClick);

      elementTypeItem = ElementTypeMenuItem.DropDownItems.Add(Resources.Str_JinglesStr);
      elementTypeItem.Tag = MediaType.Jingles;
      elementTypeItem.Click += new EventHandler(OnToolStripItemClick);

      elementTypeItem = ElementTypeMenuItem.DropDownItems.Add(Resources.Str_MusicStr);
      elementTypeItem.Tag = MediaType.Music;
      elementTypeItem.Click += new EventHandler(OnToolStripItemClick);

      elementTypeItem = ElementTypeMenuItem.DropDownItems.Add(Resources.Str_BroadcastsStr);
      elementTypeItem.Tag = MediaType.Program;
      elementTypeItem.Click += new EventHandler(OnToolStripItemClick);

      elementTypeItem = ElementTypeMenuItem.DropDownItems.Add(Resources.Str_NewsStr);
      elementTypeItem.Tag = MediaType.News;
      elementTypeItem.Click += new EventHandler(OnToolStripItemClick);

      elementTypeItem = ElementTypeMenuItem.DropDownItems.Add(Resources.Str_Reset);
      elementTypeItem.Tag = MediaType.Undefined;
      elementTypeItem.Click += new EventHandler(OnToolStripItemClick);

      // Block entries carry BlockMediaType values instead, which is how the shared handler tells
      // them apart from the element entries, even though both lists offer some of the same
      // captions.
      elementTypeItem = BlockTypeMenuItem.DropDownItems.Add(Resources.Str_AdvertisingStr);
      elementTypeItem.Tag = Solrovan.ManCamSystem.Objects.BlockMediaType.COMMERCIALS;
      elementTypeItem.Click += new EventHandler(OnToolStripItemClick);

      elementTypeItem = BlockTypeMenuItem.DropDownItems.Add(Resources.Str_NewsStr);
      elementTypeItem.Tag = Solrovan.ManCamSystem.Objects.BlockMediaType.NEWS;
      elementTypeItem.Click += new EventHandler(OnToolStripItemClick);

      elementTypeItem = BlockTypeMenuItem.DropDownItems.Add(Resources.Str_ProgramStr);
      elementTypeItem.Tag = Solrovan.ManCamSystem.Objects.BlockMediaType.PROGRAM;
      elementTypeItem.Click += new EventHandler(OnToolStripItemClick);

      elementTypeItem = BlockTypeMenuItem.DropDownItems.Add(Resources.Str_MusicStr);
      elementTypeItem.Tag = Solrovan.ManCamSystem.Objects.BlockMediaType.MUSIC;
      elementTypeItem.Click += new EventHandler(OnToolStripItemClick);

      elementTypeItem = BlockTypeMenuItem.DropDownItems.Add(Resources.Str_BlockStr);
      elementTypeItem.Tag = Solrovan.ManCamSystem.Objects.BlockMediaType.BLOCK;
      elementTypeItem.Click += new EventHandler(OnToolStripItemClick);

      elementTypeItem = BlockTypeMenuItem.DropDownItems.Add(Resources.Str_Reset);
      elementTypeItem.Tag = Solrovan.ManCamSystem.Objects.BlockMediaType.UNDEFINED;
      elementTypeItem.Click += new EventHandler(OnToolStripItemClick);

      // The BeginExecuteMenuItem entries carry ExecuteElementType values, with their captions
      // taken from EnumNameUtils so they match the text shown in the grid.
      elementTypeItem = BeginExecuteMenuItem.DropDownItems.Add(EnumNameUtils.GetExecuteElementTypeText(Solrovan.ManCamSystem.Objects.ExecuteElementType.BeginElement));
      elementTypeItem.Tag = Solrovan.ManCamSystem.Objects.ExecuteElementType.BeginElement;
      elementTypeItem.Click += new EventHandler(OnToolStripItemClick);

      elementTypeItem = BeginExecuteMenuItem.DropDownItems.Add(EnumNameUtils.GetExecuteElementTypeText(Solrovan.ManCamSystem.Objects.ExecuteElementType.EndElement));
      elementTypeItem.Tag = Solrovan.ManCamSystem.Objects.ExecuteElementType.EndElement;
      elementTypeItem.Click += new EventHandler(OnToolStripItemClick);

      // The EndExecuteMenuItem entries carry CommandStatus values, which the shared handler writes
      // to the action's CmdStatus.
      elementTypeItem = EndExecuteMenuItem.DropDownItems.Add(EnumNameUtils.GetCommandStatusText(CommandStatus.Execute));
      elementTypeItem.Tag = CommandStatus.Execute;
      elementTypeItem.Click += new EventHandler(OnToolStripItemClick);

      elementTypeItem = EndExecuteMenuItem.DropDownItems.Add(EnumNameUtils.GetCommandStatusText(CommandStatus.NotExecute));
      elementTypeItem.Tag = CommandStatus.NotExecute;
      elementTypeItem.Click += new EventHandler(OnToolStripItemClick);

      // Assigned before UpdateSequenceDataGridView, which reads Settings.SequenceManager to fill
      // the grid.
      Settings = settings;
      UpdateSequenceDataGridView();
    }

    /// <summary>
    /// Shared handler for all drop-down entries built in the constructor. MediaType and
    /// BlockMediaType tags need only a selected rule, while ExecuteElementType and CommandStatus
    /// tags also need a selected action row. Values are written straight onto the bound objects,
    /// and Invalidate repaints the grid so the derived text columns show the change.
    /// </summary>
    private void OnToolStripItemClick(object sender, EventArgs e)
    {
      ToolStripItem mi = sender as ToolStripItem;
      if (mi == null)
        return;

      if (sequenceDataGridView.SelectedRows.Count == 0)
        return;

      TitrationActionSequence actionSequence = (TitrationActionSequence)sequenceDataGridView.SelectedRows[0].DataBoundItem;
      if (actionSequence == null)
        return;

      if (mi.Tag is MediaType)
      {
        actionSequence.ElementMediaType = (MediaType)mi.Tag;
        sequenceDataGridView.Invalidate();
      }

      if (mi.Tag is Solrovan.ManCamSystem.Objects.BlockMediaType)
      {
        actionSequence.BlockMediaType = (Solrovan.ManCamSystem.Objects.BlockMediaType)mi.Tag;
        sequenceDataGridView.Invalidate();
      }

      // Reached for every tag type; for the media-type tags nothing below matches, so returning
      // here when no action is selected loses nothing.
      if (actionsDataGridView.SelectedRows.Count == 0)
        return;

      SequenceAction action = (SequenceAction)actionsDataGridView.SelectedRows[0].DataBoundItem;
      if (action == null)
        return;

      if (mi.Tag is Solrovan.ManCamSystem.Objects.ExecuteElementType)
      {
        action.ExecuteElementType = (Solrovan.ManCamSystem.Objects.ExecuteElementType)mi.Tag;
        actionsDataGridView.Invalidate();
      }

      if (mi.Tag is CommandStatus)
      {
        action.CmdStatus = (CommandStatus)mi.Tag;
        actionsDataGridView.Invalidate();
      }
    }

    /// <summary>
    /// Rebinds the rule grid to a new list copied from the manager, so rows added to or removed
    /// from SequenceManager appear only after this runs.
    /// </summary>
    private void UpdateSequenceDataGridView()
    {
      List<TitrationActionSequence> actionSequenceList = new List<TitrationActionSequence>();
      actionSequenceList.AddRange(Settings.SequenceManager.ActionSequence);
      sequenceDataGridView.DataSource = actionSequenceList;
      sequenceDataGridView.Invalidate();
    }

    /// <summary>
    /// Refreshes the enabled state of the rule commands, then shows the selected rule's actions, or
    /// an empty action grid when no row is selected (null).
    /// </summary>
    private void OnSequenceDataGridSelectionChanged(object sender, EventArgs e)
    {
      UpdatenSequenceDataGridContextMenu();

      TitrationActionSequence actionSequence = null;
      if (sequenceDataGridView.SelectedRows.Count > 0)
        actionSequence = (TitrationActionSequence)sequenceDataGridView.SelectedRows[0].DataBoundItem;

      UpdateActionsGridView(actionSequence);
    }

    /// <summary>
    /// Everything is disabled first and re-enabled only when a selected row has a bound rule, so
    /// the toolbar buttons and menu items always share one state.
    /// </summary>
    private void UpdatenSequenceDataGridContextMenu()
    {
      ElementTypeMenuItem.Enabled = BlockTypeMenuItem.Enabled =
      EditToolStripMenuItem.Enabled = RemoveToolStripMenuItem.Enabled =
      EditSequenceItem.Enabled = RemoveSequenceItem.Enabled = false;

      if (sequenceDataGridView.SelectedRows.Count == 0)
        return;

      TitrationActionSequence actionSequence = (TitrationActionSequence)sequenceDataGridView.SelectedRows[0].DataBoundItem;
      if (actionSequence == null)
        return;

      ElementTypeMenuItem.Enabled = BlockTypeMenuItem.Enabled =
      EditToolStripMenuItem.Enabled = RemoveToolStripMenuItem.Enabled =
      EditSequenceItem.Enabled = RemoveSequenceItem.Enabled = true;
    }

    /// <summary>
    /// A right click selects the row under the cursor so the context menu then acts on that row;
    /// clicks outside any row (RowIndex -1) leave the selection unchanged.
    /// </summary>
    private void OnSequenceGridMouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        DataGridView.HitTestInfo hit = sequenceDataGridView.HitTest(e.X, e.Y);
        if (hit.RowIndex >= 0 && sequenceDataGridView.Rows.Count > hit.RowIndex)
        {
          DataGridViewHelper.SelectRow(sequenceDataGridView, hit.RowIndex, true);
        }
      }
    }

    /// <summary>
    /// Добавление Правила.
    /// </summary>
    private void AddSequenceItemButton_Click(object sender, EventArgs e)
    {
      // The new rule is edited before it is registered, and it is added to the manager only when
      // the editor returns something other than Cancel.
      TitrationActionSequence sequence = new TitrationActionSequence();
      SequenceEditor sequenceEditor = new SequenceEditor(sequence);
      if (DialogResult.Cancel == sequenceEditor.ShowDialog())
        return;

      Settings.SequenceManager.AddAction(sequence);

      UpdateSequenceDataGridView();
    }

    /// <summary>
    /// Изменение параметров Правила.
    /// </summary>
    private void EditSequenceItem_Click(object sender, EventArgs e)
    {
      if (sequenceDataGridView.SelectedRows.Count == 0)
        return;

      TitrationActionSequence sequence = (TitrationActionSequence)sequenceDataGridView.SelectedRows[0].DataBoundItem;
      if (sequence == null)
        return;

      // The editor receives the bound rule object itself; the grid is rebound only after a result
      // other than Cancel.
      SequenceEditor sequenceEditor = new SequenceEditor(sequence);
      if (DialogResult.Cancel == sequenceEditor.ShowDialog())
        return;

      UpdateSequenceDataGridView();
    }

    /// <summary>
    /// Удаление Правила.
    /// </summary>
    private void RemoveSequenceItem_Click(object sender, EventArgs e)
    {
      if (sequenceDataGridView.SelectedRows.Count == 0)
        return;

      TitrationActionSequence sequence = (TitrationActionSequence)sequenceDataGridView.SelectedRows[0].DataBoundItem;
      if (sequence == null)
        return;

      if (DialogResult.Cancel == MessageBox.Show(
        Resources.Str_RemoveSequenceQuestion, Resources.Str_Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
        return;

      // The action grid is cleared first so it stops showing the rule being removed; the rebind
      // afterwards shows the manager's remaining rules.
      UpdateActionsGridView(null);
      Settings.SequenceManager.RemoveAction(sequence);
      UpdateSequenceDataGridView();
    }

    /// <summary>
    /// A drag starts on any mouse move with the left button held while an action row is selected;
    /// the SequenceAction object itself is the drag payload, which is how DragOver and DragDrop
    /// recognise it.
    /// </summary>
    private void OnActionsGridMouseMove(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Left)
        return;

      if (actionsDataGridView.SelectedRows.Count == 0)
        return;

      SequenceAction action = (SequenceAction)actionsDataGridView.SelectedRows[0].DataBoundItem;
      if (action == null)
        return;

      actionsDataGridView.DoDragDrop(action, DragDropEffects.Move);
    }

    /// <summary>
    /// Two payload types are accepted: a SequenceAction being reordered is always allowed, while a
    /// TitrationAction also needs a selected rule to receive it. Any other data shows no drop
    /// effect.
    /// </summary>
    private void OnActionsGridDragOver(object sender, DragEventArgs e)
    {
      if (e.Data.GetData(typeof(TitrationAction)) == null)
      {
        if (e.Data.GetData(typeof(SequenceAction)) != null)
          e.Effect = DragDropEffects.Move;
        else
          e.Effect = DragDropEffects.None;
        return;
      }

      if (sequenceDataGridView.SelectedRows.Count == 0)
      {
        e.Effect = DragDropEffects.None;
        return;
      }

      TitrationActionSequence actionSequence = (TitrationActionSequence)sequenceDataGridView.SelectedRows[0].DataBoundItem;
      if (actionSequence == null)
      {
        e.Effect = DragDropEffects.None;
        return;
      }

      e.Effect = DragDropEffects.Move;
    }

    /// <summary>
    /// A TitrationAction payload takes precedence: it becomes a new SequenceAction that refers to
    /// the action's Id and is appended to the end of the selected rule.
    /// </summary>
    private void OnActionsGridDragDrop(object sender, DragEventArgs e)
    {
      if (sequenceDataGridView.SelectedRows.Count == 0)
        return;

      TitrationActionSequence targetSequence = (TitrationActionSequence)sequenceDataGridView.SelectedRows[0].DataBoundItem;
      if (targetSequence == null)
        return;

      TitrationAction action = (TitrationAction)e.Data.GetData(typeof(TitrationAction));
      if (action != null)
      {
        SequenceAction sequenceAction = new SequenceAction(action.Id);
        targetSequence.ActionSequence.Add(sequenceAction);

        UpdateActionsGridView(targetSequence);
        return;
      }

      SequenceAction sequenceActionData = (SequenceAction)e.Data.GetData(typeof(SequenceAction));
      if (sequenceActionData != null)
      {
        // DragEventArgs gives screen coordinates, while HitTest expects client coordinates.
        Point clientPoint = actionsDataGridView.PointToClient(new System.Drawing.Point(e.X, e.Y));
        DataGridView.HitTestInfo hit = actionsDataGridView.HitTest(clientPoint.X, clientPoint.Y);
        if (hit.RowIndex >= 0)
        {
          // Reordering happens only when the drop lands on a cell or row header. The index comes
          // from the list before removal: with [A,B,C], dropping A on row 2 removes it to give
          // [B,C] and inserts it at 2 to give [B,C,A]; dropping C on row 0 gives [C,A,B].
          if (hit.Type == DataGridViewHitTestType.RowHeader || hit.Type == DataGridViewHitTestType.Cell)
          {
            targetSequence.ActionSequence.Remove(sequenceActionData);
            targetSequence.ActionSequence.Insert(hit.RowIndex, sequenceActionData);
            UpdateActionsGridView(targetSequence);

            // Called after the rebind so the moved action stays selected at its new position.
            DataGridViewHelper.SelectRow(actionsDataGridView, hit.RowIndex, true);
          }
        }
      }
    }

    /// <summary>
    /// Builds the rows for one rule, or an empty list for null. For each entry the first
    /// TitrationAction whose Id or Name equals TitrationActionId supplies ActionName, and an empty
    /// name is written when none matches. The entries themselves are added, so edits made through
    /// the grid reach the rule.
    /// </summary>
    private void UpdateActionsGridView(TitrationActionSequence actionSequence)
    {
      List<SequenceAction> sequenseActionList = new List<SequenceAction>();
      if (actionSequence != null)
      {
        foreach(SequenceAction action in actionSequence.ActionSequence)
        {
          TitrationAction titrAction = Settings.ActionManager.Actions.Find(delegate(TitrationAction actionItem)
          {
            return actionItem.Id == (action.TitrationActionId) || actionItem.Name == action.TitrationActionId;
          });

          if(titrAction == null)
              action.ActionName = "";
          else
              action.ActionName = titrAction.Name;

          sequenseActionList.Add(action);
        }
      }

      actionsDataGridView.DataSource = sequenseActionList;
      actionsDataGridView.Invalidate();
    }

    /// <summary>
    /// Removes the selected action from the selected rule, writing to the debug log when a selected
    /// row has no bound object.
    /// </summary>
    private void RemoveSequenceActionItem_Click(object sender, EventArgs e)
    {
      if (sequenceDataGridView.SelectedRows.Count == 0)
        return;

      TitrationActionSequence sequence = (TitrationActionSequence)sequenceDataGridView.SelectedRows[0].DataBoundItem;
      if (sequence == null)
      {
        DebugLog.DoDbgLog("ManCamSystem", "OnActionsGridRowsRemoved", "Can`t find actionSequence.", EVT_LOG_TYPE.EVT_CODE_RAMKA_ERROR);
        return;
      }

      if (actionsDataGridView.SelectedRows.Count == 0)
        return;

      SequenceAction action = (SequenceAction)actionsDataGridView.SelectedRows[0].DataBoundItem;
      if (action == null)
      {
        DebugLog.DoDbgLog("ManCamSystem", "OnActionsGridRowsRemoved", "Can`t find action", EVT_LOG_TYPE.EVT_CODE_RAMKA_ERROR);
        return;
      }

      sequence.ActionSequence.Remove(action);
      UpdateActionsGridView(sequence);
    }

    /// <summary>
    /// Same right-click selection as the rule grid, so the action context menu acts on the row that
    /// was clicked.
    /// </summary>
    private void OnActionsGridMouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        DataGridView.HitTestInfo hit = actionsDataGridView.HitTest(e.X, e.Y);
        if (hit.RowIndex >= 0 && actionsDataGridView.Rows.Count > hit.RowIndex)
        {
          DataGridViewHelper.SelectRow(actionsDataGridView, hit.RowIndex, true);
        }
      }
    }

    private void OnActionsGridSelectionChanged(object sender, EventArgs e)
    {
      UpdateActionsDataGridContextMenu();
    }

    /// <summary>
    /// The action commands are enabled only while a row with a bound SequenceAction is selected.
    /// </summary>
    private void UpdateActionsDataGridContextMenu()
    {
      RemoveSequenceActionMenuItem.Enabled = RemoveSequenceActionItem.Enabled = false;
      ExecuteMomentMenuItem.Enabled = BeginExecuteMenuItem.Enabled = EndExecuteMenuItem.Enabled = false;

      if (actionsDataGridView.SelectedRows.Count == 0)
        return;

      SequenceAction action = (SequenceAction)actionsDataGridView.SelectedRows[0].DataBoundItem;
      if (action == null)
        return;

      ExecuteMomentMenuItem.Enabled = BeginExecuteMenuItem.Enabled = EndExecuteMenuItem.Enabled = true;
      RemoveSequenceActionMenuItem.Enabled = RemoveSequenceActionItem.Enabled = true;
    }

    /// <summary>
    /// The menu item is enabled only while an action row is selected. The action's current
    /// OffsetValue and IsSecondsOffset seed OffsetValueEditor, and both are written back only when
    /// the dialog returns something other than Cancel.
    /// </summary>
    private void ExecuteMomentMenuItem_Click(object sender, EventArgs e)
    {
      SequenceAction action = (SequenceAction)actionsDataGridView.SelectedRows[0].DataBoundItem;
      if (action == null)
        return;

      OffsetValueEditor dlg = new OffsetValueEditor();
      dlg.TimeOffset = action.OffsetValue;
      dlg.OffsetTypeSeconds = action.IsSecondsOffset;

      if (DialogResult.Cancel == dlg.ShowDialog())
        return;

      action.OffsetValue = dlg.TimeOffset;
      action.IsSecondsOffset = dlg.OffsetTypeSeconds;
      actionsDataGridView.Invalidate();
    }
  }
}
