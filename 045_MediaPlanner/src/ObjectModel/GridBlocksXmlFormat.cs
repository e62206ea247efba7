/*
 * Copies grid cells into an XML clipboard document and pastes them back into a grid. The document
 * has a CopyArea root holding one MediaPlan element with its id, Column elements keyed by column
 * index, Row elements keyed by row index, and Spot elements whose Attribs child holds one schedule
 * element per private parameter. GridBlocksToXml is called once per cell on an instance built from
 * a media plan id, and GetFormatResult hands the document out. An instance wrapping a document
 * then runs XmlToGridBlocks, which pastes only when the stored id matches the target plan, checks
 * each Row with CanAppendSpotsToGrid and adds spots through AppendSpotsToGrid.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using storm.controls.planningGrid;

namespace MediaPlanner.ObjectModel
{
    public class GridBlocksXmlFormat
    {
        private XmlDocument XmlBlocksFormat = new XmlDocument();
        /// <summary>
        /// Element names by position: 0 CopyArea, 1 MediaPlan, 2 Column, 3 Row, 4 Spot, 5 Attribs.
        /// Both writing and the XPath lookups index into this array, so reordering it changes the
        /// written layout and the read layout together.
        /// </summary>
        private string[] Elements = { "CopyArea", "MediaPlan", "Column", "Row", "Spot", "Attribs" };
        /// <summary>
        /// Set only by the constructor taking a media plan id; GridBlocksToXml appends every Column
        /// to it.
        /// </summary>
        private XmlElement MediaPlanElem;

        /// <summary>
        /// Append keeps a target block's spots and places pasted ones after them; Rewrite removes
        /// the block's existing spots first and keeps the copied SortPosition values.
        /// </summary>
        public enum AppendType
        { 
            Append,
            Rewrite
        }

        /// <summary>
        /// Builds the empty CopyArea/MediaPlan skeleton, with the plan id as an attribute, that
        /// GridBlocksToXml then fills.
        /// </summary>
        public GridBlocksXmlFormat(int mediaPlanId)
        {
            XmlElement copyAreaElement = XmlBlocksFormat.CreateElement(Elements[0]);
            XmlBlocksFormat.AppendChild(copyAreaElement);
            MediaPlanElem = (XmlElement)XmlBlocksFormat.CreateElement(Elements[1]);
            MediaPlanElem.Attributes.Append(CreateAttribute("id", mediaPlanId.ToString()));
            copyAreaElement.AppendChild(MediaPlanElem);
        }

        /// <summary>
        /// Wraps an existing document and leaves MediaPlanElem unset; the XmlToGridBlocks overloads
        /// and IsContainsSpots find MediaPlan through XPath instead.
        /// </summary>
        public GridBlocksXmlFormat(XmlDocument xmlBlocks)
        {
            XmlBlocksFormat = xmlBlocks;
        }

        /// <summary>
        /// Writes one cell. It reuses or creates the Column keyed by the cell's real column, adds a
        /// new Row for the real row, then adds one Spot per phonogram reference that passes the
        /// filters.
        /// </summary>
        public void GridBlocksToXml(GridBlock block, CellLocationTwice cell, MediaPlan mediaPlan, int version)
        {
            if (block == null)
                return;
            
            // Columns are matched on the index as text, so calls for two cells in the same column
            // collect both Rows under one Column.
            XmlElement columnElem = GetColumnByIndex(MediaPlanElem, "index", cell.realLocation.Column);
            if (columnElem == null)
            {
	            columnElem = XmlBlocksFormat.CreateElement(Elements[2]);
	            columnElem.Attributes.Append(CreateAttribute("index", cell.realLocation.Column.ToString()));
            }

            XmlElement rowElem = XmlBlocksFormat.CreateElement(Elements[3]);
            rowElem.Attributes.Append(CreateAttribute("index", cell.realLocation.Row.ToString()));

            foreach (ReferenceSet<Phonogram>.ReferenceItem phonogramRef in block.Phonograms)
            {
                if (phonogramRef == null)
                    continue;
                Phonogram phonogram = phonogramRef.Value;
                if (phonogram == null)
                    continue;

                // Only references of the requested version and media plan are written; other
                // references in the block are left out of the document.
                if (phonogramRef.Version != version)
                    continue;

                if (phonogramRef.Value.MediaPlan != mediaPlan)
                    continue;

                XmlElement spotElem = XmlBlocksFormat.CreateElement(Elements[4]);

                spotElem.Attributes.Append(CreateAttribute("PlanNum", phonogram.PlanNumber.ToString()));
                spotElem.Attributes.Append(CreateAttribute("DbId", phonogram.DDB_ID.ToString()));
                spotElem.Attributes.Append(CreateAttribute("version", phonogramRef.Version.ToString()));
                AppendAttribs(spotElem, phonogramRef.PublicParams);

                XmlElement attribsElem = XmlBlocksFormat.CreateElement(Elements[5]);
                
                // Each private parameter becomes a schedule element. Id and PositionId are always
                // written as -1, so only ScheduleId and the attribute values carry over;
                // SetSpotAttrs reads these back.
                foreach (int variableId in phonogramRef.PrivateParameters)
                {
                    PositionAttribute privateParam = phonogramRef[variableId];

                    XmlElement scheduleElem = XmlBlocksFormat.CreateElement("schedule");
                    scheduleElem.Attributes.Append(CreateAttribute("Id", "-1"));
                    scheduleElem.Attributes.Append(CreateAttribute("PositionId", "-1"));
                    scheduleElem.Attributes.Append(CreateAttribute("ScheduleId", privateParam.ScheduleId.ToString()));	
                    AppendAttribs(scheduleElem, privateParam);

                    attribsElem.AppendChild(scheduleElem);
                }

                spotElem.AppendChild(attribsElem);
                rowElem.AppendChild(spotElem);
            }
            
            // XmlNode.AppendChild first removes a node from its current parent, so an existing
            // Column is moved to the end of MediaPlan rather than duplicated. A Row is added even
            // when no spot passed the filters.
            columnElem.AppendChild(rowElem);
            MediaPlanElem.AppendChild(columnElem);
        }

        /// <summary>
        /// Writes the five PositionAttribute values as attributes; a nullable value without a value
        /// is written as an empty string, which GetAttributes reads back as null.
        /// </summary>
        private void AppendAttribs(XmlElement attrElem, PositionAttribute attr)
        {
            attrElem.Attributes.Append(CreateAttribute("Bonus", attr.Bonus.ToString()));
            attrElem.Attributes.Append(CreateAttribute("Placement", ((int)attr.Placement).ToString()));
            attrElem.Attributes.Append(CreateAttribute("ReleaseDate", attr.ReleaseDate.HasValue ? attr.ReleaseDate.ToString() : ""));
            attrElem.Attributes.Append(CreateAttribute("Released", attr.Released.HasValue ? attr.Released.ToString() : ""));
            attrElem.Attributes.Append(CreateAttribute("SortPosition", attr.SortPosition.ToString()));
        }

        /// <summary>
        /// The block is fetched by mappingLocation, but the whole cell is passed on, so the
        /// document records realLocation indices.
        /// </summary>
        public void GridBlocksToXml(MediaPlanner.MediaGridView gridView, CellLocationTwice cell)
        {
            GridBlock block = gridView.GetBlock(cell.mappingLocation.Column, cell.mappingLocation.Row);
            GridBlocksToXml(block, cell, gridView.MediaPlan, gridView.CurrentVersion);
        }

        /// <summary>
        /// Pastes into an advertising grid. Column and Row index attributes are ignored: the n-th
        /// Column goes to activeCell.Column + n and the m-th Row to activeCell.Row + m. Example:
        /// active cell at column 2, row 5, with two Columns of three Rows each, fills columns 2 to
        /// 3 and rows 5 to 7.
        /// </summary>
        public void XmlToGridBlocks(MediaPlanner.AdvertisingGridView gridView, MediaPlan mediaPlan, List<Phonogram> spots, CellLocation activeCell, AppendType appendType)
        {
            XmlNode copyAreaElem = XmlBlocksFormat.SelectSingleNode(string.Format("//{0}/{1}", Elements[0], Elements[1]));
            if (copyAreaElem == null)
                return;
            int copyMediaPlanId = Convert.ToInt32(GetAttributeValue(copyAreaElem, "id"));

            // Content copied from another media plan is not pasted, and no message is given.
            if (mediaPlan.Id != copyMediaPlanId)
                return;

            int rowIndex = activeCell.Row;
            int columnIndex = activeCell.Column;

            foreach (XmlNode column in copyAreaElem.ChildNodes)
            {
                if (column == null)
                    continue;

                // A Column past the right edge ends the whole paste, while a Row past the bottom
                // only moves on to the next Column.
                if (columnIndex >= gridView.ColumnsCount)
                    return;

                foreach (XmlNode row in column.ChildNodes)
                {
                    if (row == null)
                        continue;

                    if (rowIndex >= gridView.RowsCount)
                        break;

                    GridBlock block = gridView.GetBlock(columnIndex, rowIndex);
                    if (block == null)
                        continue;

                    // The check runs before any removal, so a rejected Row leaves the block's
                    // existing spots untouched.
                    bool canAppendSpots = CanAppendSpotsToGrid(gridView, rowIndex, columnIndex, row);
                    if (canAppendSpots)
                    {
                        if (appendType == AppendType.Rewrite)
                        {
                            List<ReferenceSet<Phonogram>.ReferenceItem> itemsToRemove = new List<ReferenceSet<Phonogram>.ReferenceItem>();
                            foreach (ReferenceSet<Phonogram>.ReferenceItem item in block.Phonograms)
                            {
                                // Only references that belong to the target media plan are
                                // removed; spots of other plans in the block stay.
                                if (item.Value.MediaPlan == mediaPlan)
                                    itemsToRemove.Add(item);
                            }
                            gridView.RemoveSpots(block, itemsToRemove);
                        }
                        AppendSpotsToGrid(gridView, mediaPlan, spots, block, row, appendType == AppendType.Rewrite);
                    }

                    // The position advances even when the block is null or rejected, so later Rows
                    // keep their place relative to the active cell.
                    rowIndex++;
                }
                columnIndex++;
                rowIndex = activeCell.Row;
            }
        }

        /// <summary>
        /// Pastes into a media grid, keeping the gaps between copied Column and Row indices and
        /// skipping cells that are not visible. All changes are made inside one batch, followed by
        /// a single full refresh.
        /// </summary>
        public void XmlToGridBlocks(MediaPlanner.MediaGridView gridView, CellLocation activeCell, AppendType appendType)
        {
            XmlNode copyAreaElem = XmlBlocksFormat.SelectSingleNode(string.Format("//{0}/{1}", Elements[0], Elements[1]));
            if (copyAreaElem == null)
                return;
            int copyMediaPlanId = Convert.ToInt32(GetAttributeValue(copyAreaElem, "id"));

            if (gridView.MediaPlan.Id != copyMediaPlanId)
                return;

            int selectedRowIndex = activeCell.Row;
            int selectedColumnIndex = activeCell.Column;
            // Example: active column 28 with 5 copied Columns in a 30-column grid gives 33, so End
            // is moved 3 days later. SetPeriod runs before any position is computed.
            int totalColumnsCount = selectedColumnIndex + copyAreaElem.ChildNodes.Count;

            if (totalColumnsCount > gridView.ColumnsCount)
            {
                DateTime newEnd = gridView.End.AddDays(totalColumnsCount - gridView.ColumnsCount);
                gridView.SetPeriod(gridView.Begin, newEnd, false);
            }

            int columnAttrIndex = -1;
            int rowAttrIndex = -1;
            int lastTemplateRowIndex = -1;

            gridView.BeginBatchModifications();
            for (int i = 0; i < copyAreaElem.ChildNodes.Count; i++)
            {
                XmlNode column = copyAreaElem.ChildNodes[i];
                if (column == null)
                    continue;

                int currentAttrIndex = Convert.ToInt32(column.Attributes["index"].Value);
                // The step is the gap between this Column's index and the previous one; the loop
                // below spends it on visible cells only. It counts the current cell when visible,
                // so Columns 3 then 5 move a fully visible grid from column 10 to 12.
                int columnsStep = (columnAttrIndex != -1) ? currentAttrIndex - columnAttrIndex : 0;
                columnAttrIndex = currentAttrIndex;
                
                //Перемещаем позицию на начало интервала шаблона
                while (columnsStep > 0 && selectedColumnIndex < gridView.ColumnsCount)
                {
                    if (gridView.IsVisible(selectedRowIndex, selectedColumnIndex))
                    {
                        columnsStep--;
                    } 

                    selectedColumnIndex++;
                }

                //Перемещаемся к верхней видимой позиции на день
                while (!gridView.IsVisible(selectedRowIndex, selectedColumnIndex) && selectedColumnIndex < gridView.ColumnsCount)
                    selectedColumnIndex++;

                // Running off the right edge stops the paste for this and all later Columns.
                if (selectedColumnIndex >= gridView.ColumnsCount)
                    break;

                for (int j = 0; j < column.ChildNodes.Count; j++)
                {
                    XmlNode row = column.ChildNodes[j];

                    if (row == null)
                        continue;

                    currentAttrIndex = Convert.ToInt32(row.Attributes["index"].Value);
                    int rowsStep = (rowAttrIndex != -1) ? currentAttrIndex - rowAttrIndex : 0;

                    // lastTemplateRowIndex holds the first Row index ever read. Each Row's step is
                    // therefore its index minus that one, counted from activeCell.Row, because the
                    // position is reset after every Row. Example: with a first Row index of 4, Row
                    // 7 moves 3 visible rows down and Row 2 moves 2 up.
                    rowsStep = (lastTemplateRowIndex != -1) ? currentAttrIndex - lastTemplateRowIndex : rowsStep;

                    rowAttrIndex = currentAttrIndex;
                    if (lastTemplateRowIndex == -1)
                        lastTemplateRowIndex = currentAttrIndex;

                    //Определяем направление смещения
                    bool rowsStepIsPlus = rowsStep >= 0;

                    //Перемещаем строку на определенное кол-во шагов
                    while (rowsStep != 0 && selectedRowIndex >= 0 && selectedRowIndex < gridView.RowsCount)
                    {
                        // A hidden row is passed over without using up the step, so only visible
                        // rows count toward the offset.
                        if (gridView.IsVisible(selectedRowIndex, selectedColumnIndex))
                        {
                            selectedRowIndex = (rowsStepIsPlus) ? selectedRowIndex + 1 : selectedRowIndex - 1;
                            rowsStep = (rowsStepIsPlus) ? rowsStep - 1 : rowsStep + 1;
                        } else
                        {
                            selectedRowIndex = (rowsStepIsPlus) ? selectedRowIndex + 1 : selectedRowIndex - 1;
                        }
                    }

                    //Проверяем относится ли строка к видимой области (тк цикл выше надо завершить явно если выйдем за границы)
                    while (!gridView.IsVisible(selectedRowIndex, selectedColumnIndex) && selectedRowIndex >= 0 && selectedRowIndex < gridView.RowsCount)
                    {
                        // After the step is used up, the position keeps moving in the same
                        // direction until it reaches a visible row or an edge.
                        selectedRowIndex = (rowsStepIsPlus) ? selectedRowIndex + 1 : selectedRowIndex - 1;
                    }

                    // Past the bottom, the remaining Rows of this Column are skipped.
                    if (selectedRowIndex >= gridView.RowsCount)
                        break;



                    //Вставляем блок
                    bool canAppendSpots = gridView.AllowAdd && CanAppendSpotsToGrid(gridView, selectedRowIndex, selectedColumnIndex, row);
                    // AllowAdd is tested first, so CanAppendSpotsToGrid, which can raise a
                    // closed-day alert, runs only when adding is allowed.
                    if (canAppendSpots)
                    {
                        if (appendType == AppendType.Rewrite)
                            gridView.RemoveTrailers(selectedRowIndex, selectedColumnIndex);
                        AppendSpotsToGrid(gridView, selectedRowIndex, selectedColumnIndex, row, appendType == AppendType.Rewrite);
                    }

                    selectedRowIndex = activeCell.Row;
                }
                // lastTemplateRowIndex is not reset here, so Rows in later Columns are still
                // measured from the first Row index.
                rowAttrIndex = -1;
                selectedRowIndex = activeCell.Row;
            }
            // Closes the batch opened before the loop; RefreshAll then redraws the grid once.
            gridView.EndBatchModifications();
            gridView.RefreshAll();
        }

        /// <summary>
        /// Adds one Row's spots to a block of an advertising grid. Phonograms are looked up by plan
        /// number in the caller's list, and each accepted spot becomes a new reference for the
        /// current version.
        /// </summary>
        private void AppendSpotsToGrid(MediaPlanner.AdvertisingGridView gridView, MediaPlan mediaPlan, List<Phonogram> spots, GridBlock block, XmlNode row, bool rewrite)
        {
            if (block == null)
                return;
            foreach (XmlNode spot in row.ChildNodes)
            {
                short spotPlanNumber = Convert.ToInt16(GetAttributeValue(spot, "PlanNum"));

                ReferenceSet<Phonogram>.ReferenceItem phonogramRef = block.Phonograms.FindReference(ph => ph.Value.MediaPlan == mediaPlan && ph.Value.PlanNumber == spotPlanNumber);

                // GetAttributeValue returns an empty string for a missing attribute, and
                // Convert.ToInt32 throws on it, so the catch leaves the version at 0.
                int spotVersion = 0;
                try
                {
                    spotVersion = Convert.ToInt32(GetAttributeValue(spot, "version"));
                }
                catch { }

                // Spots written under a different version are not pasted.
                if (gridView.CurrentVersion == spotVersion)
                {
                    // For plans at Approved status or later, spots of version 0 are skipped.
                    if ((mediaPlan.Status >= MediaPlanStatus.Approved) && (spotVersion == 0))
                        continue;

                    // A plan number not found in the caller's list skips that spot.
                    Phonogram phonogram = spots.Find(ph => ph.PlanNumber == spotPlanNumber);
                    
                    if (phonogram == null)
                        continue;

                    phonogramRef = new ReferenceSet<Phonogram>.ReferenceItem(phonogram, block.Id, block.DayOffset, block.Phonograms.GetNewNumber()) { Version = gridView.CurrentVersion };
                    phonogramRef.PublicParams = GetAttributes(spot);
                    if (!rewrite)
                    {
                        // Example: if the largest existing SortPosition is 4, the spot gets 5; the
                        // next pasted spot gets 6 because Max is taken again after each Add. An
                        // empty block starts at 1.
                        phonogramRef.PublicParams.SortPosition = (block.Phonograms.Count > 0 ? block.Phonograms.Max(x => x.PublicParams.SortPosition) : 0) + 1;
                    }
                    // SetSpotAttrs also sets Version to spotVersion, which here equals the current
                    // version.
                    SetSpotAttrs(spot, phonogramRef, spotVersion);
                    block.Phonograms.Add(phonogramRef);
                }
            }
        }

        /// <summary>
        /// Checks a whole Row before anything is added. A missing block or a closed day rejects it,
        /// a closed day also raising an alert, and a single spot refused by CanAddSpot rejects the
        /// whole Row.
        /// </summary>
        private bool CanAppendSpotsToGrid(MediaPlanner.IGridView gridView, int rowIndex, int columnIndex, XmlNode row)
        {
            GridBlock block = gridView.GetBlock(columnIndex, rowIndex);
            
            if (block == null)
                return false;

            if (gridView.IsDayClosed(block))
            {
                gridView.MediaGrid.Component.SendAlert(
                    string.Format(Properties.Resources.AlertAddingBlockIsClosed));
                return false;
            }

            foreach(XmlNode spot in row.ChildNodes)
            {
                short spotPlanNumber = Convert.ToInt16(GetAttributeValue(spot, "PlanNum"));
                // A spot whose phonogram the grid does not know is skipped by this check rather
                // than rejecting the Row.
                Phonogram phonogram = gridView.GetPhonogram(spotPlanNumber);

                if (phonogram != null)
                {
                    int spotVersion = 0;
                    try
                    {
                        spotVersion = Convert.ToInt32(GetAttributeValue(spot, "version"));
                    }
                    catch { }
                    // A probe reference numbered with the plan number, loaded with the copied
                    // private parameters and passed only to CanAddSpot; it is not added to the
                    // block.
                    ReferenceSet<Phonogram>.ReferenceItem phonogramRef = new ReferenceSet<Phonogram>.ReferenceItem(phonogram, block.Id, block.DayOffset, spotPlanNumber);
                    SetSpotAttrs(spot, phonogramRef, spotVersion);
                    if (!gridView.CanAddSpot(block, phonogramRef))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Uses the same version, status and SortPosition rules as the advertising overload, but
        /// takes phonograms from MediaPlanEditor and hands the block to AddBlock at the end.
        /// </summary>
        private void AppendSpotsToGrid(MediaPlanner.MediaGridView gridView, int rowIndex, int columnIndex, XmlNode row, bool rewrite)
        {
            GridBlock block = gridView.GetBlock(columnIndex, rowIndex);

            if (block == null)
                return;

            foreach (XmlNode spot in row.ChildNodes)
            {
                short spotPlanNumber = Convert.ToInt16(GetAttributeValue(spot, "PlanNum"));

                ReferenceSet<Phonogram>.ReferenceItem phonogramRef = block.Phonograms.FindReference(ph => ph.Value.MediaPlan == gridView.MediaPlan && ph.Value.PlanNumber == spotPlanNumber);

                int spotVersion = 0;
                try
                {
                    spotVersion = Convert.ToInt32(GetAttributeValue(spot, "version"));
                }
                catch { }

                if (gridView.CurrentVersion == spotVersion)
                {
                    if ((gridView.MediaPlan.Status >= MediaPlanStatus.Approved) && (spotVersion == 0))
                        continue;

                    Phonogram phonogram = gridView.MediaPlanEditor.GetPhonogram(spotPlanNumber);

                    if (phonogram == null)
                        continue;

                    phonogramRef = new ReferenceSet<Phonogram>.ReferenceItem(phonogram, block.Id, block.DayOffset, block.Phonograms.GetNewNumber()) { Version = gridView.CurrentVersion };
                    phonogramRef.PublicParams = GetAttributes(spot);
                    if (!rewrite)
                    {
                        phonogramRef.PublicParams.SortPosition = (block.Phonograms.Count > 0 ? block.Phonograms.Max(x => x.PublicParams.SortPosition) : 0) + 1;
                    }
                    SetSpotAttrs(spot, phonogramRef, spotVersion);
                    block.Phonograms.Add(phonogramRef);
                }
            }
            // AddBlock is called even when no spot was added.
            gridView.AddBlock(rowIndex, columnIndex, block);
        }
        
        /// <summary>
        /// Bonus, Placement and SortPosition are converted whatever the attribute holds;
        /// ReleaseDate and Released stay null when stored as empty strings.
        /// </summary>
        private PositionAttribute GetAttributes(XmlNode spot)
        {
            var attr = new PositionAttribute();
            attr.Bonus = Convert.ToBoolean(GetAttributeValue(spot, "Bonus"));
            attr.Placement = (TrailerPlacementMethod)Convert.ToInt32(GetAttributeValue(spot, "Placement"));
            attr.SortPosition = Convert.ToInt32(GetAttributeValue(spot, "SortPosition"));
            string ReleaseDate = GetAttributeValue(spot, "ReleaseDate");
            string Released = GetAttributeValue(spot, "Released");
            if (!string.IsNullOrEmpty(ReleaseDate))
                attr.ReleaseDate = Convert.ToDateTime(ReleaseDate);
            if (!string.IsNullOrEmpty(Released))
                attr.Released = Convert.ToBoolean(Released);
            return attr;
        }

        /// <summary>
        /// The first child of a Spot is taken as its Attribs element. Each schedule in it becomes a
        /// private parameter keyed by ScheduleId, with Id and PositionId read back, which
        /// GridBlocksToXml writes as -1.
        /// </summary>
        private void SetSpotAttrs(XmlNode spot, ReferenceSet<Phonogram>.ReferenceItem phonogramRef, int spotVersion)
        {
            XmlNode attribsElem = spot.ChildNodes[0];
            foreach (XmlNode schedule in attribsElem.ChildNodes)
            {
                int variableId = Convert.ToInt32(GetAttributeValue(schedule, "ScheduleId"));
                PositionAttribute spotAttribs = GetAttributes(schedule);
                spotAttribs.Id = Convert.ToInt32(GetAttributeValue(schedule, "Id"));
                spotAttribs.PositionId = Convert.ToInt32(GetAttributeValue(schedule, "PositionId"));
                spotAttribs.ScheduleId = Convert.ToInt32(GetAttributeValue(schedule, "ScheduleId"));
                phonogramRef.Version = spotVersion;
                phonogramRef.AddPrivateParam(variableId, spotAttribs);
            }
        }

        /// <summary>
        /// Returns the document instance the class itself writes into, not a copy.
        /// </summary>
        public XmlDocument GetFormatResult()
        {
            return XmlBlocksFormat;
        }

        /// <summary>
        /// Returns the first child of elem whose attrName attribute equals the index as text, or
        /// null.
        /// </summary>
        private XmlElement GetColumnByIndex(XmlElement elem, string attrName, int index)
        {
            if (MediaPlanElem == null)
                return null;
            foreach (XmlNode node in elem.ChildNodes)
            {
                if (node != null && node.Attributes.Count != 0)
                {
                    XmlAttribute attr = node.Attributes[attrName];
                    if (attr != null && attr.Value == index.ToString())
                        return (XmlElement)node;
                }
            }
            return null;
        }

        private XmlAttribute CreateAttribute(string attrName, string value)
        {
            XmlAttribute attr = XmlBlocksFormat.CreateAttribute(attrName);
            attr.Value = value;
            return attr;
        }

        /// <summary>
        /// Any failure, such as a missing attribute, yields an empty string instead of an
        /// exception.
        /// </summary>
        private string GetAttributeValue(XmlNode node, string attrName)
        {
            try
            {
                return node.Attributes[attrName].Value;
            }
            catch
            { }
            return string.Empty;
        }

        /// <summary>
        /// Maps a placement name to its enum value; an unknown name falls back to ClockBound.
        /// </summary>
        private TrailerPlacementMethod GetPlacement(string objectName)
        {
            switch (objectName)
            {
                case ("ClockBound"):
                    return TrailerPlacementMethod.ClockBound;
                case ("Unbound"):
                    return TrailerPlacementMethod.Unbound;
                case ("FirstInBlock"):
                    return TrailerPlacementMethod.FirstInBlock;
                case ("SecondInBlock"):
                    return TrailerPlacementMethod.SecondInBlock;
                case ("ThirdInBlock"):
                    return TrailerPlacementMethod.ThirdInBlock;
                case ("LastInBlock"):
                    return TrailerPlacementMethod.LastInBlock;
                default:
                    return TrailerPlacementMethod.ClockBound;
            }
        }

        /// <summary>
        /// Looks only at the first Row under the first Column and returns true when that Row has
        /// any content.
        /// </summary>
        public bool IsContainsSpots()
        {
            XmlNode elem = XmlBlocksFormat.SelectSingleNode(string.Format("//{0}/{1}/{2}/{3}", Elements[0], Elements[1],Elements[2],Elements[3]));
            if (elem == null) return false;

            return !string.IsNullOrEmpty(elem.InnerXml);
        }
    }
}
