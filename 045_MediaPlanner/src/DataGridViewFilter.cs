using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

namespace MediaPlanner
{
	/// <summary>
	///     Provides live filtering in DataGridView
	/// </summary>
	public class DataGridViewFilter : Component
	{
		/// <summary>
		/// FilterMode is worked out from state: a live filterTable means FilterInput, otherwise the
		/// filtered flag decides between Filtered and Normal.
		/// </summary>
		public enum Mode
		{
			Normal,
			FilterInput,
			Filtered
		}

		private string originalFilter = "";
		private object originalDS;
		private DataGridView grid;
		private string originalDataMember;
		private bool filtered;
		private DataGridViewColumn[] originalColumns;
		private bool originalReadOnly;
		private DataGridViewSelectionMode originalSelectionMode;
		private DataTable filterTable;
		private string newFilter;
		private IBindingListView dataSource;
		private DataView newDS;
		private bool inProgress;
		private List<SortedDictionary<string, List<object>>> gridData;

		public DataGridViewFilter()
		{
		}

		public DataGridViewFilter(IContainer container)
		{
			container.Add(this);
		}

		/// <summary>
		///     Datagridview in which filtering will be handled
		/// </summary>
		public DataGridView Grid
		{
			get { return grid; }
			set { grid = value; }
		}

		/// <summary>
		///     Gets filtering mode
		/// </summary>
		public Mode FilterMode
		{
			get
			{
				if (filterTable != null)
				{
					return Mode.FilterInput;
				}
				else if (filtered)
				{
					return Mode.Filtered;
				}
				else
				{
					return Mode.Normal;
				}
			}
		}

		/// <summary>
		///     Switch to the next mode
		/// </summary>
		/// <remarks>
		///     This function depends on actual mode:
		///     <ul>
		///         <li> Normal can switch to FilterInput </li>
		///         <li> FilterInput to Filtered</li>
		///         <li> Filtered to Normal </li>
		///     </ul>
		/// </remarks>
		public void NextMode()
		{
			switch (FilterMode)
			{
				case Mode.Normal:
					InputFilter();
					break;
				case Mode.FilterInput:
					AcceptFilter();
					break;
				default:
					RemoveFilter();
					break;
			}
		}

		/// <summary>
		///     Initialize private fields, check preconditions
		/// </summary>
		private void Initialize()
		{
			if (grid == null)
			{
				throw new ArgumentNullException("grid", "Grid property isn't initialized");
			}
			object ds = grid.DataSource;
			// A list source such as a DataTable is unwrapped to its list, which must support both
			// filtering and typed properties.
			if (ds is IListSource)
			{
				ds = ((IListSource)ds).GetList();
			}
			if (!(ds is IBindingListView) || !(ds is ITypedList))
			{
				throw new ArgumentException("Grids's DataSource is not IBindingListView or ITypedList");
			}
			dataSource = ds as IBindingListView;
		}

		/// <summary>
		///     Entering in in InputFilter mode
		/// </summary>
		/// <remarks>
		///     Here will be done:
		///     Saving original data
		///     Replacing filter datasource with new datasource of filter table,
		///     with first row with combobox in each column
		/// </remarks>
		private void InputFilter()
		{
			inProgress = true;
			Initialize();
			originalDS = grid.DataSource;
			originalDataMember = grid.DataMember;
			// Clones are stored by DisplayIndex, so combo column i matches original column i in
			// on-screen order.
			originalColumns = new DataGridViewColumn[grid.Columns.Count];
			foreach (DataGridViewColumn column in grid.Columns)
			{
				DataGridViewColumn newColumn = (DataGridViewColumn)column.Clone();
				originalColumns[column.DisplayIndex] = newColumn;
			}
			originalFilter = dataSource.Filter;
			originalReadOnly = grid.ReadOnly;
			originalSelectionMode = grid.SelectionMode;
			// Distinct values are read before the data source is replaced, while the grid still
			// shows the real rows.
			gridData = FormGridData();
			((ISupportInitialize)grid).BeginInit();
			grid.SuspendLayout();
			SetupFilterTable();
			
			newDS = filterTable.DefaultView;
			newDS.AllowDelete = false;
			newDS.AllowNew = false;

			grid.DataSource = newDS;
			grid.DataMember = null;
			grid.ReadOnly = false;
			grid.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
			// Filter mode swaps the grid to a one-row string table with a combo column per
			// original column; the handlers added below are removed again in AcceptFilter.
			grid.Columns.Clear();
			grid.CurrentCellDirtyStateChanged += CurrentCellDirtyStateChanged;
			grid.EditingControlShowing += EditingControlShowing;
			grid.CellValidating += CellValidating;
			DataGridViewComboBoxColumn[] comboColumns = new DataGridViewComboBoxColumn[originalColumns.Length];
			for (int i = 0; i < comboColumns.Length; i++)
			{
				DataGridViewComboBoxColumn comboColumn = new DataGridViewComboBoxColumn();
				comboColumns[i] = comboColumn;
				DataGridViewColumn originalColumn = originalColumns[i];
				comboColumn.DataPropertyName = originalColumn.DataPropertyName;
				comboColumn.HeaderText = originalColumn.HeaderText;
				comboColumn.Width = originalColumn.Width;
				comboColumn.Visible = originalColumn.Visible;
				comboColumn.AutoSizeMode = originalColumn.AutoSizeMode;
				comboColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;


				comboColumn.DefaultCellStyle.BackColor = SystemColors.Info;
				// The empty first entry lets a column be left without a condition.
				comboColumn.Items.Add("");

				foreach (string item in gridData[i].Keys)
				{
					comboColumn.Items.Add(item);
				}
			}

			grid.Columns.AddRange(comboColumns);

			grid.ResumeLayout(true);
			((ISupportInitialize)grid).EndInit();
		}

