/*
 * A DataGridView bound to a BindingSource that keeps the current record selected across sorts,
 * filters rows by column values, and saves and restores those filters as bytes. When the binding
 * source's position changes, the handler stores the current item in key, and after a sort OnSorted
 * scans the list to move the position back to it. Every filter edit changes two shared
 * collections, the values for each property and the properties that also match blank cells, and
 * then UpdateFilters rebuilds the source's filter expression from both. The filter methods cast
 * DataSource to BindingSource, so they need one bound.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Data;
using Wintellect.PowerCollections;

namespace storm.controls
{
	public class DataGridViewEx : DataGridView
	{
		/// <summary>
		/// The item at the last valid position, or null when there is none; a DataRowView is stored
		/// as its DataRow, so a later sort can match the row by cell values.
		/// </summary>
		private object key;
		/// <summary>
		/// Filter values by property name: values of one property are joined with "or", properties
		/// with "and"; the false argument keeps one property from holding the same value twice.
		/// </summary>
		private MultiDictionary<string, object> filters = new MultiDictionary<string, object>(false);
		/// <summary>
		/// Properties whose empty cells also pass the filter; a null filter value is stored here
		/// rather than in filters.
		/// </summary>
		private Set<string> blanks = new Set<string>();
		private DataGridViewColumnSelector headerContextMenu = new DataGridViewColumnSelector();

		public DataGridViewEx()
		{
			// Double-buffered user painting, so repaints do not flicker.
			SetStyle(ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
			UpdateStyles();
			DefaultSortedColumn = string.Empty;
			DefaultSortedOrder = SortOrder.None;
		}

		public bool FilterSet => filters.Count != 0 || blanks.Count != 0;

		public string DefaultSortedColumn { get; set; }

		public SortOrder DefaultSortedOrder { get; set; }

		protected override void OnSorted(EventArgs e)
		{
			base.OnSorted(e);
			var source = DataSource as BindingSource;
			if (source == null)
			{
				return;
			}
			// Recorded so RestoreSortOrder can apply this sort again later.
			DefaultSortedColumn = SortedColumn.Name;
			DefaultSortedOrder = SortOrder;
			var position = 0;
			foreach (object item in source.List)
			{
				// Rows are compared cell by cell with Equals, so a row found again after a sort
				// matches even when a different DataRowView wraps it.
				if (item is DataRowView && key is DataRow)
				{
					var equal = true;
					var view = item as DataRowView;
					var _key = key as DataRow;
					// The cells of a deleted row cannot be read, so such a key is not compared.
					if (_key.RowState == DataRowState.Deleted)
						continue;
					for (int cell = 0; cell < view.Row.ItemArray.Length; cell++)
					{
						if (!view.Row[cell].Equals(_key[cell]))
						{
							equal = false;
                            break;
						}
					}
                    if (equal)
					{
						source.Position = position;
						return;
					}
				}
                // Other items match when they are equal to the stored key or the same object.
                if (item.Equals(key) || item == key)
				{
					source.Position = position;
					break;
				}
				position++;
			}
		}

		protected override void OnDataSourceChanged(EventArgs e)
		{
			base.OnDataSourceChanged(e);
			var source = DataSource as BindingSource;
			if (source != null)
				source.PositionChanged += DataGridViewEx_PositionChanged;
		}

		private void DataGridViewEx_PositionChanged(object sender, EventArgs e)
		{
			var bindingSource = (BindingSource)sender;
			// Position is -1 when the list is empty, which clears the key.
			if (bindingSource.Position >= 0)
			{
				key = bindingSource.Current;
				if (key is DataRowView)
				{
					key = ((DataRowView)key).Row;
				}
			}
			else
			{
				key = null;
			}
		}

		internal bool HasFilters(string property)
		{
			return filters.ContainsKey(property) || blanks.Contains(property);
		}

		internal bool HasFilter(string property, object value)
		{
			if (value == null)
			{
				return blanks.Contains(property);
			}
			// The indexer gives an empty collection for a property that has no values, so this
			// returns false instead of throwing.
			return filters[property].Contains(value);
		}

		internal void AddFilter(string property, object value)
		{
			if (value == null)
			{
				blanks.Add(property);
			}
			else
			{
				filters.Add(property, value);
			}
			UpdateFilters();
		}

		/// <summary>
		/// Replaces every value and blank mark of the property with this single one.
		/// </summary>
		internal void SetFilter(string property, object value)
		{
			filters.Remove(property);
			blanks.Remove(property);
			if (value == null)
			{
				blanks.Add(property);
			}
			else
			{
				filters.Add(property, value);
			}
			UpdateFilters();
		}

		internal void RemoveFilter(string property, object value)
		{
			if (value == null)
			{
				blanks.Remove(property);
			}
			else
			{
				filters.Remove(property, value);
			}
			UpdateFilters();
		}

		internal void RemoveFilters(string property)
		{
			filters.Remove(property);
			blanks.Remove(property);
			UpdateFilters();
		}

		/// <summary>
		/// For example, qty with values 3 and 5 plus a blank mark, and name with "a*", gives
		/// "(qty=3 or qty=5 or LEN(...)=0) and (name like 'a%')".
		/// </summary>
		internal void UpdateFilters()
		{
			var source = (BindingSource)DataSource;
			if (filters.Count == 0 && blanks.Count == 0)
			{
				// With nothing to filter, the source's filter is removed.
				source.Filter = null;
				source.RemoveFilter();
				return;
			}
			var allFilters = new List<string>();
			// The keys are merged with the blank marks so that a property with only a blank mark
			// still gets its own group.
			var propertys = new Set<string>(filters.Keys);
			propertys.AddMany(blanks);
			foreach (var property in propertys)
			{
				var subFilters = new List<string>();
				foreach (var value in filters[property])
				{
					var valueFilter = "";
					if (value is DateTime)
					{
						DateTime date = (DateTime)value;
						// The invariant format drops fractions of a second, so the match is a
						// one-second window: 10:00:00.7 matches from 10:00:00 up to but not
						// including 10:00:01.
						valueFilter = String.Format("{0} >= #{1}# AND {0} < #{2}#", property, date.ToString(DateTimeFormatInfo.InvariantInfo), date.AddSeconds(1).ToString(DateTimeFormatInfo.InvariantInfo));
					}
					else if (value is string)
					{
						// Values for userName match anywhere in the text, and other text must
						// match the whole pattern; in both, * becomes the % wildcard and single
						// quotes are doubled.
						if (property == "userName")
						{
                            valueFilter = $"{property} like '%{((string)value).Replace('*', '%').Replace("'", "''")}%'";
						}
						else
						{
                            valueFilter = $"{property} like '{((string)value).Replace('*', '%').Replace("'", "''")}'";
						}
					}
					else if (value is IFormattable)
					{
						var val = value as IFormattable;
						// Numbers are written in the invariant "g" format, so the decimal
						// separator is always a point.
						valueFilter = $"{property}={val.ToString("g", NumberFormatInfo.InvariantInfo)}";
					}
					else if (value is DateFilter)
					{
						var dateFilter = (DateFilter)value;
						valueFilter = $"{property} >= #{dateFilter.beginDate.ToString(DateTimeFormatInfo.InvariantInfo)}# AND {property} <= #{dateFilter.endDate.ToString(DateTimeFormatInfo.InvariantInfo)}#";
					}
					else if (value is RangeFilter)
					{
						var rangeFilter = (RangeFilter)value;
						valueFilter = $"{property} >= {rangeFilter.beginGap.ToString()} AND {property} <= {rangeFilter.endGap.ToString()}";
					}
					else if (value is ExternalStatusFilter)
                    {
						valueFilter = ((ExternalStatusFilter)value).GetSplitFilter(SplitType.OR);
                        // A status filter that yields no expression adds nothing to the group.
                        if (string.IsNullOrEmpty(valueFilter)) continue;
                    }
					else
					{
						valueFilter = $"{property}={value.ToString()}";
					}
					subFilters.Add(valueFilter);
				}
				if (blanks.Contains(property))
				{
					// Null becomes '' and other values become text, so both null and empty cells
					// have length zero.
					subFilters.Add(string.Format("LEN(ISNULL(CONVERT([{0}],'System.String'),''))=0", property));
				}
				var subFilter = string.Join(" or ", subFilters.ToArray());
				allFilters.Add("(" + subFilter + ")");
			}
			// If the binding source rejects the expression, it clears the filter instead of
			// throwing.
			try
			{
				source.Filter = string.Join(" and ", allFilters.ToArray());
			}
			catch
			{
 				source.Filter = null;
			}
		}

		public int GetFirstSelectedRowIndex()
		{
			if (SelectedRows.Count > 0)
				return SelectedRows[0].Index;
			return -1;
		}

		/// <summary>
		/// An index outside the rows, such as the -1 of a header hit, leaves no current cell.
		/// </summary>
		public void SelectRow(int rowIndex)
		{
			if (rowIndex >= 0 && rowIndex < RowCount)
			{
				Rows[rowIndex].Selected = true;
				// Setting CurrentCell to the first visible cell moves the grid's current row to
				// this row.
				CurrentCell = GetFirstVisibleCell(Rows[rowIndex]);
				return;
			}
			CurrentCell = null;
		}

		private DataGridViewCell GetFirstVisibleCell(DataGridViewRow row)
		{
			foreach (DataGridViewCell cell in row.Cells)
			{
				if (cell.Visible)
					return cell;
			}
			return null;
		}

		public void AddExternalFilter(string property, object value)
		{
			AddFilter(property, value);
		}

		public void RemoveExternalFilter(string property, object value)
		{
			RemoveFilter(property, value);
		}

		/// <summary>
		/// The property ends up with just this value, or with just the blank mark when the value is
		/// null.
		/// </summary>
		public void UpdateExternalFilters(string property, object value)
		{
			if (!HasFilters(property))
			{
				AddFilter(property, value);
				return;
			}
			if (value == null)
			{
				SetFilter(property, value);
				return;
			}
			// Assigning through the indexer replaces every value already held for the property.
			filters[property] = new[] { value };
			UpdateFilters();
		}

		public bool HasExternalFilters(string property)
		{
			return HasFilters(property);
		}

		/// <summary>
		/// Returns the whole collection of the property's values, not just one value.
		/// </summary>
		public object GetFilterValue(string property)
		{
			if (!filters.ContainsKey(property))
			{
				return null;
			}
			return filters[property];
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// A right click selects only the row under the pointer; a click on a header has row
			// index -1 and so clears the current cell.
			if (e.Button == MouseButtons.Right)
			{
				var hit = HitTest(e.X, e.Y);
				ClearSelection();
				SelectRow(hit.RowIndex);
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{       
				var hit = HitTest(e.X, e.Y);       
				// On a header, the column selector menu is shown and the grid's own handling is
				// skipped.
				if (hit.Type == DataGridViewHitTestType.ColumnHeader ||
					hit.Type == DataGridViewHitTestType.TopLeftHeader)
				{
					headerContextMenu.Show(this, e.X, e.Y);
				}
				else
				{
					base.OnMouseUp(e);
				}
			}
			else
			{
				base.OnMouseUp(e);
			}
		}

        public byte[] GetBinaryFromFilter()
        {
            byte[] data = null;
            // Returns null when no property has filter values; blank marks are never written to
            // the bytes.
            if (filters.Count == 0) return data;
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter serializer = new BinaryFormatter();
                serializer.Serialize(stream, filters);
                data = stream.ToArray();
            }
            return data;
        }

        public void SetFilterFromBinary(byte[] data)
        {
            // If reading fails, the exception is swallowed and the current filters stay in place;
            // blank marks are never changed here.
            using (MemoryStream stream = new MemoryStream(data))
            {
                BinaryFormatter serializer = new BinaryFormatter { Binder = new FilterBinder() };
                try
                {
                    filters = (MultiDictionary<string, object>)serializer.Deserialize(stream);
                    UpdateFilters();
                }
                catch (Exception)
                {
                }
            }
        }

        public void RestoreSortOrder()
        {
            // Nothing is restored until a sort has been recorded.
            if (DefaultSortedOrder == SortOrder.None || string.IsNullOrEmpty(DefaultSortedColumn))
            {
                return;
            }
            Sort(Columns[DefaultSortedColumn], DefaultSortedOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
        }

        /// <summary>
        /// Lets the stored filter bytes make only what GetBinaryFromFilter writes: the filter map and
        /// its collections, plain values (numbers, text, dates, enums) and this library's filters.
        /// </summary>
        private sealed class FilterBinder : SerializationBinder
        {
            /// <summary>
            /// The last entry is the generic type of the default string comparer, so the comparer
            /// stored inside the dictionary can be rebuilt.
            /// </summary>
            private static readonly Type[] collections = { typeof(MultiDictionary<,>), typeof(Dictionary<,>), typeof(List<>), typeof(KeyValuePair<,>), EqualityComparer<string>.Default.GetType().GetGenericTypeDefinition() };
            private static readonly Type[] values = { typeof(object), typeof(string), typeof(decimal), typeof(DateTime), typeof(TimeSpan), typeof(Guid), typeof(DateFilter), typeof(RangeFilter), typeof(ExternalStatusFilter) };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Names that cannot be resolved throw, and SetFilterFromBinary catches that.
                Type type = Type.GetType(typeName + ", " + assemblyName, true);
                if (!IsAllowed(type))
                    throw new SerializationException("Filter data holds a type that no filter uses: " + type);
                return type;
            }

            /// <summary>
            /// Allowed types are checked recursively: List&lt;DateFilter&gt; passes because both
            /// List&lt;&gt; and DateFilter are listed, but a dictionary whose value type is not
            /// listed fails.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsGenericType)
                    return Array.IndexOf(collections, type.GetGenericTypeDefinition()) >= 0 && Array.TrueForAll(type.GetGenericArguments(), IsAllowed);
                // Primitives and enums pass, and other types must appear in values.
                return type.IsPrimitive || type.IsEnum || Array.IndexOf(values, type) >= 0;
            }
        }
	}
}
