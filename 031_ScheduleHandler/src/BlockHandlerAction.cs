/*
 * Replaces scheduled block elements. For each element with a nonzero RemoteCmd, the configured
 * category maps select candidate media from the database, and the element then either imports data
 * from a candidate or is removed. Do makes two passes over the block. The first runs the database
 * queries and decides whether anything would change; the second runs between BeginEdit and EndEdit
 * and matches the pooled candidates back to each element. MediaElemPair holds one element with its
 * chosen candidate and performs the import, and all removals run after the swaps.
 */
using System;
using System.Collections.Generic;
using Solrovan;
using Solrovan.AirSchedule;
using Solrovan.Actions;
using Solrovan.Sys;
using DbgLog = Solrovan.Sys.DebugLog;
using D3API.Common.BlockHandler;
using Resources = ScheduleHandler.Properties.Resources;


namespace ScheduleHandler
{
    /// <summary>
    /// Offered to the host by BlockHandlerPlugin. CanDo checks the argument types and the component
    /// license, and Do performs the change.
    /// </summary>
    public class BlockHandlerAction : Solrovan.Actions.IAction, Solrovan.Actions.IActionDescription, Solrovan.IDescription, Solrovan.IUnique, IActionWithArgs
    {
        /// <summary>
        /// The setter discards any value, so UID stays fixed.
        /// </summary>
        public virtual string UID { get => "BlockHandler"; set { } }
        public virtual string Title => Resources.ComponentName;
        public virtual string Description {
            get {
                // Chosen on every read: a positive license check gives the full description,
                // otherwise the read-only one is returned.
                if (Solrovan.Sys.Configuration.CheckLicense("component:ScheduleHandler.BlockHandlerPlugin") > 0)
                    return Resources.ComponentDescription;
                else
                    return Resources.ComponentDescriptionReadonly;
            }
        }

        /// <summary>
        /// Pairs one block element with the candidate whose runtime is closest to its own; the
        /// choice is made once, in the constructor.
        /// </summary>
        private class MediaElemPair
        {
            private IMediaElem oldElem;
            private IMediaElem newElem;

            public MediaElemPair(IMediaElem oldElem, List<IMediaElem> newSpots)
            {
                this.oldElem = oldElem;
                newElem = GetBestSpot(newSpots);
            }

            /// <summary>
            /// Linear scan that keeps the candidate with the smallest runtime gap to oldElem. It
            /// returns null for a null oldElem or an empty list. currDiff holds the best
            /// candidate's runtime, not a gap.
            /// </summary>
            private IMediaElem GetBestSpot(List<IMediaElem> spots)
            {
                IMediaElem result = null;
                if (oldElem == null)
                    return result;

                double currDiff = 0;
                double oldRuntime = GetElementRuntime(oldElem.CurrentMarkup);
                foreach (IMediaElem mediaElem in spots)
                {
                    double newRunTime = GetElementRuntime(mediaElem.CurrentMarkup);
                    if (result == null)
                    {
                        result = mediaElem;
                        currDiff = newRunTime;
                        continue;
                    }
                    // On a tie the later candidate wins. Example: old 10.00, candidates 12.00,
                    // 9.00, 11.00. 12 is taken first, 9 replaces it (gap 1 is less than 2), then
                    // 11 replaces 9 because gap 1 is not less than 1.
                    if (Math.Abs(oldRuntime - currDiff) < Math.Abs(oldRuntime - newRunTime)) continue;

                    result = mediaElem;
                    currDiff = newRunTime;
                }
                return result;
            }

            public void Swap(IdJingleSubstSettings settings)
            {
                // Nothing happens when no candidate was chosen.
                if (newElem == null || oldElem == null)
                    return;

                // In Containers mode only elements already flagged CONTAINER_SONG are changed.
                if (settings.HandlerType == HandlerType.Containers && ((oldElem.Cmd2 & Solrovan.TypeCmd2.CONTAINER_SONG) != Solrovan.TypeCmd2.CONTAINER_SONG))
                    return;

                // Both descriptions are built before ImportFrom, so the log shows oldElem as it
                // was. Artist and author fall back to empty text when missing.
                string oldElemName = $@"(DbId:{oldElem.DbId}, FileName:{oldElem.FileName}, Artist:{((oldElem.Artist != null && oldElem.Artist.Count > 0) ? oldElem.Artist[0].Name : "")}, Author:{((oldElem.Author != null && oldElem.Author.Count > 0) ? oldElem.Author[0].Name : "")})";
                string newElemName = $@"(DbId:{newElem.DbId}, FileName:{newElem.FileName}, Artist:{((newElem.Artist != null && newElem.Artist.Count > 0) ? newElem.Artist[0].Name : "")}, Author:{((newElem.Author != null && newElem.Author.Count > 0) ? newElem.Author[0].Name : "")})";
                string changeDescription = string.Empty;
                switch (settings.ElementLayout)
                {
                    // The ImportFrom flag follows the logged wording: true takes markup from
                    // newElem, false keeps oldElem's. Any other layout value imports nothing but
                    // is still logged.
                    case ElementLayout.NewElement:
                        oldElem.ImportFrom(newElem, true);
                        changeDescription = "Mark up from new element.";
                        break;
                    case ElementLayout.OldElement:
                        oldElem.ImportFrom(newElem, false);
                        changeDescription = "Mark up from old element.";
                        break;
                    case ElementLayout.OldElementByQuery:
                        var currRuntime = GetElementRuntime(oldElem.CurrentMarkup);
                        // The new markup is used only when the runtimes differ by at most
                        // DurationDifference seconds. Example: old 30.00, new 31.50, limit 2 gives
                        // 1.5 ≤ 2, so the new element's markup is used.
                        bool useNew = Math.Abs(GetElementRuntime(newElem.CurrentMarkup) - currRuntime) <= settings.DurationDifference;
                        oldElem.ImportFrom(newElem, useNew);
                        changeDescription = $"Mark up from {(useNew ? "new" : "old")} element.";
                        break;
                }

                // The flag is set again after the import, so it is present whatever ImportFrom
                // copied.
                if (settings.HandlerType == HandlerType.Containers)
                    oldElem.Cmd2 |= TypeCmd2.CONTAINER_SONG;
                DbgLog.DoDbgLog("IdJingleSubstitution", "ChangeBlock", $"Replace element from {oldElemName} to {newElemName}. {changeDescription}", EVT_LOG_TYPE.EVT_UNKNOWN);
            }

