/*
 * Shows a bindable list in a read-only, full-row-select grid and returns the chosen rows as TType
 * items. Callers set Source, optionally add columns with SimpleColumns or Columns, and add buttons
 * with AddButton, which places them on the bottom panel from the left or the right. Selected reads
 * and writes the grid selection by bound item, and the static SelectSingle wraps all of this into
 * a one-shot modal choice.
 */
using Solrovan;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Scheduler
{
    public partial class SelectListForm<TType> : Form where TType: class
    {
        EventHandler DblClickDelegate;
        private Object _Source;
        public Object Source{
            set{
                // Only these list shapes are accepted; anything else throws before the grid is
                // touched, so Source keeps its previous value.
                if (!(value is IList) && !(value is IBindingList) && !(value is IListSource) && !(value is IBindingListView))
                    throw new DigiException("List source should support IList,IBindingList,IListSource or IBindingListView");
                ItemSelector.DataSource = _Source = value;
            }
            get{ 
                return _Source;
            }
        }

        public bool MultiSelect
        {
            set { ItemSelector.MultiSelect = value; }
        }

        /// <summary>
        /// Builds one text column per property, pairing props[i] with titles[i] as the column Name,
        /// so titles must be at least as long as props. The columns are appended to any already in
        /// the grid.
        /// </summary>
        public void SimpleColumns(string[] props, string[] titles)
        {
            List<DataGridViewColumn> cols = new List<DataGridViewColumn>();
            for (int i = 0; i < props.Length; i++)
            {
                DataGridViewColumn col = new DataGridViewTextBoxColumn();
                col.DataPropertyName = props[i];
                col.Name = titles[i];
                cols.Add(col);
            }
            this.Columns = cols;
        }

        public List<DataGridViewColumn> Columns
        {
            set
            {
                // A non-null list turns off auto-generation and appends its columns without
                // clearing existing ones; null only switches auto-generation back on.
                if (value != null)
                {
                    ItemSelector.AutoGenerateColumns = false;
                    foreach (DataGridViewColumn col in value)
                        ItemSelector.Columns.Add(col);
                }
                else
                    ItemSelector.AutoGenerateColumns = true;
            }
         }

        /// <summary>
        /// Creates an auto-sized button that closes a modal dialog with res. If processor is given,
        /// it is attached to Click. With as_dbl_click it also becomes the handler for
        /// double-clicking a data row, and the latest such call wins, even with a null processor.
        /// </summary>
        public void AddButton(string title, DialogResult res, EventHandler processor = null, bool left_aligned = true, bool as_dbl_click = false)
        {
            Button bt = new Button();
            if(processor != null) bt.Click += processor;
            bt.DialogResult = res;
            bt.AutoSize = true;
            bt.Text = title;
            if (left_aligned) bt.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            else bt.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            // Counted before the add so the loops below see only the earlier buttons.
            int old_cnt = ButtonPanel.Controls.Count;
            ButtonPanel.Controls.Add(bt);
            if (left_aligned)
            {
                Control prev = null;
                // Places the new button just past the last earlier left-anchored button's right
                // edge plus that button's right margin. For example, a previous button at X=0 with
                // width 75 and margin 3 puts the new one at X=78. The first left button keeps its
                // default location.
                for (int i = 0; i < old_cnt; i++)
                    if ((ButtonPanel.Controls[i].Anchor & AnchorStyles.Right) == 0)
                        prev = ButtonPanel.Controls[i];
                if (prev != null)
                    bt.Location = new Point(prev.Location.X + prev.Width + prev.Margin.Right, prev.Location.Y);
            }
            else
            {
                // Right buttons stack from the right. The new one sits at the panel's right edge
                // less its width and left margin, and each earlier right-anchored button shifts
                // left by the same amount. For example, with right edge 860, width 75 and margin
                // 3, the new button goes to X=782, and a button already at 782 moves to 704.
                bt.Location = new Point(ButtonPanel.ClientRectangle.Right - bt.Width - bt.Margin.Left, bt.Location.Y);
                for (int i = 0; i < old_cnt; i++ )
                {
                    if ((ButtonPanel.Controls[i].Anchor & AnchorStyles.Right) != 0)
                        ButtonPanel.Controls[i].Location = new Point(ButtonPanel.Controls[i].Location.X - bt.Width - bt.Margin.Left, bt.Location.Y);
                }
            }
            if (as_dbl_click) DblClickDelegate = processor;
        }

        public SelectListForm()
        {
            InitializeComponent();
            // Replaces the designer's header-excluding column sizing so headers count too, and
            // sizes rows to their content.
            ItemSelector.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            ItemSelector.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            ItemSelector.AutoGenerateColumns = true;
        }

        private void Close(DialogResult res)
        {
            this.DialogResult = res;
            this.Close();
        }

        public void SelectSingle(TType obj)
        {
            List<TType> objs = new List<TType>();
            objs.Add(obj);
            this.Selected = objs;
        }

        public List<TType> Selected
        {
            // Rows without a bound item are skipped; the cast requires the source to hold TType
            // objects.
            get {
                List<TType> objs = new List<TType>();
                foreach (DataGridViewRow r in ItemSelector.SelectedRows)
                {
                    if (r.DataBoundItem != null)
                        objs.Add((TType)r.DataBoundItem);
                }
                return objs;
            }
            set {
                // Clears the selection first, then selects each row whose bound item is in value,
                // matched with List.Contains equality.
                ItemSelector.ClearSelection();
                foreach (DataGridViewRow r in ItemSelector.Rows)
                {
                    if (value.Contains(r.DataBoundItem))
                        r.Selected = true;
                }
            }
        }

        private void ItemSelector_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores header double-clicks (row -1) and unbound rows. Otherwise it selects the row
            // so that it is in Selected when the handler runs.
            if (e.RowIndex < 0 || ItemSelector.Rows[e.RowIndex].DataBoundItem == null)
                return;
            ItemSelector.Rows[e.RowIndex].Selected = true;
            if(DblClickDelegate != null)
                DblClickDelegate(sender, e);
        }
 
        /// <summary>
        /// Returns null without showing anything for an empty collection. The collection must also
        /// pass Source's list-type check, or it throws. Otherwise shows the list modally and
        /// returns the first selected item once the dialog closes.
        /// </summary>
        public static TType SelectSingle(ICollection colection, string title="Name")
        {
            TType res=null;
            if (colection.Count == 0)
                return res;
            using(SelectListForm<TType> frm = new SelectListForm<TType>())
            {
                frm.Source = colection;
                frm.ShowDialog();
                if (frm.Selected == null || frm.Selected.Count == 0) return null;
                res = frm.Selected[0];
                if (res == null) return null;
            }
            return res;
        }
        /// <summary>
        /// Repaints the grid and refits column widths after cell values change in code.
        /// </summary>
        public void RefreshList()
        {
            ItemSelector.Refresh();
            ItemSelector.AutoResizeColumns();
            this.Refresh();
        }

        private void ItemSelector_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
                return; // this is a header row
            // Clicking a cell whose value is a bool flips it and refreshes, which toggles checkbox
            // cells even though the grid is read-only.
            if (ItemSelector.Rows[e.RowIndex].Cells[e.ColumnIndex].Value is bool)
            {
                ItemSelector.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = !(bool)ItemSelector.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                RefreshList();
            }
        }
    }
}