		/// <summary>
		///     Creates copy of IBindingListView as DataTable with columns of string type, add one row
		/// </summary>
		private void SetupFilterTable()
		{
			// The filter table takes the source's property names as its column names, and
			// AcceptFilter uses those names in the filter expression.
			string tableName = ((ITypedList) dataSource).GetListName(null);
			PropertyDescriptorCollection columns = ((ITypedList)dataSource).GetItemProperties(null);
			filterTable = new DataTable(tableName);
			foreach (PropertyDescriptor column in columns)
			{
				filterTable.Columns.Add(column.Name, typeof (string));
			}

			DataRow filterRow = filterTable.NewRow();
			filterTable.Rows.Add(filterRow);
		}

		/// <summary>
		///     Reads data from uinserted grid and form collection of distinct formatted items for each column,
		///     each with the values shown as it
		/// </summary>
		private List<SortedDictionary<string, List<object>>> FormGridData()
		{
			List<SortedDictionary<string, List<object>>> cache = new List<SortedDictionary<string, List<object>>>();
			foreach (DataGridViewColumn column in originalColumns)
			{
				SortedDictionary<string, List<object>> items = new SortedDictionary<string, List<object>>();
				// Hidden columns get an empty list, so their combos offer only the blank entry.
				if (column.Visible)
				{
					foreach (DataGridViewRow row in grid.Rows)
					{
						string text = Convert.ToString(row.Cells[column.Name].FormattedValue);
						// Each distinct formatted text is stored once, with the values shown as
						// it, since the filter matches those values and not the text.
						if (!items.ContainsKey(text))
						{
							items[text] = new List<object>();
						}
						items[text].Add(row.Cells[column.Name].Value);
					}
				}
				cache.Add(items);
			}
			return cache;
		}

		/// <summary>
		///     Setting current combobox in unstrict behavior - with possibility to input arbitrary text
		/// </summary>
		private void EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			DataGridViewComboBoxEditingControl c = e.Control as DataGridViewComboBoxEditingControl;
			if (c != null)
			{
				if (c.DropDownStyle != ComboBoxStyle.DropDown)
				{
					c.DropDownStyle = ComboBoxStyle.DropDown;
					c.AutoCompleteMode = AutoCompleteMode.Append;
					c.AutoCompleteSource = AutoCompleteSource.ListItems;
				}
			}
		}