            private double GetElementRuntime(Solrovan.Markup markup)
            {
                // Playable length in seconds, rounded to two decimals: total samples minus the
                // CueIn, FadeIn, FadeOut and CueOut marks, divided by the sampling rate. Example:
                // 441000 samples, all four marks 0, 44100 Hz gives 10.00.
                return Math.Round(((double)markup.SmplTotalSize - markup.GetMark(Solrovan.Markup.LabelId.CueIn) - markup.GetMark(Solrovan.Markup.LabelId.FadeIn) - markup.GetMark(Solrovan.Markup.LabelId.FadeOut) - markup.GetMark(Solrovan.Markup.LabelId.CueOut)) / markup.SamplingFrequency, 2, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Accepts only a BlockToProcess together with IdJingleSubstSettings, and only while the
        /// component license check is positive.
        /// </summary>
        public bool CanDo(object target, object arguments)
        {
            if (!(target is BlockToProcess))
                return false;
            if (!(arguments is IdJingleSubstSettings))
                return false;

            return Configuration.CheckLicense("component:ScheduleHandler.BlockHandlerPlugin") > 0;
        }

        public void Do(object target, object arguments)
        {
            // These are direct casts: a target or argument of another type throws
            // InvalidCastException, so only what CanDo accepts works here.
            BlockToProcess blockToProcess = (BlockToProcess)target;
            IScheduleBlock block = blockToProcess.Block;
            var blockFileName = blockToProcess.BlockFileName;
            IdJingleSubstSettings settings = (IdJingleSubstSettings)arguments;

            bool isBlockChanged = false;
            // Candidates from every query are pooled here and filtered again for each element in
            // the second pass.
            List<IMediaElem> newElems = new List<IMediaElem>();
            foreach (IMediaElem elem in block.Elements)
            {
                // Elements with RemoteCmd 0 are never looked up, changed or removed.
                if (elem.RemoteCmd == 0)
                    continue;

                List<AttributeValue> categories = elem.Category;
                // An uncategorised element is still looked up once with a blank category. If that
                // name is null or empty, FindCategoryMaps matches the maps that have no old group.
                if (categories == null)
                {
                    categories = new List<AttributeValue>();
                    categories.Add(new AttributeValue());
                }
                foreach (AttributeValue category in categories)
                {
                    List<IdJingleSubstSettings.ReplaceElementMap> foundCategoryMaps = settings.FindCategoryMaps(elem.Type, category.Name);
                    if (foundCategoryMaps.Count == 0)
                        continue;

                    // Builds one OR-joined clause per map, each requiring the element's RemoteCmd,
                    // the map's new group and the map's new type. Quotes in the group name are
                    // doubled. With two maps the result reads where (…) or (…).
                    string request = "where ";
                    for (int i = 0; i < foundCategoryMaps.Count; ++i)
                    {
                        IdJingleSubstSettings.ReplaceElementMap map = foundCategoryMaps[i];
                        string groupName = (map.NewElementGroup ?? "").Replace("'", "''");
                        request += $"([[PH]].RemoteCmd={elem.RemoteCmd} and [[ATTRIB_VALS]].Name='{groupName}' and [[ATTRIB_VALS]].Type={(int)map.NewElementType})";
                        request += i < foundCategoryMaps.Count - 1 ? " or " : "";
                    }

                    var findElems = MdbEngine.GetMediaElemsByRequest(request);
                    newElems.AddRange(findElems);
                    // The block counts as changed if candidates were found. It also counts as
                    // changed if none were found and LeaveChangedElement is false, because that
                    // element will then be removed.
                    if (findElems.Count == 0)
                    {
                        if (!settings.LeaveChangedElement)
                            isBlockChanged = true;
                    }
                    else
                        isBlockChanged = true;
                }
            }

            // With nothing to change, the block is never opened for editing.
            if (!isBlockChanged)
                return;

            // Blocks that cannot be edited are logged and left as they are.
            IScheduleBlockEditable editableBlock = block as IScheduleBlockEditable;
            if (editableBlock == null)
            {
                DbgLog.DoDbgLog("IdJingleSubstitution", "ChangeBlock", $"Block with name:{blockFileName} and type:{block.Type} can`t be editable", EVT_LOG_TYPE.EVT_ERROR);
                return;
            }

            try
            {
                var editInfo = new FileEditInfo();
                editInfo.Operation = "Change or remove element from block";
                editInfo.Reason = "System";
                editInfo.Comment = "Block handler action";
                // A refused BeginEdit ends the action without changes.
                if (!editableBlock.BeginEdit(editInfo))
                {
                    DbgLog.DoDbgLog("IdJingleSubstitution", "ChangeBlock", $"Block with name:{blockFileName} and type:{block.Type} can`t be edited", EVT_LOG_TYPE.EVT_ERROR);
                    return;
                }

                List<MediaElemPair> spotsData = new List<MediaElemPair>();
                List<IMediaElem> removedElems = new List<IMediaElem>();
                // The second pass repeats the same element and category walk, but matches against
                // the pooled candidates instead of querying.
                foreach (IMediaElem elem in block.Elements)
                {
                    if (elem.RemoteCmd == 0)
                        continue;

                    List<AttributeValue> categories = elem.Category;
                    if (categories == null)
                    {
                        categories = new List<AttributeValue>();
                        categories.Add(new AttributeValue());
                    }

                    foreach (AttributeValue category in categories)
                    {
                        List<IdJingleSubstSettings.ReplaceElementMap> foundCategoryMaps = settings.FindCategoryMaps(elem.Type, category.Name);
                        if (foundCategoryMaps.Count == 0)
                            continue;

                        // A candidate must share the element's RemoteCmd, have the type of some
                        // found map and carry a category named after some found map's new group.
                        // Type and group are each checked against any map, not as one pair.
                        var findElems = newElems.FindAll((IMediaElem mediaElem) => {
                            return mediaElem.RemoteCmd == elem.RemoteCmd &&
                            foundCategoryMaps.Exists(catMap => mediaElem.Type == catMap.NewElementType) &&
                            mediaElem.Category.Exists(attr =>
                            foundCategoryMaps.Exists(catMap => attr.Name == catMap.NewElementGroup));
                        });

                        // An element with several matching categories gets one pair or removal
                        // entry per category.
                        if (findElems.Count == 0)
                        {
                            if (!settings.LeaveChangedElement)
                                removedElems.Add(elem);
                        }
                        else
                            spotsData.Add(new MediaElemPair(elem, findElems));
                    }
                }

                // The edit is cancelled when no pair was formed and nothing is to be removed.
                if (spotsData.Count == 0 && removedElems.Count == 0)
                {
                    editableBlock.CancelEdit();
                    return;
                }

                DbgLog.DoDbgLog("IdJingleSubstitution", "ChangeBlock", $"Block info - name:{blockFileName}, type:{block.Type}", EVT_LOG_TYPE.EVT_UNKNOWN);

                // All swaps run before any removal.
                foreach (var spotSnd in spotsData)
                    spotSnd.Swap((IdJingleSubstSettings)settings);
                // Removals happen only after both loops have finished, so block.Elements is not
                // altered while they enumerate it.
                foreach (IMediaElem removeElem in removedElems)
                {
                    DbgLog.DoDbgLog("IdJingleSubstitution", "ChangeBlock", $"Remove element (DbId:{removeElem.DbId}, FileName:{removeElem.FileName}, Artist:{((removeElem.Artist != null && removeElem.Artist.Count > 0) ? removeElem.Artist[0].Name : "")}, Author:{((removeElem.Author != null && removeElem.Author.Count > 0) ? removeElem.Author[0].Name : "")})", EVT_LOG_TYPE.EVT_UNKNOWN);
                    editableBlock.RemoveElement(removeElem.IdInScheduleBlock);
                }
                editableBlock.EndEdit();
            }
            catch (Exception ex)
            {
                // Failures are logged as fatal, and CancelEdit is called only while IsEdit reports
                // the block as being edited.
                DbgLog.DoDbgLog("IdJingleSubstitution", "ChangeBlock", $"Modify block error:{ex.Message}. Block info - name:{blockFileName}, type:{block.Type}.", EVT_LOG_TYPE.EVT_FATAL);
                if (!editableBlock.IsEdit())
                    return;
                editableBlock.CancelEdit();
            }
        }

        public IActionDescription Info => this;

        /// <summary>
        /// Fresh arguments start with LeaveChangedElement true and no replace maps.
        /// </summary>
        public ICloneable CreateArgObject()
        {
            return new IdJingleSubstSettings();
        }
    }
}
