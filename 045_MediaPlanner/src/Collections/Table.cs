/*
 * A grid of values indexed by a row and a column, where every row and column pair holds one entry,
 * starting as default(V). Adding a row or column creates its pairs against all existing columns or
 * rows, and removing one deletes its pairs. ColumnAdded fires after a new column's pairs exist.
 * Each removal fires ValueRemoved once per deleted value, and RemoveColumn then also fires
 * ColumnRemoved. Adding or removing a row raises no row event.
 */
using System;
using System.Collections.Generic;
using Wintellect.PowerCollections;

namespace MediaPlanner.Collections
{
    public delegate void ItemEventHandler<T>(object sender, ItemEventArgs<T> e);

    public class Table<R, C, V>
    {
        readonly HashSet<R> rows;
        readonly HashSet<C> columns;
        /// <summary>
        /// Holds exactly RowCount times ColumnCount entries; with 3 rows and 2 columns there are 6,
        /// and adding a column adds 3 more.
        /// </summary>
        readonly Dictionary<Pair<R, C>, V> values;

        public Table()
        {
            this.rows = new HashSet<R>();
            this.columns = new HashSet<C>();
            this.values = new Dictionary<Pair<R, C>, V>();
        }

        public event ItemEventHandler<C> ColumnAdded, ColumnRemoved;
        public event ItemEventHandler<V> ValueRemoved;

        public int RowCount { get { return this.rows.Count; } }

        public IEnumerable<R> Rows
        {
            get { return this.rows; }
        }

        public int ColumnCount
        {
            get { return this.columns.Count; }
        }

        public IEnumerable<C> Columns
        {
            get { return this.columns; }
        }

        public void AddRow(R row)
        {
            // A row already present is ignored, so Dictionary.Add never meets an existing pair
            // here.
            if (this.rows.Add(row))
            {
                foreach (C column in this.columns)
                {
                    this.values.Add(new Pair<R, C>(row, column), default(V));
                }
            }
        }

        public void AddColumn(C column)
        {
            if(this.columns.Add(column))
            {
                foreach (R row in this.rows)
                {
                    this.values.Add(new Pair<R, C>(row, column), default(V));
                }

                this.RaiseColumnAddedEvent(new ItemEventArgs<C>(column));
            }
        }

        public bool ContainsColumn(C column)
        {
            return this.columns.Contains(column);
        }

        public bool RemoveColumn(C column)
        {
            if (this.columns.Remove(column))
            {
                // Filter runs over a copied key list because the loop below removes from values,
                // which would break an enumerator over the live key collection.
                IEnumerable<Pair<R, C>> removedIndexes = ListUtils.Filter(
                    new List<Pair<R, C>>(this.values.Keys),
                    index => index.Second.Equals(column));

                foreach (Pair<R, C> index in removedIndexes)
                {
                    V removedValue = this.values[index];
                    this.values.Remove(index);
                    // Listeners receive the value after its entry is already gone, one event per
                    // row.
                    this.RaiseValueRemovedEvent(new ItemEventArgs<V>(removedValue));
                }

                this.RaiseColumnRemovedEvent(new ItemEventArgs<C>(column));
                return true;
            }
            
            return false;
        }

        public bool RemoveRow(R row)
        {
            if(this.rows.Remove(row))
            {
                IEnumerable<Pair<R, C>> removedIndexes = ListUtils.Filter(
                    new List<Pair<R, C>>(this.values.Keys),
                    index => index.First.Equals(row));

                foreach (Pair<R, C> index in removedIndexes)
                {
                    V removedValue = this.values[index];
                    this.values.Remove(index);
                    this.RaiseValueRemovedEvent(new ItemEventArgs<V>(removedValue));
                }
                
                return true;
            }

            return false;
        }

        public V this[R row, C column]
        {
            get
            {
                if (this.rows.Contains(row) && this.columns.Contains(column))
                    return this.values[Index(row, column)];

                // Reading an unknown row or column throws, while the setter below silently ignores
                // one.
                throw new ArgumentException("There is no such column or row in the table");
            }

            set
            {
                if (this.rows.Contains(row) && this.columns.Contains(column))
                    this.values[Index(row, column)] = value;
            }
        }

        private Pair<R, C> Index(R row, C column)
        {
            // Scans every key to return the stored pair, so each indexer access costs time
            // proportional to the table's entry count.
            foreach (Pair<R, C> index in this.values.Keys)
            {
                if (index.First.Equals(row) && index.Second.Equals(column))
                    return index;
            }

            // Reached only when no pair matches, which the contains checks in the indexer rule out
            // while every pair exists.
            return new Pair<R,C>();
        }

        void RaiseColumnAddedEvent(ItemEventArgs<C> args)
        {
            // An event with no subscribers is null, so each Raise method checks before invoking.
            if (this.ColumnAdded != null)
                this.ColumnAdded(this, args);
        }

        void RaiseColumnRemovedEvent(ItemEventArgs<C> args)
        {
            if (this.ColumnRemoved != null)
                this.ColumnRemoved(this, args);
        }

        void RaiseValueRemovedEvent(ItemEventArgs<V> args)
        {
            if (this.ValueRemoved != null)
                this.ValueRemoved(this, args);
        }
    }
}
