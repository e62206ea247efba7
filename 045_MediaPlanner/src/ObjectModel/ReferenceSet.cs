/*
 * Keeps an ordered, thread-safe list of values, each wrapped in a ReferenceItem that carries an
 * id, a display number and per-schedule position data. Removed wrappers are kept in a second list,
 * so callers can read what was deleted (RemovedItems) and what was created here (AddedItems,
 * marked by negative ids). A dictionary maps each item's Id to its current index, and every method
 * that shifts positions rewrites it through ReindexFrom. Schedule ids registered with AddParameter
 * carry a default PositionAttribute, and each later inserted item gets its own copy as a private
 * parameter. A snapshot of item hash codes lets IsItemsModified detect changes to order,
 * membership or ids.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using D3API.Common.Generic;
using Solrovan.Sys;
using MediaPlanner.Properties;
using Wintellect.PowerCollections;

namespace MediaPlanner.ObjectModel
{
    public class ReferenceSet<T> : IList<ReferenceSet<T>.ReferenceItem>
    {
        /// <summary>
        /// Static, so all sets of the same T share one counter. It starts at -1, and ObjIdDecrement
        /// decrements before returning, so the first new id is -2, then -3, and so on.
        /// </summary>
        private static int newObjID = -1;
        /// <summary>
        /// Guards the shared counter so that decrementing and reading it in ObjIdDecrement happen
        /// as one step.
        /// </summary>
        private static readonly object newObjLock = new object();

        /// <summary>
        /// Current items in display order; idMapping indexes into this list.
        /// </summary>
        readonly ThreadSafeList<ReferenceItem> items;
        /// <summary>
        /// Items taken out by Remove, RemoveAt, Clear or the indexer setter. Eliminate skips this
        /// list, and Insert takes an item back out when it is re-added.
        /// </summary>
        readonly ThreadSafeList<ReferenceItem> removedItems;
        /// <summary>
        /// Registering a schedule twice leaves two entries, and the second AddPrivateParam during
        /// Insert then logs and returns false.
        /// </summary>
        ThreadSafeList<int> parameters; //id of the parameters available for each reference.
        ConcurrentDictionary<int, PositionAttribute> parametersDefaultValues;
        /// <summary>
        /// Holds only ids of items currently in `items`; callers drop the old id before ReindexFrom
        /// rewrites positions.
        /// </summary>
        ConcurrentDictionary<int, int> idMapping = new ConcurrentDictionary<int, int>(); //mapping from reference id to index in collection
        /// <summary>
        /// Filled by UpdateItemsDefaultState; since GetHashCode returns Id, these are the item ids
        /// in list order.
        /// </summary>
        private readonly List<int> _defaultItemsHashCodes = new List<int>();
        public ReferenceSet()
        {
            items = new ThreadSafeList<ReferenceItem>();
            removedItems = new ThreadSafeList<ReferenceItem>();
            parameters = new ThreadSafeList<int>();
            parametersDefaultValues = new ConcurrentDictionary<int, PositionAttribute>();
        }

        public IEnumerable<T> Items { get { return Algorithms.Convert(items, ReferenceItem.GetItem); } }
        public IEnumerable<T> RemovedValues { get { return Algorithms.Convert(removedItems, ReferenceItem.GetItem); } }
        /// <summary>
        /// Negative ids are the ones handed out by ObjIdDecrement when Insert or Change creates a
        /// wrapper.
        /// </summary>
        public IEnumerable<ReferenceItem> AddedItems { get { return items.Where(item => item.Id < 0); } }
        public IEnumerable<ReferenceItem> RemovedItems { get { return removedItems; } }
        public int RemovedItemsCount { get { return removedItems.Count; } }

        public void ClearRemovedItems()
        {
            removedItems.Clear();
        }

        /// <summary>
        /// Drops only the removed entries that match the predicate; the rest stay reported as
        /// removed.
        /// </summary>
        public void ClearRemovedItems(Predicate<ReferenceItem> match)
        {
            removedItems.RemoveAll(match);
        }

        /// <summary>
        /// Only items inserted after this call get the schedule; existing items are not changed. A
        /// repeated schedule id overwrites its stored default.
        /// </summary>
        public void AddParameter(int schedule)
        {
            parameters.Add(schedule);
            parametersDefaultValues[schedule] = new PositionAttribute();
        }

        /// <summary>
        /// The given instance is kept as a template; Insert and the indexer setter copy it for each
        /// item, so items do not share it.
        /// </summary>
        public void AddParameter(int schedule, PositionAttribute value)
        {
            parameters.Add(schedule);
            parametersDefaultValues[schedule] = value;
        }

        public ReferenceItem FindReference(Predicate<ReferenceItem> p)
        {
            return items.Find(p);
        }

        public List<ReferenceItem> FindAll(Predicate<ReferenceItem> p)
        {
            return items.FindAll(p);
        }

        public bool Exists(Predicate<ReferenceItem> p)
        {
            return items.Exists(p);
        }

        /// <summary>
        /// Appends through Insert, so the item gets the registered schedule defaults and leaves the
        /// removed list.
        /// </summary>
        public void Add(ReferenceItem item)
        {
            Insert(Count, item);
        }

        /// <summary>
        /// All current items become removed items, and the id map is emptied to match the empty
        /// list.
        /// </summary>
        public void Clear()
        {
            removedItems.AddRange(items);
            items.Clear();
            idMapping.Clear();
        }

        /// <summary>
        /// Membership is decided by Id through the map, not by reference, so another wrapper with
        /// the same id counts as contained.
        /// </summary>
        public bool Contains(ReferenceItem item)
        {
            return Contains(item.Id);
        }

        public bool Contains(int itemId)
        {
            return idMapping.ContainsKey(itemId);
        }

        public void CopyTo(ReferenceItem[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(ReferenceItem item)
        {
            // Locates the item by Id via the map; RemoveAt then records it as removed.
            int index = IndexOfId(item.Id);
            if (index >= 0)
            {
                RemoveAt(index);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Удаляет элемент, не занося его в список удалённых
        /// </summary>
        public bool Eliminate(ReferenceItem item)
        {
            // Same steps as RemoveAt without the removed-list entry: the map entry goes first, and
            // ReindexFrom then shifts every later item's index down by one.
            int index = IndexOfId(item.Id);
            if (index >= 0)
            {
                int indexRemoved;
                idMapping.TryRemove(item.Id, out indexRemoved);
                items.RemoveAt(index);
                ReindexFrom(index);
                return true;
            }
            return false;
        }

        public IEnumerator<ReferenceItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        /// <summary>
        /// Returns the highest Number plus one, e.g. numbers 1, 4, 2 give 5; an empty set gives 1.
        /// </summary>
        public int GetNewNumber()
        {
            var no = 0;
            foreach (ReferenceItem ri in items)
            {
                no = Math.Max(ri.Number, no);
            }
            no++;
            return no;
        }

        /// <summary>
        /// Rewrites Number as 1..n in list order; Swap uses it so numbers follow the new order.
        /// </summary>
        private void ReNumbered()
        {
            var no = 1;

            foreach (ReferenceItem ri in items)
            {
                ri.Number = no++;
            }
        }

        /// <summary>
        /// Linear search by Value.Equals, returning the first matching wrapper or null.
        /// </summary>
        private static ReferenceItem Find(IEnumerable<ReferenceItem> seq, T item)
        {
            foreach (ReferenceItem riElem in seq)
            {
                if (riElem.Value.Equals(item))
                {
                    return riElem;
                }
            }
            return null;
        }

        private int ObjIdDecrement()
        {
            lock (newObjLock)
            {
                return newObjID = newObjID - 1;
            }
        }
        public int IndexOf(ReferenceItem item)
        {
            // List IndexOf uses ReferenceItem.Equals, so a different wrapper with the same
            // positive id is found too.
            return items.IndexOf(item);
        }

        public int IndexOf(Predicate<ReferenceItem> predicate)
        {
            for (int i = 0; i < Count; i++)
            {
                if (predicate(items[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        public void Add(int? block_id, TimeSpan? block_time, T item)
        {
            Insert(Count, block_id, block_time, item);
        }

        public void Insert(int index, int? block_id, TimeSpan? block_time, T item)
        {
            // If the value was removed earlier, its old wrapper is reused with its id, number and
            // private parameters, and the given block data is ignored. Otherwise a new wrapper
            // gets the next negative id and number GetNewNumber(), e.g. 4 when numbers 1..3 exist.
            ReferenceItem riElem = Find(removedItems, item);
            ReferenceItem riElemNew = riElem ?? new ReferenceItem(item, ObjIdDecrement(), block_id, block_time, GetNewNumber());
            Insert(index, riElemNew);
        }

        public void Change(int index, int? block_id, TimeSpan? block_time, T item)
        {
            // Always makes a new wrapper with a new negative id. The old item is not added to the
            // removed list, and the id map drops the old id and maps the new one to this slot.
            ReferenceItem riElem = new ReferenceItem(item, ObjIdDecrement(), block_id, block_time, GetNewNumber());
            int indexRemoved;
            idMapping.TryRemove(items[index].Id, out indexRemoved);
            items[index] = riElem;
            idMapping[riElem.Id] = index;
        }

        /// <summary>
        /// A new item is inserted, the map is rebuilt from `index` onward, it gets a copy of each
        /// registered schedule default, and it leaves the removed list. An item already present
        /// (same instance or same positive id) replaces its existing slot instead; `index` is then
        /// ignored and the map stays valid because the id is the same.
        /// </summary>
        public void Insert(int index, ReferenceItem item)
        {
            if (!items.Contains(item))
            {
                items.Insert(index, item);
                ReindexFrom(index);
                foreach (var param in parameters)
                {
                    // Every schedule registered so far gets a copy of its default values;
                    // AddPrivateParam skips schedules already present.
                    item.AddPrivateParam(param, new PositionAttribute(parametersDefaultValues[param]));
                }

                removedItems.Remove(item);
            }
            else
            {
                int i = IndexOf(item);
                if (i >= 0 && i < items.Count)
                {
                    items[i] = item;
                }
            }
        }

        /// <summary>
        /// The item is removed first, so `index` counts positions in the shortened list, and an
        /// index past the end appends. E.g. [A,B,C] with Swap(0, C) gives [C,A,B], then the whole
        /// map is rebuilt and numbers become 1,2,3.
        /// </summary>
        public void Swap(int index, ReferenceItem item)
        {
            items.Remove(item);
            if (index < items.Count)
            {
                items.Insert(index, item);
            }
            else
            {
                items.Add(item);
            }
            ReindexFrom(0);
            ReNumbered();
        }

        /// <summary>
        /// Writes 1..n in list order into the schedule's private attribute when the item has one,
        /// else into PublicParams, which any other schedule without a private entry also reads.
        /// </summary>
        public void UpdateSortPositions(int schedule_id)
        {
            var index = 1;

            foreach (ReferenceItem item in items)
            {
                if (!item.ContainsPrivateParam(schedule_id))
                {
                    item.PublicParams.SortPosition = index++;
                }
                else
                {
                    item[schedule_id].SortPosition = index++;
                }
            }
        }

        /// <summary>
        /// Обновить элемент коллекции
        /// </summary>
        public bool Update(int itemId, ReferenceItem item)
        {
            // Only the id map changes: the old id is dropped and item.Id is pointed at the same
            // index; `items` is left as is. TryAdd does not overwrite an id that is already
            // mapped.
            int index = IndexOfId(itemId);
            if (index == -1) return false;

            int removed;
            if (!idMapping.TryRemove(itemId, out removed)) return false;

            idMapping.TryAdd(item.Id, index);
            return true;
        }

        /// <summary>
        /// Проверка является ли данный элемент в удаленных.
        /// </summary>
        public bool IsRemoved(ReferenceItem item)
        {
            // Uses Equals, so this matches by instance or by equal positive id.
            return removedItems.Contains(item);
        }

        public void RemoveAt(int index)
        {
            // The removed-list entry and the map entry are made before RemoveAt, while
            // items[index] still refers to the item. E.g. removing index 1 from [A,B,C] moves C's
            // map entry from 2 to 1.
            int indexRemoved;
            removedItems.Add(items[index]);
            idMapping.TryRemove(items[index].Id, out indexRemoved);
            items.RemoveAt(index);
            ReindexFrom(index);
        }

        /// <summary>
        /// Rewrites map entries for positions index..end only. Entries before index are unaffected
        /// by an insert or remove at index, and stale ids are not removed here.
        /// </summary>
        private void ReindexFrom(int index)
        {
            for (int j = index; j < items.Count; j++)
            {
                idMapping[items[j].Id] = j;
            }
        }

        public ReferenceItem this[int index]
        {
            get
            {
                return items[index];
            }
            set
            {
                // A value equal to the current item (same instance or same positive id) changes
                // nothing, and the stored wrapper is not replaced. Otherwise the old item is
                // recorded as removed, and the new one gets schedule defaults, leaves the removed
                // list and takes over the slot in the map.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                int indexRemoved;
                if (!this[index].Equals(value))
                {
                    removedItems.Add(items[index]);
                    foreach (int param in parameters)
                    {
                        value.AddPrivateParam(param, new PositionAttribute(parametersDefaultValues[param]));
                    }
                    removedItems.Remove(value);
                    idMapping.TryRemove(items[index].Id, out indexRemoved);
                    items[index] = value;
                    idMapping[value.Id] = index;
                }
            }
        }

        /// <summary>
        /// Listed items move to the ends and the others keep their relative order in between. E.g.
        /// [A,B,C,D] with left [C] and right [A] gives [C,B,D,A]. Numbers are not changed.
        /// </summary>
        public void ManualSort(List<ReferenceItem> leftItems, List<ReferenceItem> rightItems)
        {
            items.RemoveAll(item => leftItems.Contains(item) || rightItems.Contains(item));
            items.InsertRange(0, leftItems);
            items.AddRange(rightItems);
            ReindexFrom(0);
        }

        public void Sort(Comparison<ReferenceItem> comparison)
        {
            // The map is rebuilt for all positions after sorting; Number stays as it was.
            items.Sort(comparison);
            ReindexFrom(0);
        }

        public void Sort(IComparer<ReferenceItem> comparer)
        {
            items.Sort(comparer);
            ReindexFrom(0);
        }

        public ReferenceItem GetById(int id)
        {
            int index;
            // Constant-time lookup through the id map; an unknown id returns null.
            if (idMapping.TryGetValue(id, out index))
            {
                return items[index];
            }
            return null;
        }

        public int IndexOfId(int id)
        {
            int index;
            if (idMapping.TryGetValue(id, out index))
            {
                return index;
            }
            return -1;
        }

        public void UpdateItemsDefaultState()
        {
            // Takes the baseline that IsItemsModified compares against: the ids in current order.
            _defaultItemsHashCodes.Clear();
            items.ForEach(x => _defaultItemsHashCodes.Add(x.GetHashCode()));
        }

        /// <summary>
        /// Reports a change when the count differs or any position holds another id, e.g. a reorder
        /// or a replacement. Edits to Value, Number or parameters keep the id and are not detected.
        /// </summary>
        public bool IsItemsModified()
        {
            if (_defaultItemsHashCodes.Count != items.Count)
            {
                return true;
            }
            for (int index = 0; index < items.Count; index++)
            {
                if (items[index].GetHashCode() != _defaultItemsHashCodes[index])
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Wraps one value with its id, block data, display Number, shared PublicParams and
        /// per-schedule private attributes; CompareTo orders items by Number.
        /// </summary>
        public class ReferenceItem : IComparable<ReferenceItem>
        {
            public ReferenceItem()
            {

            }

            /// <summary>
            /// Uses the given id as is; ReferenceSet passes ids from ObjIdDecrement.
            /// </summary>
            public ReferenceItem(T item, int id, int? block_id, TimeSpan? block_time, int number)
            {
                Value = item;
                Id = id;
                BlockId = block_id;
                BlockTime = block_time;
                Number = number;
            }
            public ReferenceItem(T item, int? block_id, TimeSpan? block_time, int number)
            {
                Value = item;
                // Decrements the same static counter that ObjIdDecrement uses.
                Id = newObjID = newObjID - 1;
                BlockId = block_id;
                BlockTime = block_time;
                Number = number;
            }

            public int Id;
            public int? BlockId;
            public TimeSpan? BlockTime;
            /// <summary>
            /// Display number; CompareTo orders by it, GetNewNumber and ReNumbered assign it.
            /// </summary>
            public int Number;
            public int Version;
            public int PhId;
            /// <summary>
            /// Fallback attribute for every schedule that has no private entry, as used by the
            /// indexer and UpdateSortPositions.
            /// </summary>
            public PositionAttribute PublicParams = new PositionAttribute();
            public T Value;

            /// <summary>
            /// Schedule id to attribute; entries are added only after Check accepts the schedule.
            /// </summary>
            ConcurrentDictionary<int, PositionAttribute> privateParameters = new ConcurrentDictionary<int, PositionAttribute>();

            public IEnumerable<int> PrivateParameters
            {
                get { return privateParameters.Keys; }
            }

            public PositionAttribute this[int schedule]
            {
                // Returns the private attribute for the schedule, or the shared PublicParams.
                // Check runs only for its log entry; its result does not change what is returned.
                get
                {
                    PositionAttribute attr;
                    if (!privateParameters.TryGetValue(schedule, out attr))
                    {
                        attr = PublicParams;
                    }
                    Check(schedule);
                    return attr;
                }
            }

            /// <summary>
            /// Returns false, with an error logged, when the schedule is already present or when
            /// Check rejects it. Since Check needs a Phonogram value, any other value type is
            /// always rejected.
            /// </summary>
            public bool AddPrivateParam(int schedule, PositionAttribute attr)
            {
                if (ContainsPrivateParam(schedule))
                {
                    DebugLog.DoDbgLog("MEDIA_PLANNER", "MSG", string.Format("Schedule {0} alredy exists", schedule), EVT_LOG_TYPE._ELT_ERROR);
                    return false;
                }
                if (!Check(schedule)) return false;
                privateParameters.TryAdd(schedule, attr);
                return true;
            }

            public void RemovePrivateParam(int schedule)
            {
                // Absent schedules are ignored.
                if (!ContainsPrivateParam(schedule))
                {
                    return;
                }
                PositionAttribute attr;
                privateParameters.TryRemove(schedule, out attr);
            }

            public bool ContainsPrivateParam(int schedule)
            {
                return privateParameters.ContainsKey(schedule);
            }

            public static int GetId(ReferenceItem item)
            {
                return item.Id;
            }

            public static int GetNumber(ReferenceItem item)
            {
                return item.Number;
            }

            /// <summary>
            /// Used as the selector for Algorithms.Convert in Items and RemovedValues.
            /// </summary>
            public static T GetItem(ReferenceItem item)
            {
                return item.Value;
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(this, obj))
                    return true;

                // Ids of zero or below match only the same instance. E.g. two wrappers with Id 5
                // are equal; two with Id -3 are not.
                if (Id > 0 && ((ReferenceItem)obj).Id > 0 && Id == ((ReferenceItem)obj).Id)
                    return true;
                
                return false;
            }

            public override int GetHashCode()
            {
                // Matches Equals: equal items have the same instance or the same id.
                // IsItemsModified relies on this value being the id.
                return Id;
            }

            public int CompareTo(ReferenceItem other)
            {
                return Number.CompareTo(other.Number);
            }

            private bool Check(int schedule)
            {
                // Values that are not a Phonogram never pass.
                var phonogram = Value as Phonogram;
                if (phonogram == null) return false;

                if (phonogram.MediaPlan.PlanType == MediaPlanType.Local)
                {
                    // A local plan may only take data for the schedule it is bound to. If the
                    // plan has no schedule, anything is accepted.
                    if (phonogram.MediaPlan.Schedule != null && phonogram.MediaPlan.Schedule.Id != schedule)
                    {
                        DebugLog.DoDbgLog("MEDIA_PLANNER", "MSG", string.Format("Mediaplan {0} contains other schedule (scheduleId:{1}) data", phonogram.MediaPlan.Name, schedule), EVT_LOG_TYPE._ELT_ERROR);
                        return false;
                    }
                }
                else
                {
                    // Non-local plans accept schedule -1 and any schedule when the plan has no
                    // network; otherwise the schedule must be among the plan's ScheduleItems.
                    if (schedule != -1 && phonogram.MediaPlan.Network != null && !phonogram.MediaPlan.ScheduleItems.Exists(testSched => testSched.Id == schedule))
                    {
                        DebugLog.DoDbgLog("MEDIA_PLANNER", "MSG", string.Format("Mediaplan {0} contains other schedule (scheduleId:{1}) data", phonogram.MediaPlan.Name, schedule), EVT_LOG_TYPE._ELT_ERROR);
                        return false;
                    }
                }
                return true;
            }
        }
    }
}
