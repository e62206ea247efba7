/*
 * A grid cell that renders one planning block. The constructor captures the editor's selected
 * media plan, current schedule and settings, computes the block's conflicts, and only then builds
 * the cell, since building reads all of them. The text depends on the grid's occupation display
 * mode. The background colour comes from occupation, free time, a closed day or a failed block,
 * and conflicts add a red border. An icon shows the set of spot placements in the block, and the
 * font is bold when a spot is a bonus. The block is stored in Tag, which ContainsSpot reads back.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using SourceGrid.Cells;

using DevAge.Drawing;
using SourceGrid.Cells.Views;
using DevAge.Drawing.VisualElements;
using MediaPlanner.Properties;
using MediaPlanner.ObjectModel;
using SourceGrid.Cells.Controllers;

namespace MediaPlanner.ObjectModel.GridCells
{
    /// <summary>
    /// Ячейка планирующего блока
    /// </summary>
    public class HorizontalGridCell : SourceGrid.Cells.Cell
    {
        #region Fields (6) 

        private GridBlock gridBlock;
        private IAdvertisingScheduleEditor scheduleEditor;
        private MediaPlan mediaPlan = null;
        /// <summary>
        /// Null when the editor has no current schedule; placement and bonus lookups then use
        /// schedule ID -1.
        /// </summary>
        private Schedule currentSchedule = null;

        /// <summary>
        /// Конфликты планирующего блока
        /// </summary>
        private MediaPlanner.GridBlockConflicts blockConflicts;
        private MediaPlanner.MediaPlannerComponentSettings componentSettings;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="editor">Текущий редактор расписания</param>
        /// <param name="block">Редактируемый блок</param>
        public HorizontalGridCell(IAdvertisingScheduleEditor editor, GridBlock block)
        {
            this.scheduleEditor = editor;
            this.gridBlock = block;
            this.mediaPlan = scheduleEditor.GetSelectedMediaPlan();
            this.currentSchedule = scheduleEditor.GetCurrentSchedule();
            this.componentSettings = scheduleEditor.GetMediaPlannerControl().Settings;
            // Conflicts are checked before SetCell so that UpdateCellView can draw the conflict
            // border.
            this.blockConflicts = new MediaPlanner.GridBlockConflicts(block);
            this.blockConflicts.CheckConflicts(scheduleEditor, false);
            this.SetCell();
        }

        #endregion Constructors 

        #region Methods (8) 

        /// <summary>
        /// Возвращает конфликты данной ячейки
        /// </summary>
        /// <returns>Конфликты выбранной ячейки</returns>
        public MediaPlanner.GridBlockConflicts GetGridBlockConflicts()
        {
            return this.blockConflicts;
        }

        /// <summary>
        /// Reads the block from Tag, so it is false until SetCell has run with a grid view present,
        /// and also for an empty block.
        /// </summary>
        public bool ContainsSpot()
        {
            GridBlock block = (GridBlock)this.Tag;

            if (block == null)
                return false;

            return block.Phonograms.Count != 0;
        }

        /// <summary>
        /// Ячейки с роликами
        /// </summary>
        private void SetCell()
        {
            string cellText = "";

            MediaPlanner.AdvertisingGridView gridView = scheduleEditor.GetAdvertisingGridView();
            // Without a grid view the cell gets no Tag, tooltip or view.
            if (gridView == null)
                return;
            MediaPlanner.BlockDuration blockDuration = gridView.GetPhonogramsDuration(gridBlock);

            //Устанавливает информацию в ячейке
            if (gridBlock != null)
                switch (gridView.BlockOccupationType)
                {
                    case storm.controls.planningGrid.BlockOccupationType.None:
                        if (mediaPlan != null)
                        {
                            // In the None mode the text lists the plan identifiers of spots that
                            // have a non-zero Version and belong to the selected media plan,
                            // joined by commas, for example "A1,B2"; spots of other plans are left
                            // out.
                            if (gridBlock.Phonograms.Count > 0)
                            {
                                List<string> identities = new List<string>();
                                foreach (ReferenceSet<Phonogram>.ReferenceItem refer in gridBlock.Phonograms)
                                    if (refer.Version != 0 && refer.Value.MediaPlan == mediaPlan)
                                        identities.Add(refer.Value.PlanIdentifier);
                                cellText = String.Join(",", identities.ToArray());
                            }
                        }

                        break;

                    // The Duration and FreeDuration modes show the occupied or the free time of
                    // the block as numbers.
                    case storm.controls.planningGrid.BlockOccupationType.Duration:
                        cellText = blockDuration.occupation.ToString();
                        break;

                    case storm.controls.planningGrid.BlockOccupationType.FreeDuration:
                        cellText = blockDuration.free.ToString();
                        break;
                }

            Tag = gridBlock;                                               //Тег ячейки - планирующий блок

            SourceGrid.Cells.Controllers.ToolTipText tooltip = new SourceGrid.Cells.Controllers.ToolTipText();
            tooltip.IsBalloon = false;
            AddController(tooltip);

            // The tooltip repeats the cell text, so long identifier lists can still be read.
            ToolTipText = cellText;
            UpdateCellView(cellText, blockDuration);
        }        

        /// <summary>
        /// Обновляет представление ячейки в соответствии с настройками
        /// </summary>
        /// <param name="cellText">Заполняемый текст ячейки</param>
        private void UpdateCellView(string cellText, MediaPlanner.BlockDuration duration)
        {
            MultiImages cellView = new MultiImages();

            MediaPlanner.MediaPlannerControl mediaPlannerControl = scheduleEditor.GetMediaPlannerControl();
            if (mediaPlannerControl == null)
                return;
            MediaPlanner.AdvertisingGridView gridView = scheduleEditor.GetAdvertisingGridView();
            if (gridView == null)
                return;

            //Заполняем цвет ячейки в соответствии с настройками и состоянием
            cellView.BackColor = mediaPlannerControl.Settings.DefaultEmptyCellColor;

            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            cellView.ElementText.AnchorArea = new AnchorArea(DevAge.Drawing.ContentAlignment.MiddleLeft, false);

            // The checks below run in order of priority, and a later match overrides an earlier
            // one. For example, occupation 30 with free 0 gives the full colour rather than the
            // partial one, and a closed day overrides both. A null block always ends on the
            // disabled colour, and a failed block on red.
            Color color = Color.White;

            if (duration.occupation != 0)
                color = mediaPlannerControl.Settings.HGPartialCellColor;

            if (duration.free == 0)
                color = mediaPlannerControl.Settings.HGFullCellColor;
            if (duration.free < 0)
                color = mediaPlannerControl.Settings.HGOverflowCellColor;

            if (gridView.IsDayClosed(gridBlock))
                color = mediaPlannerControl.Settings.ClosedDayCellColor;

            if (gridBlock == null)
                color = mediaPlannerControl.Settings.DefaultDisabledCellColor;
            else
                if (gridView.IsBlockFail(gridBlock))
                    color = System.Drawing.Color.Red;

            #region Коррекция цвета ячейки

            cellView.BackColor = color;

            #endregion

            #region помечаем конфликтные

            if (blockConflicts.ConflictExists())
            {
                RectangleBorder b = new RectangleBorder(new BorderLine(Color.Red, 1));
                cellView.Border = b;
            }

            #endregion

            // When there is a placement icon it is anchored at the left, and the text is moved 5
            // units right so the two do not overlap.
            Bitmap groupPlacementImage = GetGroupPlacementImage();
            if (groupPlacementImage != null)
            {
                cellView.SubImages.Add(new DevAge.Drawing.VisualElements.Image(groupPlacementImage));
                cellView.SubImages[cellView.SubImages.Count - 1].AnchorArea = new AnchorArea(0, float.NaN, float.NaN, float.NaN, false, true);
                cellView.ElementText.AnchorArea = new AnchorArea(5, float.NaN, float.NaN, float.NaN, false, true);
            }

            cellView.ElementText.Value = cellText;
            // The font is bold when any counted spot in the block is marked as a bonus.
            cellView.Font = new Font(FontFamily.GenericSansSerif, 8.0F, IsElementBonused() ? FontStyle.Bold : FontStyle.Regular);

            View = cellView;

            // Value holds the same text as the view, so the cell's value and its display agree.
            this.Value = cellText;
        }

        /// <summary>
        /// Maps the set of placements in the block to one of sixteen icons. A pattern matches only
        /// when it has the same number of entries as the list and all of its members appear in the
        /// list, so the order does not matter. The first pattern is a one-element array holding the
        /// enum's zero value. A set that fits no pattern, for example one with a repeated
        /// placement, gets no icon.
        /// </summary>
        private Bitmap GetGroupPlacementImage()
        {
            List<TrailerPlacementMethod> mets = GetPlacementMethods();

            if (mets.Count == 0)
                return null;

            if (ContaintMethods(mets, new TrailerPlacementMethod[1]))
                return Resources.D_0;
            if (ContaintMethods(mets, new TrailerPlacementMethod[] { TrailerPlacementMethod.FirstInBlock }))
                return Resources.D_1;
            if (ContaintMethods(mets, new TrailerPlacementMethod[] { TrailerPlacementMethod.FirstInBlock, TrailerPlacementMethod.SecondInBlock }))
                return Resources.D_2;
            if (ContaintMethods(mets, new TrailerPlacementMethod[] { TrailerPlacementMethod.FirstInBlock, TrailerPlacementMethod.SecondInBlock, TrailerPlacementMethod.ThirdInBlock }))
                return Resources.D_3;
            if (ContaintMethods(mets, new TrailerPlacementMethod[] { TrailerPlacementMethod.FirstInBlock, TrailerPlacementMethod.SecondInBlock, TrailerPlacementMethod.ThirdInBlock, TrailerPlacementMethod.LastInBlock }))
                return Resources.D_4;
            if (ContaintMethods(mets, new TrailerPlacementMethod[] { TrailerPlacementMethod.SecondInBlock }))
                return Resources.D_5;
            if (ContaintMethods(mets, new TrailerPlacementMethod[] { TrailerPlacementMethod.SecondInBlock, TrailerPlacementMethod.ThirdInBlock }))
                return Resources.D_6;
            if (ContaintMethods(mets, new TrailerPlacementMethod[] { TrailerPlacementMethod.SecondInBlock, TrailerPlacementMethod.ThirdInBlock, TrailerPlacementMethod.LastInBlock }))
                return Resources.D_7;
            if (ContaintMethods(mets, new TrailerPlacementMethod[] { TrailerPlacementMethod.ThirdInBlock }))
                return Resources.D_8;
            if (ContaintMethods(mets, new TrailerPlacementMethod[] { TrailerPlacementMethod.ThirdInBlock, TrailerPlacementMethod.LastInBlock }))
                return Resources.D_9;
            if (ContaintMethods(mets, new TrailerPlacementMethod[] { TrailerPlacementMethod.LastInBlock }))
                return Resources.D_10;
            if (ContaintMethods(mets, new TrailerPlacementMethod[] { TrailerPlacementMethod.FirstInBlock, TrailerPlacementMethod.ThirdInBlock, TrailerPlacementMethod.LastInBlock }))
                return Resources.D_11;
            if (ContaintMethods(mets, new TrailerPlacementMethod[] { TrailerPlacementMethod.FirstInBlock, TrailerPlacementMethod.LastInBlock }))
                return Resources.D_12;
            if (ContaintMethods(mets, new TrailerPlacementMethod[] { TrailerPlacementMethod.FirstInBlock, TrailerPlacementMethod.SecondInBlock, TrailerPlacementMethod.LastInBlock }))
                return Resources.D_13;
            if (ContaintMethods(mets, new TrailerPlacementMethod[] { TrailerPlacementMethod.SecondInBlock, TrailerPlacementMethod.LastInBlock }))
                return Resources.D_14;
            if (ContaintMethods(mets, new TrailerPlacementMethod[] { TrailerPlacementMethod.FirstInBlock, TrailerPlacementMethod.ThirdInBlock }))
                return Resources.D_15;

            return null;
        }

        /// <summary>
        /// Compares the lengths and then checks that each pattern entry is present in the list,
        /// stopping at the first one missing.
        /// </summary>
        private bool ContaintMethods(List<TrailerPlacementMethod> methods, TrailerPlacementMethod[] tryCmp)
        {
            if (methods.Count != tryCmp.Length)
                return false;
            bool ok = true;
            for (int i = 0; i < tryCmp.Length; i++)
                if (!methods.Contains(tryCmp[i]))
                {
                    ok = false;
                    break;
                }
            return ok;
        }

        /// <summary>
        /// Collects the placement of each spot in the block under the current schedule ID, skipping
        /// null references and negative placements.
        /// </summary>
        private List<TrailerPlacementMethod> GetPlacementMethods()
        {
            List<TrailerPlacementMethod> mets = new List<TrailerPlacementMethod>();

            int scheduleId = currentSchedule != null ? currentSchedule.Id : -1;

            if (gridBlock == null)
                return mets;

            for (int i = 0; i < gridBlock.Phonograms.Count; ++i)
            {
                ReferenceSet<Phonogram>.ReferenceItem spot = gridBlock.Phonograms[i];

                if (spot == null)
                    continue;

                // With no current schedule, spots from multi-local plans are left out.
                if (scheduleId == -1 && spot.Value != null && spot.Value.MediaPlan != null && spot.Value.MediaPlan.PlanType == MediaPlanType.MultiLocal)
                    continue;

                // The spot indexer is given the schedule ID, so placement is read per schedule; -1
                // is passed when there is no current schedule.
                if (spot[scheduleId].Placement >= 0)
                    mets.Add(spot[scheduleId].Placement);
            }

            // При совместном нахождении пустого расположения и какого-либо определенного
            // результирующим выбирается расположение определенное
            if ((mets.Count > 1) && mets.Contains(TrailerPlacementMethod.Unbound))
                mets.Remove(TrailerPlacementMethod.Unbound); 

            return mets;
        }


        /// <summary>
        /// True when the first spot that FindReference reaches has Bonus set to true for the
        /// current schedule ID; a null Bonus counts as false.
        /// </summary>
        private bool IsElementBonused()
        {
            int scheduleId = currentSchedule != null ? currentSchedule.Id : -1;

            if (gridBlock == null)
                return false;

            ReferenceSet<Phonogram>.ReferenceItem spot = gridBlock.Phonograms.FindReference(
                delegate(ReferenceSet<Phonogram>.ReferenceItem spot1)
                {
                    // Applies the same multi-local plan exclusion as GetPlacementMethods, so icon
                    // and bold text agree.
                    if (scheduleId == -1 && spot1.Value != null && spot1.Value.MediaPlan != null && spot1.Value.MediaPlan.PlanType == MediaPlanType.MultiLocal)
                        return false;

                    bool? bonus = spot1[scheduleId].Bonus;

                    return bonus != null && (bool)bonus;
                });

            return spot != null;
        }

        #endregion Methods 
    }
}
