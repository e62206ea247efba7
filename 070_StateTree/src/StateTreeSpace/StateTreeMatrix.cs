/*
 * Holds a table of typed columns whose cells are tree values keyed by row name, stored column by
 * column rather than row by row. Structural changes set changeEventType and raise OnObjectChanged
 * so listeners can read ChangeEventType during the event. They then reset it to None, except the
 * row-dictionary write, which leaves it set. Single-cell writes raise no matrix event but go
 * through the cell's own Value setter. A row exists only as matching keys across columns, so it
 * can be present in some columns and absent from others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StateTree.StateTreeSpace;
using D3API.Common.Generic;

namespace StateTree.StateTreeSpace
{
    public class StateTreeMatrix : StateTreeChange, IStateTreeMatrix, IStateTreeMatrixChange
    {
        /// <summary>
        /// One column: its name, its declared type, and the list of its cells, where each cell's
        /// Key is the row name.
        /// </summary>
        protected class Column
        {
            public string Name;
            public StateTreeVariableType ColumnType;
            public List<IStateTreeValue> Values = new List<IStateTreeValue>();

            public Column()
            {
            }

            public Column(string name, StateTreeVariableType columnType)
            {
                Name = name;
                ColumnType = columnType;
            }
        }

        protected string id = string.Empty;
        protected ThreadSafeList<Column> ColumnsList = new ThreadSafeList<Column>();
        protected IStateTreeNode Parent;
        /// <summary>
        /// The kind of change being announced. It is meaningful while OnObjectChanged runs, and it
        /// stays set after the row-dictionary SetValue because that method does not reset it.
        /// </summary>
        protected MatrixChangeEventType changeEventType = MatrixChangeEventType.None;

        protected Column FindColumn(string name)
        {
            return ColumnsList.FirstOrDefault(x => x.Name == name);
        }

        /// <summary>
        /// Returns null for an index at or past the end.
        /// </summary>
        protected Column GetColumn(int colIndex)
        {
            if (colIndex >= ColumnsList.Count) return null;
            return ColumnsList[colIndex];
        }

        protected IStateTreeValue FindValue(Column column, string row)
        {
            return column.Values.FirstOrDefault(x => x.Key == row);
        }

        public StateTreeMatrix(string name)
        {
            id = name;
        }

        public StateTreeMatrix(string name, IStateTreeSpace parent)
        {
            id = name;
            this.Parent = parent;
        }

        /// <summary>
        /// A rename is refused silently when the parent already finds a matrix of that name or when
        /// the value is empty; otherwise OnRename receives the old name.
        /// </summary>
        public virtual string ID
        {
            get { return id; }
            set
            {
                if (((IStateTreeFinder)Parent).Find(value, StateTreeNodeType.NodeMatrix) != null) return;
                if (string.IsNullOrEmpty(value)) return;
                string prevKay = id;
                id = value;
                OnRename(prevKay, this);
            }
        }

        /// <summary>
        /// Joins the IDs of the ancestors with a backslash, root first, leaving out this matrix's
        /// own ID. A matrix under space b, under root a, gives a\b; with no parent the result is
        /// empty.
        /// </summary>
        public virtual string Path
        {
            get
            {
                IStateTreeNode node = this.ParentNode;
                List<string> parts = new List<string>();
                while (null != node)
                {
                    parts.Insert(0, node.ID);
                    node = node.ParentNode;
                }

                if (parts.Count <= 0) return string.Empty;
                return string.Join(@"\", parts.ToArray());
            }
        }

        public virtual StateTreeNodeType NodeType
        {
            get { return StateTreeNodeType.NodeMatrix; }
        }

        public virtual IStateTreeNode ParentNode
        {
            get { return this.Parent; }
            set { this.Parent = value; }
        }

        /// <summary>
        /// Returns null for every input: container kinds are rejected at once, and the path check
        /// only adds another null exit.
        /// </summary>
        public virtual IStateTreeNode Find(string path, StateTreeNodeType nodeType)
        {
            switch (nodeType)
            {
                case StateTreeNodeType.NodeNamespace:
                case StateTreeNodeType.NodeObject:
                case StateTreeNodeType.NodeMatrix:
                case StateTreeNodeType.NodeLog:
                    return null;
            }

            PathManager pm = new PathManager(path);
            if (0 == pm.DeepItemsCount) return null;

            return null;
        }

        public virtual object Tag { get; set; }

        public virtual System.Collections.IEnumerable Columns
        {
            get
            {
                List<KeyValuePair<string, StateTreeVariableType>> list = new List<KeyValuePair<string, StateTreeVariableType>>();
                foreach (Column column in ColumnsList)
                {
                    list.Add(new KeyValuePair<string, StateTreeVariableType>(column.Name, column.ColumnType));
                }
                return list;
            }
        }

        /// <summary>
        /// Row keys are read from the first column only, so a row whose cells exist only in later
        /// columns is not listed.
        /// </summary>
        public virtual System.Collections.IEnumerable Keys
        {
            get
            {
                List<string> list = new List<string>();
                if (ColumnsList.Count == 0) return list;
                if (ColumnsList[0].Values.Count == 0) return list;
                foreach (IStateTreeValue treeValue in ColumnsList[0].Values)
                {
                    list.Add(treeValue.ID);
                }

                return list;
            }
        }

        /// <summary>
        /// Groups cells by row key across all columns, in column order. With columns A and B where
        /// only A has row r2, r2 maps to a single cell.
        /// </summary>
        public virtual Dictionary<string, List<IStateTreeValue>> MatrixValues
        {
            get
            {
                Dictionary<string, List<IStateTreeValue>> list = new Dictionary<string, List<IStateTreeValue>>();
                if (ColumnsList.Count == 0) return list;
                foreach (Column column in ColumnsList)
                {
                    if (column.Values.Count == 0) continue;
                    foreach (IStateTreeValue value in column.Values)
                    {
                        if (false == list.ContainsKey(value.Key)) list.Add(value.Key, new List<IStateTreeValue>());
                        list[value.Key].Add(value);
                    }
                }

                return list;
            }
        }

        /// <summary>
        /// Adding a name that already exists does nothing and raises no event, even when the
        /// requested type differs.
        /// </summary>
        public virtual void AddColumn(string name, StateTreeVariableType columnType)
        {
            Column col = FindColumn(name);
            
            if (col != null) return;

            col = new Column(name, columnType);

            ColumnsList.Add(col);
            changeEventType = MatrixChangeEventType.CreateColumn;
            OnObjectChanged(this);
            ResetChangeEvent();
        }

        /// <summary>
        /// Returns false when the column is missing. Otherwise it creates the cell if needed and
        /// stores the value through the Value setter, which raises the cell's own change event when
        /// the reference changes. No matrix event is raised, and the cell's type is overwritten
        /// with the column type on every call.
        /// </summary>
        public virtual bool SetValue(string col, string row, object value)
        {
            Column column = FindColumn(col);
            if (column == null) return false;

            IStateTreeValue treeValue = FindValue(column, row);
            
            if (treeValue == null)
            {
                treeValue = new StateTreeValue(row, (IStateTreeNode)this);
                column.Values.Add(treeValue);
            }

            // Tag carries the column name so a cell can be traced back to its column.
            treeValue.Tag = col;
            treeValue.Value = value;
            treeValue.ValueType = column.ColumnType;
            return true;
        }

        /// <summary>
        /// The dictionary's keys that name no column are ignored. The event type reflects the last
        /// column touched, and the method returns true.
        /// </summary>
        public virtual bool SetValue(string row, Dictionary<string, object> values)
        {
            // Example: columns A and B, values {A:1, C:2}, new row r1. A gets a cell for r1 and
            // the event becomes InsertRow, B is skipped, and C names no column, so it is dropped.
            for (int colIndex = 0; colIndex < ColumnsList.Count; colIndex++)
            {
                Column column = ColumnsList[colIndex];
                if (values.ContainsKey(column.Name))
                {
                    IStateTreeValue treeValue = FindValue(column, row);

                    // Existing cells are updated softly, without their own value-changed event, so
                    // the single OnObjectChanged below stands for the whole row.
                    if (null == treeValue)
                    {
                        treeValue = new StateTreeValue(row, values[column.Name], (IStateTreeNode)this);
                        treeValue.Tag = column.Name;
                        column.Values.Add(treeValue);
                        changeEventType = MatrixChangeEventType.InsertRow;
                    }
                    else
                    {
                        ((StateTreeValue)treeValue).UpdateValueSoftly(values[column.Name]);
                        changeEventType = MatrixChangeEventType.UpdateRow;
                    }
                }
            }
			
            // Tag on the matrix names the row just written, so listeners can tell which row the
            // event concerns. The event fires even when no key matched, carrying whatever event
            // type was last set.
            Tag = row;
            OnObjectChanged(this);
            return true;
        }

        public virtual object GetValue(string col, string row)
        {
            Column column = FindColumn(col);
            if (column == null) return null;
            IStateTreeValue treeValue = FindValue(column, row);
            if (treeValue == null) return null;
            return treeValue.Value;
        }

        public virtual StateTreeVariableType GetColumnType(string col)
        {
            Column column = FindColumn(col);
            if (column == null) return StateTreeVariableType.None;
            return column.ColumnType;
        }

        /// <summary>
        /// Checks only the first column, so it agrees with Keys but reports false for rows that
        /// lack a cell there.
        /// </summary>
        public virtual bool KeyExists(string key)
        {
            if (ColumnsList.Count == 0) return false;
            Column column = ColumnsList[0];
            IStateTreeValue exists = FindValue(column, key);

            return (exists != null);
        }

        /// <summary>
        /// Removes the row's cells from every column, matched by ID. The RemoveRow event fires even
        /// when the key was absent.
        /// </summary>
        public virtual void DeleteRow(string key)
        {
            foreach (Column column in ColumnsList)
            {
                column.Values.RemoveAll(delegate(IStateTreeValue treeVal) { return treeVal.ID == key; });
            }
            changeEventType = MatrixChangeEventType.RemoveRow;
            OnObjectChanged(this);
            ResetChangeEvent();
        }

        /// <summary>
        /// Keeps the column definitions and drops every cell.
        /// </summary>
        public virtual void ClearRows()
        {
            foreach (Column column in ColumnsList)
            {
                column.Values.Clear();
            }
            changeEventType = MatrixChangeEventType.ClearValues;
            OnObjectChanged(this);
            ResetChangeEvent();
        }

        /// <summary>
        /// Drops the columns and their cells together.
        /// </summary>
        public virtual void ClearAll()
        {
            ColumnsList.Clear();
            changeEventType = MatrixChangeEventType.RemoveColumns;
            OnObjectChanged(this);
            ResetChangeEvent();
        }

        public virtual MatrixChangeEventType ChangeEventType
        {
            get { return changeEventType; }
        }

        private void ResetChangeEvent()
        {
            changeEventType = MatrixChangeEventType.None;
        }
    }

}