		/// <summary>
		///     Validates current combobox data. Until current value doesn't match any value in list, 
		///     edition couldn't be finished
		/// </summary>        
		private void CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			DataGridViewComboBoxCell c = grid.CurrentCell as DataGridViewComboBoxCell;
			string value = Convert.ToString(e.FormattedValue);
			if (value.Length == 0)
			{
				return;
			}
			// A value not found in the combo list keeps the cell in edit mode; an empty value is
			// always accepted.
			e.Cancel = !c.Items.Contains(value);
		}

		/// <summary>
		///     Replacing datasource with selected text without combobox
		/// </summary>
		private void CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			DataGridViewComboBoxCell editingCell = grid.CurrentCell as DataGridViewComboBoxCell;
			string formattedValue = editingCell.EditedFormattedValue.ToString();
			DataGridViewComboBoxEditingControl editingControl = grid.EditingControl as DataGridViewComboBoxEditingControl;

			// Update data immediately (without editing control losing focus)
			if (grid.IsCurrentCellDirty)
			{
				// Committing at once writes each combo choice to the filter row without waiting
				// for the cell to lose focus.
				grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
			if (editingCell != null && editingControl != null)
			{
				int i = editingControl.FindString(formattedValue);
				if (i >= 0)
				{
					editingCell.Value = editingControl.Items[i].ToString();
				}
			}
		}

		/// <summary>
		///     Creates filter string from filter table values
		///     Returns initial state data to grid
		/// </summary>
		private void AcceptFilter()
		{
			// Binding is suspended while the columns and data source are put back, and resumed at
			// the end.
			grid.BindingContext[dataSource].SuspendBinding();
			grid.CurrentCellDirtyStateChanged -= CurrentCellDirtyStateChanged;
			grid.EditingControlShowing -= EditingControlShowing;
			grid.CellValidating -= CellValidating;
			DataTable formTable = filterTable;
			((ISupportInitialize)grid).BeginInit();
			grid.SuspendLayout();
			grid.Columns.Clear();
			grid.Columns.AddRange(originalColumns);
			grid.SelectionMode = originalSelectionMode;
			// New conditions are ANDed onto the filter already set on the source; for example, a
			// filter "A = 'x'" plus a choice of y for B gives "A = 'x' AND B IN ('y')". A choice
			// stands for the values shown as it, written as literals of their own type.
			StringBuilder sb = new StringBuilder(dataSource.Filter ?? "");
			DataRow row = formTable.Rows[0];
			foreach (DataColumn column in formTable.Columns)
			{
				string value = Convert.ToString(row[column]);
				if (!string.IsNullOrEmpty(value))
				{
					if (sb.Length > 0)
					{
						sb.Append(" AND ");
					}
					int i = Array.FindIndex(originalColumns, c => c.DataPropertyName == column.ColumnName);
					sb.Append(column.ColumnName);
					sb.Append(" IN (");
					sb.Append(string.Join(", ", gridData[i][value].Distinct().Select(ToFilterLiteral)));
					sb.Append(")");
				}
			}
			newFilter = sb.ToString();
			// The mode counts as Filtered only when the resulting text differs from the filter
			// saved on entry.
			filtered = newFilter != (originalFilter ?? "");
			dataSource.Filter = newFilter;
			filterTable = null;
			inProgress = false;
			grid.DataSource = originalDS;
			grid.DataMember = originalDataMember;
			grid.ReadOnly = originalReadOnly;
			grid.ResumeLayout(true);
			((ISupportInitialize)grid).EndInit();
			originalDS = null;
			filterTable = null;
			grid.BindingContext[dataSource].ResumeBinding();
			inProgress = false;
		}

		/// <summary>
		///     Writes a value as a filter literal: a number in invariant form, a date between #,
		///     other values as quoted invariant text
		/// </summary>
		private static string ToFilterLiteral(object value)
		{
			if (value is DateTime)
			{
				return ((DateTime)value).ToString("'#'MM/dd/yyyy HH:mm:ss.fffffff'#'", CultureInfo.InvariantCulture);
			}
			TypeCode code = Convert.GetTypeCode(value);
			if (code >= TypeCode.SByte && code <= TypeCode.Decimal)
			{
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
			// Single quotes are doubled so a value like O'Neil becomes 'O''Neil' in the filter
			// text.
			return "'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
		}

		/// <summary>
		///     Bring filter to initial state
		/// </summary>
		private void RemoveFilter()
		{
			// Puts back the filter that was in place before filter input began.
			dataSource.Filter = originalFilter;
			filtered = false;
			newFilter = originalFilter;
		}

		/// <summary>
		///     Call actual filter
		/// </summary>
		/// <remarks>
		///     This function necessary after reseting underlying database, or if datagridview receives new data from another source
		/// </remarks>
		public void RefreshFilter()
		{
			// Skipped while filter input is under way, since the grid is then bound to the filter
			// table.
			if (inProgress)
			{
				return;
			}
			Initialize();
			inProgress = true;
			dataSource.Filter = newFilter;
			inProgress = false;
		}

		public bool IsInProgress => inProgress;
	}
}
