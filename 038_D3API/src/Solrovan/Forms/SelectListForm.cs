/*
 * Shows a bindable list in a grid inside a modal WinForms dialog and returns the rows the user
 * picked as typed objects. A caller binds data through Source, may set Columns or SimpleColumns
 * and MultiSelect, adds buttons with AddButton, then reads Selected after ShowDialog. The static
 * SelectSingle runs that sequence with OK and Cancel buttons. Buttons close the dialog through
 * their DialogResult. A double-click on a bound row selects it and calls the handler registered
 * with as_dbl_click. Clicking a boolean cell flips its value in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Solrovan.Forms
{
    /// <summary>
    /// Universal form for select a single value from the big list
    /// </summary>
    public partial class SelectListForm<TType> : Form
        where TType : class
    {
        public SelectListForm()
        {
            InitializeComponent();
            // Replaces the designer's AllCellsExceptHeader sizing, so header text also counts
            // toward column width.
            ItemSelector.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            ItemSelector.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            ItemSelector.AutoGenerateColumns = true;
        }

        /// <summary>
        /// Add the button
        /// </summary>
        /// <param name="title">Button text</param>
        /// <param name="res">Result code</param>
        /// <param name="left_aligned">if YES button if right-sided, NO -left </param>
        public void AddButton(string title,DialogResult res,EventHandler processor=null,bool left_aligned =true, bool as_dbl_click = false)
        {
            // The button closes the modal dialog with res unless res is DialogResult.None;
            // processor, when given, also runs on Click.
            Button NewButton = new Button();
            if (processor != null)
                NewButton.Click += processor;
            NewButton.DialogResult = res;
            NewButton.AutoSize = true;
            NewButton.Text = title;
            if (left_aligned)
                NewButton.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            else
                NewButton.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            int NextPos;
            // NextPos is the control count before the new button is added, so both placement loops
            // below visit only the earlier buttons.
            NextPos = ButtonPanel.Controls.Count;
            ButtonPanel.Controls.Add(NewButton);
            if (left_aligned)
            {
                //Located after the last control with compatible allignment
                Control LastCtl = null;
                // The new button goes after the last earlier button that has no Right anchor and
                // shares its Y. The first left-aligned button keeps its default location.
                for (int i = 0; i < NextPos; i++)
                {
                    if ((ButtonPanel.Controls[i].Anchor & AnchorStyles.Right) == 0)
                        LastCtl = ButtonPanel.Controls[i];
                }
                if (LastCtl != null)
                    NewButton.Location = new System.Drawing.Point(LastCtl.Location.X + LastCtl.Width + LastCtl.Margin.Right, LastCtl.Location.Y);
            }
            else
            {
                //Place left to the last control with compatible align
                NewButton.Location = new System.Drawing.Point(ButtonPanel.ClientRectangle.Right - NewButton.Width - NewButton.Margin.Left, NewButton.Location.Y);
                // Each earlier right-anchored button moves left by the new button's width plus
                // left margin, so the newest button ends up rightmost. With panel width 860,
                // button width 75 and margin 3, OK lands at 782. Adding Cancel then puts Cancel at
                // 782 and shifts OK to 704.
                for (int i = 0; i < NextPos; i++)
                {
                    if ((ButtonPanel.Controls[i].Anchor & AnchorStyles.Right) != 0)
                        ButtonPanel.Controls[i].Location = new System.Drawing.Point(ButtonPanel.Controls[i].Location.X - NewButton.Width - NewButton.Margin.Left, NewButton.Location.Y);
                }
            }
            // The same processor then also handles row double-clicks. A later call with
            // as_dbl_click replaces it, and a null processor clears it.
            if (as_dbl_click)
                DblClickDelegate = processor;
        }
        private void Close(DialogResult res)
        {
            DialogResult = res;
            this.Close();
        }

        /// <summary>
        /// Replaces the current selection with just obj. Rows are matched by Equals on their bound
        /// item, so obj must be in Source to be selected.
        /// </summary>
        public void SelectSingle(TType obj)
        {
            List<TType> Objects = new List<TType>();
            Objects.Add(obj);
            Selected = Objects;
        }

        public List<TType> Selected
        {
            get
            {
                // A new list is built on every read from the grid's selected rows. Rows with no
                // bound item are skipped, and a bound item that is not a TType makes the cast
                // throw.
                List<TType> Result = new List<TType>();
                foreach (DataGridViewRow Current in ItemSelector.SelectedRows)
                {
                    if (Current.DataBoundItem != null)
                        Result.Add((TType)(Current.DataBoundItem));
                }
                return Result;
            }
            set
            {
                // The setter clears the selection first, then selects every row whose bound item
                // is in value; value must not be null.
                ItemSelector.ClearSelection();
                foreach (DataGridViewRow Current in ItemSelector.Rows)
                {
                    if (((IEnumerable<object>)value).Contains(Current.DataBoundItem))
                    {
                        Current.Selected = true;
                    }
                }
            }
        }

        public object Source
        {
            get { return _Source; }
            set
            {
                // Any source that is not one of these list kinds throws before the grid or the
                // stored value changes.
                if (!((value is IList) ||
                    (value is IBindingList) ||
                    (value is IListSource) ||
                    (value is IBindingListView)))
                    throw new DigiException("List source should support IList,IBindingList,IListSource or IBindingListView");
                ItemSelector.DataSource = _Source = value;
            }
        }

        public bool MultiSelect
        {
            set
            {
                // Write-only; this flag decides whether Selected can return more than one item.
                ItemSelector.MultiSelect = value;
            }
        }

        public void SimpleColumns(string[] props, string[] titles)
        {
            List<DataGridViewColumn> cols = new List<DataGridViewColumn>();
            // props and titles are parallel arrays: column i binds property props[i] and is named
            // titles[i], so titles must be at least as long as props.
            for (int i = 0; i < props.Length; i++)
            {
                DataGridViewColumn c = new DataGridViewTextBoxColumn();
                c.DataPropertyName = props[i];
                c.Name = titles[i];
                cols.Add(c);
            }
            Columns = cols;
        }

        public List<DataGridViewColumn> Columns
        {
            set
            {
                // The given columns are appended to any already in the grid and turn off
                // auto-generation. Null turns auto-generation back on without removing any
                // columns.
                if (value != null)
                {
                    ItemSelector.AutoGenerateColumns = false;
                    foreach (DataGridViewColumn Current in value)
                        ItemSelector.Columns.Add(Current);
                }
                else
                    ItemSelector.AutoGenerateColumns = true;
            }
        }

        private EventHandler DblClickDelegate;

        private void ItemSelector_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks (row index -1) and rows with no bound item are ignored, so the handler
            // only sees real items. The row is selected before the handler runs, so the handler
            // can read Selected.
            if (e.RowIndex < 0 || ItemSelector.Rows[e.RowIndex].DataBoundItem == null)
                return;
            ItemSelector.Rows[e.RowIndex].Selected = true;
            if (DblClickDelegate != null)
                DblClickDelegate(sender, e);
        }

        private object _Source;


        /// <summary>
        /// Get single item from collection as modal dialog, when only one in collection - just returns it,
        /// when no items - return null
        /// </summary>
        /// <param name="colection">Source values contained in some object, indexed by printable attribute</param>
        /// <param name="title">Message title when selected</param>
        /// <returns></returns>
        public static TType SelectSingle(ICollection colection,string title="Name")
        {
            // An empty collection returns null without showing a dialog. The collection must also
            // be a list kind that Source accepts, or Source throws. OK is added before Cancel, so
            // by the placement rule in AddButton Cancel ends up rightmost. Null comes back on
            // Cancel or when nothing is selected; otherwise the first selected item is returned.
            TType Result = null;
            //No elements
            if (colection.Count == 0)
                return Result;
            using (SelectListForm<TType> Dlg = new SelectListForm<TType>())
            {
                Dlg.AddButton("OK", DialogResult.OK, null, false);
                Dlg.AddButton("Cancel", DialogResult.Cancel, null, false);
                Dlg.Source = colection;
                // Closing the window without a button also makes ShowDialog return Cancel.
                if (DialogResult.Cancel == Dlg.ShowDialog())
                    return null;
                if (Dlg.Selected == null || Dlg.Selected.Count == 0)
                    return null;
                Result = Dlg.Selected[0];
                if(Result == null)
                    return null;
            }
            return Result;
        }

        public void RefreshList()
        {
            // Repaints the grid, refits columns to changed values, then repaints the form.
            ItemSelector.Refresh();
            ItemSelector.AutoResizeColumns();
            Refresh();
        }

        /// <summary>
        /// To inputate the check notes apply to bool columns
        /// </summary>
        private void ItemSelector_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks are ignored.
            if (e.RowIndex == -1)
                return;

            //Switch state on forced click
            if (ItemSelector.Rows[e.RowIndex].Cells[e.ColumnIndex].Value is Boolean)
            {
                // Flips the stored cell value in code, because the grid is read-only and does not
                // toggle the check box itself. The refresh shows the new state and refits the
                // columns.
                ItemSelector.Rows[e.RowIndex].Cells[e.ColumnIndex].Value
                    = !(Boolean)(ItemSelector.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);

                RefreshList();
            }
        }
    }
}
