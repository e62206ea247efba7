/*
 * A matrix that keeps no rows. Each row write is stamped with the current time, published to
 * change listeners through the base matrix, then wiped, leaving only the column definitions.
 * Single-cell writes are refused with false.
 */
using System;
using System.Collections.Generic;
using StateTree.StateTreeSpace;

namespace StateTree.StateTreeSpace
{
    public class StateTreeLog : StateTreeMatrix, IStateTreeLog
    {
        /// <summary>
        /// Name of the Long column that holds DateTime.Now.Ticks, in local time, for each written
        /// row.
        /// </summary>
        private string creationTimeColumn = "creation_time_ticks";

        public StateTreeLog(string name) : base(name)
        { }
        public StateTreeLog(string name, IStateTreeSpace parent) : base(name, parent)
        { }

        public override string ID
        {
            get { return id; }
            set
            {
                if (((IStateTreeFinder)Parent).Find(value, StateTreeNodeType.NodeLog) != null) return;
                if (string.IsNullOrEmpty(value)) return;
                string prevKay = id;
                id = value;
                OnRename(prevKay, this);
            }
        }

        public override StateTreeNodeType NodeType
        {
            get { return StateTreeNodeType.NodeLog; }
        }

        public override bool SetValue(string col, string row, object value)
        {
            return false;
        }

        public override bool SetValue(string row, Dictionary<string, object> values)
        {
            // The timestamp goes into a copy, so the caller's dictionary stays as it was.
            values = new Dictionary<string, object>(values, values.Comparer) { [creationTimeColumn] = DateTime.Now.Ticks };

            // The base call raises the change event while the row is still stored, so listeners
            // can read it; the clearing that follows leaves the log empty again.
            bool result = base.SetValue(row, values);

            // clear all values, saving only columns
            foreach (Column col in ColumnsList)
            {
                col.Values.Clear();
            }

            return result;
        }

        /// <summary>
        /// On a log with no columns yet, the timestamp column is added before the requested one, so
        /// it becomes column 0, which Keys and KeyExists read. Passing the timestamp's own name
        /// adds nothing more, since the base ignores duplicates.
        /// </summary>
        public override void AddColumn(string name, StateTreeVariableType columnType)
        {
            Column col = FindColumn(creationTimeColumn);

            if (null == col)
            {
                base.AddColumn(creationTimeColumn, StateTreeVariableType.Long);
            }
            
            base.AddColumn(name, columnType);
        }

    }
}
