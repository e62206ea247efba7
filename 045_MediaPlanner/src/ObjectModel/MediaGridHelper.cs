/*
 * Translates user actions on a planning grid into edits of a media plan's grid view. The grid
 * shows cells in display coordinates, and most methods first map a cell through ColumnMapping and
 * RowMapping into the internal column and row that the grid view uses to find blocks of spots.
 * Selection-wide edits are wrapped in BeginBatchModifications and EndBatchModifications on the
 * view. Context-menu commands flow from SetSpotProperties into SpotItem_Click, which either opens
 * a bulk-operation dialog for multi-cell selections or applies one command to the active cell.
 * Copy and paste hand mapped locations to a shared blocks buffer.
 */
using MediaPlanner.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;
using Wintellect.PowerCollections;
using MediaPlanner.Properties;
using storm.controls.planningGrid;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Point = System.Drawing.Point;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Holds no state of its own besides the four references passed in; the grid and its selection
    /// are read fresh on each call, so results follow whatever the user has selected at that
    /// moment.
    /// </summary>
    public class MediaGridHelper
    {
        /// <summary>
        /// Supplies the colour settings and the callback table used for error messages and trailer
        /// playback.
        /// </summary>
        private readonly MediaPlannerControl _component;
        /// <summary>
        /// Visual grid: active cell, selection, spot context menu and the mappings from display
        /// indices to internal indices.
        /// </summary>
        private readonly PlanningGrid _planningGrid;
        /// <summary>
        /// Model side, addressed by internal coordinates; it owns the blocks, phonograms and
        /// conflicts, and it carries out every edit.
        /// </summary>
        private readonly MediaGridView _mediaGridView;
        /// <summary>
        /// Window handle passed on to PlayTrailer and not otherwise used.
        /// </summary>
        private readonly int _hWnd;

        public MediaGridHelper(MediaPlannerControl component, PlanningGrid grid, MediaGridView media_grid_view, int hwnd)
        {
            _component = component;
            _planningGrid = grid;
            _mediaGridView = media_grid_view;
            _hWnd = hwnd;
        }

        /// <summary>
        /// Copies every cell colour from the component settings onto the grid, so it must be called
        /// again after the settings change. Version colours are set by index: 0 for the manager
        /// version, 1 for the traffic-manager version.
        /// </summary>
        public void RefreshGridColors()
        {
            _planningGrid.FullCellColor             = _component.Settings.FullCellColor;
            _planningGrid.FullCellOutlineColor      = _component.Settings.FullCellOutlineColor;
            _planningGrid.EmptyCellColor            = _component.Settings.EmptyCellColor;
            _planningGrid.PartialCellColor          = _component.Settings.PartialCellColor;
            _planningGrid.DisabledCellColor         = _component.Settings.DisabledCellColor;
            _planningGrid.ConflictColor             = _component.Settings.ConflictColor;
            _planningGrid.CommaColor                = _component.Settings.CommaColor;
            _planningGrid.WeekendCellColor          = _component.Settings.WeekendCellColor;
            _planningGrid.ClosedDayCellColor        = _component.Settings.ClosedDayCellColor;
            _planningGrid.FirstOccupiedColor        = _component.Settings.FirstInBlockCellColor;
            _planningGrid.SecondOccupiedColor       = _component.Settings.SecondInBlockCellColor;
            _planningGrid.ThirdOccupiedColor        = _component.Settings.ThirdInBlockkCellColor;
            _planningGrid.LastOccupiedColor         = _component.Settings.LastInBlockCellColor;
            _planningGrid.SetVersionColor(0, _component.Settings.ManagerVersionColor);
            _planningGrid.SetVersionColor(1, _component.Settings.TrafficManagerVersionColor);
        }

        /// <summary>
        /// Checks all parts before playing anything: if any external part is flagged removed,
        /// nothing plays. Missing files are checked part by part during playback, so parts before
        /// the first missing file have already been sent to PlayTrailer when the warning appears.
        /// </summary>
        public void PlayPhonogram(Phonogram ph)
        {
            if (ph == null)
            {
                _component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, "Spot not exists");
                return;
            }

            // Federal spots are played as they are; for other spots the available local spot is
            // played when there is one, otherwise the spot itself.
            Phonogram localPhonogram = ph.IsFederalSpot ? ph : ph.AvailableLocalSpot ?? ph;

            if (localPhonogram == null)
            {
                _component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, "Multilocal spot not exists");
                return;
            }

            foreach (IPhonogramItem item in localPhonogram.InnerPhonograms.Items)
            {
                if (item is ExternalPhonogram)
                {
                    var ep = (ExternalPhonogram)item;
                    if (ep.RemovedFlag)
                    {
                        MessageBox.Show(Resources.Str_PhonogramDeleted, Resources.Str_Warning);
                        return;
                    }
                }
            }

            foreach (IPhonogramItem item in localPhonogram.InnerPhonograms.Items)
            {
                var ext = item as ExternalPhonogram;
                if (ext == null) continue;

                // A null file name becomes an empty path, which File.Exists reports as missing, so
                // it takes the warning branch.
                string path = ext.FileName?.Trim() ?? string.Empty;

                if (!System.IO.File.Exists(path))
                {
                    MessageBox.Show(Resources.Str_SpotNotExist, Resources.Str_Warning,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Passes the part's Id, not its path; the path serves only the existence check
                // above.
                _component.CallbackTable.PlayTrailer(_hWnd, ext.Id);
            }
        }

        /// <summary>
        /// Selects every cell whose block holds at least one spot of the current media plan in the
        /// plan's current version; cells with only other plans' spots or other versions stay
        /// unselected.
        /// </summary>
        public void SelectAllSpots()
        {
            _planningGrid.Selection.Clear();

            // i and j walk display columns and rows; the mapped internal indices are used only to
            // fetch the block, while the selection itself is made in display coordinates.
            for (int i = 0; i != _planningGrid.ColumnMapping.Count; i++)
            {
                for (int j = 0; j != _planningGrid.RowMapping.Count; j++)
                {
                    int internalRow = _planningGrid.RowMapping[j];
                    int internalColumn = _planningGrid.ColumnMapping[i];

                    GridBlock block = _mediaGridView.GetBlock(internalColumn, internalRow);
                    if (block == null) continue;

                    foreach (var phonogram in block.Phonograms)
                    {
                        if (phonogram.Value.MediaPlan.Id == _mediaGridView.MediaPlan.Id &&
                            phonogram.Version == _mediaGridView.MediaPlan.Version)
                        {
                            // CellLocation takes the row first, so (j, i) is display row j,
                            // display column i, selected as a one-cell rectangle.
                            var cell = new CellLocation(j, i);
                            _planningGrid.Selection.SelectRect(cell, cell);
                            // One matching spot is enough; the rest of the block need not be
                            // checked.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces spots in the selected blocks (or the active cell) through the replacement
        /// dialog and a confirmation prompt, with begin and end log entries around the edits.
        /// version is passed unchanged to every ChangeTrailers call, and the component parameter,
        /// not the stored one, is used for the dialog and logging.
        /// </summary>
        public void ChangeAtSelection(Form wnd_form, MediaPlannerControl component, int version)
        {
            if (_mediaGridView == null || _planningGrid.ActiveCell == CellLocation.Empty)
                return;

            wnd_form.Cursor = Cursors.WaitCursor;
            // Each early return below ends the batch before leaving, so the view is not left in
            // batch mode when the user cancels.
            _mediaGridView.BeginBatchModifications();

            var activePhonograms = new List<Phonogram>();
            var selectedLocations = new List<Point>();
            IReadOnlyList<Phonogram> paidPgs;
            IMediaPlanEditor wnd_media_plan;
            PhonogramReplacementForm2 replaceForm;

            // Collect selected block locations (internal coordinates)
            if (_planningGrid.Selection.HasSelection)
            {
                // Groups selected display rows by display column, then converts each cell to an
                // internal Point with X as the internal column and Y as the internal row.
                var colsMap = new Dictionary<int, List<int>>();
                foreach (var sel in _planningGrid.Selection.Cells)
                {
                    if (!colsMap.ContainsKey(sel.Column))
                        colsMap[sel.Column] = new List<int>();
                    colsMap[sel.Column].Add(sel.Row);
                }

                foreach (var col in colsMap)
                    foreach (var row in col.Value)
                        selectedLocations.Add(new Point(
                            _planningGrid.ColumnMapping[col.Key],
                            _planningGrid.RowMapping[row]));
            }
            else if (_planningGrid.ActiveCell != CellLocation.Empty)
            {
                // Without a selection the active cell alone is the target; the guard above has
                // already ensured it is not empty.
                selectedLocations.Add(new Point(
                    _planningGrid.ColumnMapping[_planningGrid.ActiveCell.Column],
                    _planningGrid.RowMapping[_planningGrid.ActiveCell.Row]));
            }

            // Collect distinct phonograms from the selected blocks
            foreach (var loc in selectedLocations)
            {
                var block = _mediaGridView.GetBlock(loc.X, loc.Y);
                // Spots of other media plans in the same block are skipped (the plan is compared
                // by reference), and a spot found in several blocks is listed once. Example:
                // blocks holding {A, B} and {B, C} of this plan give targets A, B, C.
                foreach (var ph in _mediaGridView.GetPhonograms(block, true))
                    if (ph.MediaPlan == _mediaGridView.MediaPlan && !activePhonograms.Contains(ph))
                        activePhonograms.Add(ph);
            }

            // The cursor is reset before the modal dialog so no wait cursor shows while the user
            // chooses.
            wnd_form.Cursor = Cursors.Default;

            wnd_media_plan = wnd_form as IMediaPlanEditor;
            // Candidate replacement spots come from the editor window when the form is one,
            // otherwise from the plan's own list; both the candidates and the targets are ordered
            // by PlanNumber.
            paidPgs = (wnd_media_plan != null
                ? wnd_media_plan.GetPhonograms()
                : new List<Phonogram>(_mediaGridView.MediaPlan.Phonograms))
                .OrderBy(x => x.PlanNumber)
                .ToList();

            var targets = activePhonograms.OrderBy(x => x.PlanNumber).ToList();

            replaceForm = new PhonogramReplacementForm2(component, targets, paidPgs);

            if (replaceForm.ShowDialog() != DialogResult.OK)
            {
                _mediaGridView.EndBatchModifications();
                return;
            }

            if (MessageBox.Show(Resources.Str_AreYouSureDoReplacement, Resources.Str_Confirmation,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                _mediaGridView.EndBatchModifications();
                return;
            }

            wnd_form.Cursor = Cursors.WaitCursor;
            component.WriteLog(
                $"@ Replace spots begin @ Mediaplan={_mediaGridView.MediaPlan.Id}({_mediaGridView.MediaPlan.Name})",
                Actions.ReplaceTrailers);

            // Queue for rotation mode, filled from the replacement spots chosen in the dialog.
            var rotationQueue = new Queue<Phonogram>(replaceForm.ReplacePhonograms);

            foreach (var loc in selectedLocations)
            {
                switch (replaceForm.ReplacementType)
                {
                    case ReplacementType.OneToAll:
                        // ChangeTrailers takes the row before the column, hence Y then X. OneToAll
                        // replaces the found spot in each block with the whole list of chosen
                        // spots.
                        _mediaGridView.ChangeTrailers(loc.Y, loc.X,
                            replaceForm.FindPhonogram, replaceForm.ReplacePhonograms.ToList(), version);
                        break;

                    // Rotation: the head of the queue goes to this block and moves to the back
                    // only when the change succeeds. Example: queue A, B, C over four blocks that
                    // all succeed gives A, B, C, A; if the second block fails, B is tried again on
                    // the third.
                    case ReplacementType.OneToOneWithRotation:
                        if (rotationQueue.Count > 0)
                        {
                            var rotated = rotationQueue.First();
                            if (_mediaGridView.ChangeTrailers(loc.Y, loc.X,
                                    replaceForm.FindPhonogram, new List<Phonogram> { rotated }, version))
                            {
                                rotationQueue.Dequeue();
                                rotationQueue.Enqueue(rotated);
                            }
                        }
                        break;

                    // Each find/replace pair chosen in the dialog is applied to every selected
                    // block in turn.
                    case ReplacementType.MultipleOneToOne:
                        foreach (var (find, replace) in replaceForm.FindReplacePhonograms)
                            _mediaGridView.ChangeTrailers(loc.Y, loc.X, find, new List<Phonogram> { replace }, version);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            component.WriteLog(
                $"@ Replace spots end @ Mediaplan={_mediaGridView.MediaPlan.Id}({_mediaGridView.MediaPlan.Name})",
                Actions.ReplaceTrailers);
            wnd_form.Cursor = Cursors.Default;
            _mediaGridView.EndBatchModifications();
        }

        /// <summary>
        /// Fills the list box with a header for the active cell followed by one line per conflict
        /// in it. The box is emptied first in every case, and stays empty when the active cell is
        /// not visible, maps to a negative index, or the view has no rows.
        /// </summary>
        public void RefreshConflicts(ListBox conflicts)
        {
            if (!_planningGrid.IsVisibleExternalLocation(_planningGrid.ActiveCell))
            {
                conflicts.Items.Clear();
                return;
            }

            var internalLoc = _planningGrid.GetRealLocation(_planningGrid.ActiveCell);
            conflicts.Items.Clear();

            if (internalLoc.Column < 0 || internalLoc.Row < 0 || _mediaGridView.Rows.Count <= 0) return;

            var date = _mediaGridView.GetColumnDate(internalLoc.Column);
            var row  = _mediaGridView.Rows[internalLoc.Row];
            var sb   = new System.Text.StringBuilder();

            // The header starts with the column's date and the row's start time as zero-padded
            // hours and minutes, joined by the current UI culture's time separator.
            sb.AppendFormat("{0} {1:D2}{2}{3:D2}",
                date.ToShortDateString(),
                row.From.Hours,
                System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.TimeSeparator,
                row.From.Minutes);

            GridBlock block = null;
            if (_mediaGridView.HasBlock(internalLoc.Column, internalLoc.Row))
                block = _mediaGridView.GetBlock(internalLoc.Column, internalLoc.Row);

            if (block != null)
            {
                // Block duration is in milliseconds and is shown as whole minutes and seconds;
                // 95000 ms gives 01:35 with a colon separator. Using (int)TotalMinutes lets
                // durations past an hour show as 61, 75 and so on instead of wrapping.
                var duration = TimeSpan.FromMilliseconds(block.Duration);
                sb.AppendFormat(". {0}: {1:D2}{2}{3:D2}. {4}: {5}",
                    Resources.Str_Duration,
                    (int)duration.TotalMinutes,
                    System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.TimeSeparator,
                    duration.Seconds,
                    Resources.Str_Phonograms,
                    _mediaGridView.GetPhonograms(block, true).Count);
            }

            conflicts.Items.Add(sb.ToString());

            // Conflicts are looked up with the internal row before the column, each shown by its
            // full description below the header.
            foreach (var conflict in _mediaGridView.GetConflicts(internalLoc.Row, internalLoc.Column))
                conflicts.Items.Add(conflict.FullDescription);
        }

        /// <summary>
        /// Adds the grid's current trailer to each selected cell, or only to the active cell when
        /// nothing is selected. Does nothing when no trailer is chosen (TrailerIndex below zero),
        /// when the view forbids adding, or when there is no active cell.
        /// </summary>
        public void AddSpot()
        {
            if (_planningGrid.TrailerIndex < 0 || !_mediaGridView.AllowAdd || _planningGrid.ActiveCell == CellLocation.Empty)
                return;

            int column, row;

            if (_planningGrid.Selection.HasSelection)
            {
                // Batching groups the per-cell additions into one modification run on the view.
                _mediaGridView.BeginBatchModifications();

                foreach (var sel in _planningGrid.Selection.Cells)
                {
                    column = _planningGrid.ColumnMapping[sel.Column];
                    row    = _planningGrid.RowMapping[sel.Row];
                    _mediaGridView.AddTrailer(row, column, _planningGrid.TrailerIndex);
                }

                _mediaGridView.EndBatchModifications();
            }
            else
            {
                column = _planningGrid.ColumnMapping[_planningGrid.ActiveCell.Column];
                row    = _planningGrid.RowMapping[_planningGrid.ActiveCell.Row];
                _mediaGridView.AddTrailer(row, column, _planningGrid.TrailerIndex);
            }
        }

        /// <summary>
        /// Removes all spots from the selected cells, or from the active cell alone, under the same
        /// guards as AddSpot but checking AllowRemove.
        /// </summary>
        public void RemoveSpot()
        {
            if (_planningGrid.TrailerIndex < 0 || !_mediaGridView.AllowRemove || _planningGrid.ActiveCell == CellLocation.Empty)
                return;

            var selection = _planningGrid.Selection;

            if (selection != null && selection.HasSelection)
            {
                _mediaGridView.BeginBatchModifications();
                foreach (var sel in selection.Cells)
                {
                    int column = _planningGrid.ColumnMapping[sel.Column];
                    int row    = _planningGrid.RowMapping[sel.Row];
                    _mediaGridView.RemoveTrailers(row, column);
                }
                _mediaGridView.EndBatchModifications();
            }
            else
            {
                // Negative display indices end the call before they reach the mapping lookup.
                if (_planningGrid.ActiveCell.Column < 0 || _planningGrid.ActiveCell.Row < 0) return;

                int column = _planningGrid.ColumnMapping[_planningGrid.ActiveCell.Column];
                int row    = _planningGrid.RowMapping[_planningGrid.ActiveCell.Row];
                _mediaGridView.RemoveTrailers(row, column);
            }
        }

        /// <summary>
        /// Pairs each selected (or the active) display cell with its internal location, sorts by
        /// internal column then row, and gives the list to the shared buffer. Example: internal
        /// (column 3, row 5), (1, 7), (3, 2) are copied in the order (1, 7), (3, 2), (3, 5).
        /// </summary>
        public void SpotsCopy()
        {
            if (_planningGrid.ActiveCell == CellLocation.Empty) return;

            var cellLocations = new List<CellLocationTwice>();

            foreach (var cell in GetSelectionOrActiveCells())
            {
                int column = _planningGrid.ColumnMapping[cell.Column];
                int row    = _planningGrid.RowMapping[cell.Row];
                cellLocations.Add(new CellLocationTwice(cell, new CellLocation(row, column)));
            }

            cellLocations.Sort((cell1, cell2) =>
            {
                if (cell1.mappingLocation.Column != cell2.mappingLocation.Column)
                    return cell1.mappingLocation.Column.CompareTo(cell2.mappingLocation.Column);
                return cell1.mappingLocation.Row.CompareTo(cell2.mappingLocation.Row);
            });

            GridBlocksBuffer.CopyCells(_mediaGridView, cellLocations);
        }

        /// <summary>
        /// Pastes the buffer with the active cell's internal location as the anchor; appendType is
        /// passed on to the buffer unchanged.
        /// </summary>
        public void SpotsPaste(GridBlocksXmlFormat.AppendType appendType)
        {
            if (_planningGrid.ActiveCell == CellLocation.Empty) return;

            int column      = _planningGrid.ColumnMapping[_planningGrid.ActiveCell.Column];
            int row         = _planningGrid.RowMapping[_planningGrid.ActiveCell.Row];
            var mappingLocation = new CellLocation(row, column);

            GridBlocksBuffer.PasteCells(_mediaGridView, mappingLocation, appendType);
        }

        /// <summary>
        /// Yields display coordinates: the selected cells when there is a selection, else the
        /// active cell, else nothing.
        /// </summary>
        public IEnumerable<CellLocation> GetSelectionOrActiveCells()
        {
            if (!_planningGrid.Selection.HasSelection)
            {
                if (_planningGrid.ActiveCell != CellLocation.Empty)
                    yield return _planningGrid.ActiveCell;
            }
            else
            {
                foreach (var cell in _planningGrid.Selection.Cells)
                    yield return cell;
            }
        }

        /// <summary>
        /// Locations with no block are skipped, so fewer blocks than cells can be returned.
        /// </summary>
        public IEnumerable<GridBlock> GetSelectionOrActiveBlocks()
        {
            foreach (var cell in GetSelectionOrActiveCells())
            {
                // Looks up blocks by internal coordinates obtained through the mappings.
                var block = _mediaGridView.GetBlock(_planningGrid.ColumnMapping[cell.Column], _planningGrid.RowMapping[cell.Row]);
                if (block != null) yield return block;
            }
        }

        /// <summary>
        /// Lists references to this plan's spots in the selected cells, for the given version only,
        /// each paired with a two-element array holding its internal column and row. Returns an
        /// empty list when nothing is selected; the active cell alone is not used.
        /// </summary>
        public List<Pair<ReferenceSet<Phonogram>.ReferenceItem, int[]>> GetSelectedSpotsReferences(int selected_version)
        {
            var result = new List<Pair<ReferenceSet<Phonogram>.ReferenceItem, int[]>>();

            var selection = _planningGrid.Selection;
            if (selection == null || !selection.HasSelection) return result;

            foreach (var sel in selection.Cells)
            {
                int column = _planningGrid.ColumnMapping[sel.Column];
                int row    = _planningGrid.RowMapping[sel.Row];

                var block = _mediaGridView.GetBlock(column, row);
                if (block == null) continue;

                foreach (var phRef in block.Phonograms)
                {
                    if (phRef.Value.MediaPlan.Id == _mediaGridView.MediaPlan.Id &&
                        phRef.Version == selected_version)
                    {
                        result.Add(new Pair<ReferenceSet<Phonogram>.ReferenceItem, int[]>(
                            phRef, new[] { column, row }));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Handles a spot shortcut for the active cell. Old context-menu entries are unhooked and
        /// cleared first so handlers do not pile up between calls. With exactly one release in the
        /// block the command runs at once; with a multi-cell selection it runs with no release;
        /// otherwise the user picks a release from the rebuilt context menu.
        /// </summary>
        public void SetSpotProperties(ShortCutType type)
        {
            foreach (ToolStripMenuItem item in _planningGrid.SpotsContextMenu.Items)
                item.Click -= SpotItem_Click;
            _planningGrid.SpotsContextMenu.Items.Clear();

            if (_planningGrid.ActiveCell.Column < 0 || _planningGrid.ActiveCell.Row < 0 ||
                _planningGrid.ActiveCell == CellLocation.Empty) return;

            int column = _planningGrid.ColumnMapping[_planningGrid.ActiveCell.Column];
            int row    = _planningGrid.RowMapping[_planningGrid.ActiveCell.Row];

            var block = _mediaGridView.GetBlock(column, row);
            if (block == null) return;

            // Release list for the active block; the false and null arguments are passed to
            // GetPhonogramReleases as they are.
            var prs = new List<PhonogramRelease>(
                _mediaGridView.GetPhonogramReleases(block, false, null, null));

            if (prs.Count == 1)
            {
                // A menu item that is never shown carries the command and release, so
                // SpotItem_Click can be called directly as if it were clicked.
                var fake = new ToolStripMenuItem(prs[0].PlanIdentifier);
                fake.Tag = new Pair<ShortCutType, PhonogramRelease>(type, prs[0]);
                SpotItem_Click(fake, EventArgs.Empty);
                return;
            }

            var selection = _planningGrid.Selection;
            var cells     = new List<CellLocation>(selection.Cells);

            // The release is left null: SpotItem_Click then opens the bulk dialog for applicable
            // commands, and for any other command stops at its null-release check.
            if (cells.Count > 1)
            {
                var fake = new ToolStripMenuItem(prs.Count > 0 ? prs[0].PlanIdentifier : "");
                fake.Tag = new Pair<ShortCutType, PhonogramRelease>(type, null);
                SpotItem_Click(fake, EventArgs.Empty);
                return;
            }

            // Reached with zero or several releases and at most one selected cell; each release
            // gets its own menu entry.
            foreach (var pr in prs)
            {
                var item = new ToolStripMenuItem(pr.PlanIdentifier);
                item.Tag = new Pair<ShortCutType, PhonogramRelease>(type, pr);
                item.Click += SpotItem_Click;
                _planningGrid.SpotsContextMenu.Items.Add(item);
            }

            _planningGrid.ShowSpotContextMenu();
        }

        /// <summary>
        /// Runs a command from a menu item's Tag, a pair of shortcut type and release. Does nothing
        /// on a read-only grid.
        /// </summary>
        private void SpotItem_Click(object sender, EventArgs e)
        {
            if (_planningGrid.ReadOnly) return;

            var item = (ToolStripMenuItem)sender;
            if (item == null) return;

            var tt = (Pair<ShortCutType, PhonogramRelease>)item.Tag;
            var selection = _planningGrid.Selection;

            if (selection != null)
            {
                // Commands that can be applied to many cells at once through the bulk dialog.
                var applicable = new List<ShortCutType>
                {
                    ShortCutType.SpotBonusOn,
                    ShortCutType.SpotBonusOff,
                    ShortCutType.SpotPositionClockBound,
                    ShortCutType.SpotPositionLast,
                    ShortCutType.SpotPositionUnbound,
                    ShortCutType.SpotReleaseOn,
                    ShortCutType.SpotReleaseOff,
                    ShortCutType.SpotReleaseReset,
                    ShortCutType.DeleteTrailer,
                    ShortCutType.SpotPositionFirstInBlock,
                    ShortCutType.SpotPositionSecondInBlock,
                    ShortCutType.SpotPositionThirdInBlock
                };

                if (applicable.Contains(tt.First))
                {
                    var cells = new List<CellLocation>(selection.Cells);
                    // With more than one cell selected, an applicable command goes to the bulk
                    // dialog, fed with references to spots of the plan's current version in the
                    // selection, and nothing else runs.
                    if (cells.Count > 1)
                    {
                        var form = new MultiplySpotOperations(
                            new OperationType(tt.First), _mediaGridView,
                            GetSelectedSpotsReferences(_mediaGridView.MediaPlan.Version));
                        form.ShowDialog();
                        return;
                    }
                }
            }

            // Single-cell path: the command acts on the active cell's internal location.
            int column = _planningGrid.ColumnMapping[_planningGrid.ActiveCell.Column];
            int row    = _planningGrid.RowMapping[_planningGrid.ActiveCell.Row];

            // Every command below needs the release, so a null one ends the call here.
            if (tt.Second == null) return;

            switch (tt.First)
            {
                case ShortCutType.PlaySpot:
                    PlayPhonogram(tt.Second.Phonogram);
                    break;

                // Deletes only the chosen spot in the plan's current version, unlike RemoveSpot,
                // which clears the whole cell.
                case ShortCutType.DeleteTrailer:
                    _mediaGridView.RemoveTrailer(row, column, tt.Second.Phonogram,
                        _mediaGridView.MediaPlan.Version, true);
                    break;

                // Release on, off and reset pass true, false and null, identifying the spot by
                // plan number and reference item number.
                case ShortCutType.SpotReleaseOn:
                    _mediaGridView.SetPhonogramReleased(row, column,
                        tt.Second.PlanNumber, true, tt.Second.ReferenceItemNumber);
                    break;

                case ShortCutType.SpotReleaseOff:
                    _mediaGridView.SetPhonogramReleased(row, column,
                        tt.Second.PlanNumber, false, tt.Second.ReferenceItemNumber);
                    break;

                case ShortCutType.SpotReleaseReset:
                    _mediaGridView.SetPhonogramReleased(row, column,
                        tt.Second.PlanNumber, null, tt.Second.ReferenceItemNumber);
                    break;

                case ShortCutType.SpotBonusOn:
                    _mediaGridView.SetSpotBonusState(row, column, tt.Second, true, true);
                    break;

                case ShortCutType.SpotBonusOff:
                    _mediaGridView.SetSpotBonusState(row, column, tt.Second, false, true);
                    break;

                // The placement commands differ only in the TrailerPlacementMethod value; the
                // trailing true is passed the same way in each of them and in the bonus commands.
                case ShortCutType.SpotPositionClockBound:
                    _mediaGridView.SetSpotPlacement(row, column, tt.Second,
                        TrailerPlacementMethod.ClockBound, true);
                    break;

                case ShortCutType.SpotPositionUnbound:
                    _mediaGridView.SetSpotPlacement(row, column, tt.Second,
                        TrailerPlacementMethod.Unbound, true);
                    break;

                case ShortCutType.SpotPositionFirstInBlock:
                    _mediaGridView.SetSpotPlacement(row, column, tt.Second,
                        TrailerPlacementMethod.FirstInBlock, true);
                    break;

                case ShortCutType.SpotPositionSecondInBlock:
                    _mediaGridView.SetSpotPlacement(row, column, tt.Second,
                        TrailerPlacementMethod.SecondInBlock, true);
                    break;

                case ShortCutType.SpotPositionThirdInBlock:
                    _mediaGridView.SetSpotPlacement(row, column, tt.Second,
                        TrailerPlacementMethod.ThirdInBlock, true);
                    break;

                case ShortCutType.SpotPositionLast:
                    _mediaGridView.SetSpotPlacement(row, column, tt.Second,
                        TrailerPlacementMethod.LastInBlock, true);
                    break;
            }
        }
    }
}
