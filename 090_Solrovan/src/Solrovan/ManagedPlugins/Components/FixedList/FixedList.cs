using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Solrovan.ManagedPlugins.Components.FixedList
{
    /// <summary>
    /// A list of elements keyed by id, shown in a grid (MainDgv, columns "NameColumn" and
    /// "ValueColumn" to begin with, the element's texts filling the columns in order), with
    /// Add/Edit/Delete buttons (UseBtn) that raise AddElement and EditElement, or remove the
    /// selected element and raise DeletedElement. Fixed elements can't be deleted.
    /// </summary>
    internal class FixedList : UserControl
    {
        public readonly DataGridView MainDgv = new DataGridView();
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel();
        private readonly HashSet<string> fixedIds = new HashSet<string>();
        private bool useValueColumn = true;

        public event EventHandler AddElement;
        public event EventHandler EditElement;
        public event EventHandler DeletedElement;

        /// <summary>
        /// The texts of each element by its id.
        /// </summary>
        public Dictionary<string, string[]> Values { get; } = new Dictionary<string, string[]>();

        /// <summary>
        /// Rows keep the order they were added in; the list has no move buttons.
        /// </summary>
        public bool CanMove { get; set; }

        public FixedList()
        {
            MainDgv.AllowUserToAddRows = false;
            MainDgv.AllowUserToDeleteRows = false;
            MainDgv.ReadOnly = true;
            MainDgv.RowHeadersVisible = false;
            MainDgv.ColumnHeadersVisible = false;
            MainDgv.MultiSelect = false;
            MainDgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MainDgv.Columns.Add("NameColumn", "Name");
            MainDgv.Columns.Add("ValueColumn", "Value");
            MainDgv.Dock = DockStyle.Fill;
            MainDgv.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) EditElement?.Invoke(this, EventArgs.Empty); };

            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 29;
            AddButton("Add", (s, e) => AddElement?.Invoke(this, EventArgs.Empty));
            AddButton("Edit", (s, e) => { if (SelectedElementId != null) EditElement?.Invoke(this, EventArgs.Empty); });
            AddButton("Delete", (s, e) => DeleteSelected());

            Controls.Add(MainDgv);
            Controls.Add(buttons);
        }

        private void AddButton(string text, EventHandler click)
        {
            var button = new Button { Text = text, Size = new Size(75, 23) };
            button.Click += click;
            buttons.Controls.Add(button);
        }

        public bool UseBtn
        {
            get { return buttons.Visible; }
            set { buttons.Visible = value; }
        }

        public bool UseValueColumn
        {
            get { return useValueColumn; }
            set
            {
                useValueColumn = value;
                if (MainDgv.Columns.Contains("ValueColumn"))
                    MainDgv.Columns["ValueColumn"].Visible = value;
            }
        }

        /// <summary>
        /// The id of the selected row, null when none is selected.
        /// </summary>
        public string SelectedElementId
        {
            get { return MainDgv.SelectedRows.Count == 0 ? null : (string)MainDgv.SelectedRows[0].Tag; }
        }

        public void Add(string id, string[] values, bool is_fixed = false)
        {
            Values[id] = values;
            if (is_fixed)
                fixedIds.Add(id);
            int index = MainDgv.Rows.Add();
            MainDgv.Rows[index].Tag = id;
            Fill(MainDgv.Rows[index], values);
        }

        public void Edit(string id, string[] values)
        {
            var row = RowOf(id);
            if (row == null)
                return;
            Values[id] = values;
            Fill(row, values);
        }

        public void SetElementColor(string id, Color color)
        {
            var row = RowOf(id);
            if (row != null)
                row.DefaultCellStyle.BackColor = color;
        }

        public void Clear()
        {
            MainDgv.Rows.Clear();
            Values.Clear();
            fixedIds.Clear();
        }

        private void DeleteSelected()
        {
            string id = SelectedElementId;
            if (id == null || fixedIds.Contains(id))
                return;
            MainDgv.Rows.Remove(RowOf(id));
            Values.Remove(id);
            DeletedElement?.Invoke(this, EventArgs.Empty);
        }

        private DataGridViewRow RowOf(string id)
        {
            foreach (DataGridViewRow row in MainDgv.Rows)
                if ((string)row.Tag == id)
                    return row;
            return null;
        }

        private void Fill(DataGridViewRow row, string[] values)
        {
            for (int i = 0; i < values.Length && i < MainDgv.Columns.Count; i++)
                row.Cells[i].Value = values[i];
        }
    }
}
