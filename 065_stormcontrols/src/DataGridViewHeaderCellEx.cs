/*
 * Adds a drop-down filter button to the column headers of a DataGridViewEx, drawn at the right
 * edge beside the usual sort behaviour. Clicking the button opens a borderless PopupForm. The form
 * hosts an IGridPopupControl chosen by the owning IFilterColumn's FilterType. Before it shows, the
 * column's distinct values are gathered from the BindingSource with its filter briefly removed.
 * Applying or typing in the popup writes the filter back through Fill and raises FilterUsed. Mouse
 * handlers track whether the pointer is over the button or the rest of the header, so a click on
 * the button never also sorts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using System.Data;
using Wintellect.PowerCollections;

namespace storm.controls {
	public class DataGridViewHeaderCellEx : DataGridViewColumnHeaderCell {
		/// <summary>
		/// Which part of the header the mouse was last over; set in OnMouseMove and read by the
		/// press, release and click handlers, with SortButton standing for the filter button area.
		/// </summary>
		private enum Area {
			None,
			HeaderCell,
			SortButton
		}
 
		/// <summary>
		/// Gap in pixels between the filter button and the right edge of the cell.
		/// </summary>
		private const int filterSpacing = 4;
		private static readonly Image filterIcon;
		/// <summary>
		/// One popup window per header cell, created in the constructor and reused; only the
		/// control it hosts is replaced.
		/// </summary>
		private readonly PopupForm popupForm;
		private Area hover = Area.None;
		/// <summary>
		/// pushed and pushPoint record a left press on the filter button, so the release can tell a
		/// click at the same point from a drag.
		/// </summary>
		private bool pushed = false;
		private Point pushPoint;
		/// <summary>
		/// Current filter editor inside popupForm; null when the filter type is None or before the
		/// cell is attached to a grid.
		/// </summary>
		private IGridPopupControl popupControl;
		
		static DataGridViewHeaderCellEx() {
			filterIcon = new Bitmap(typeof(DataGridViewHeaderCellEx), "img.filter1.png");
		}

		public DataGridViewHeaderCellEx() {
			popupForm = new PopupForm();
			popupForm.FormBorderStyle = FormBorderStyle.None;
			popupForm.ShowInTaskbar = false;
			popupForm.Deactivate += popupForm_Deactivate;
			popupForm.Hidden += popupFormHidden;
			popupForm.Applied += popupFormApplied;
			// FilterChanged returns at once here because the cell has no grid yet; the editor is
			// built later from OnDataGridViewChanged.
			FilterChanged();
		}

		private void popupFormHidden(object sender, EventArgs e) {
			popupControl_Hidden(sender, e);
		}

		private void popupFormApplied(object sender, EventArgs e) {
			popupControl_Applied(sender, e);
		}

		/// <summary>
		/// Hides the popup when it loses focus, except while a DateSelectionControl reports it is
		/// still selecting a value, so the form is not closed in the middle of that selection.
		/// </summary>
		private void popupForm_Deactivate(object sender, EventArgs e) {
            if (popupControl is DateSelectionControl control && control.IsSelectValueProcess)
            {
                return;
            }
            popupForm.Hide();
		}

		/// <summary>
		/// Reserves 20 pixels on the right of the header for the filter button when it is shown, so
		/// the caption does not run under it.
		/// </summary>
		private void AdjustPadding() {
			if (ShowFilter)
				Style.Padding = new Padding(0, 0, 20, 0);
			else
				Style.Padding = Padding.Empty;
		}

		/// <summary>
		/// True only when the cell sits in a DataGridViewEx bound to a BindingSource and its column
		/// is an IFilterColumn whose FilterType is not None; painting and mouse handling check this
		/// before treating the button area specially.
		/// </summary>
		public bool ShowFilter {
			get {
				if (DataGridView == null || DataGridView.DataSource == null) return false;
				if (!(DataGridView is DataGridViewEx)) return false;
				if (!(OwningColumn is IFilterColumn)) return false;
				if (!(DataGridView.DataSource is BindingSource)) return false;
				return ((IFilterColumn) OwningColumn).FilterType != FilterType.None;
			}
		}

		/// <summary>
		/// Casts without a check, so this is only valid when OwningColumn is an IFilterColumn.
		/// </summary>
		private FilterType FilterType => ((IFilterColumn) OwningColumn).FilterType;

		/// <summary>
		/// Handlers are detached before being attached again, so repeated calls never subscribe the
		/// same column or grid twice. Sort mode is Programmatic because sorting is started by
		/// SortByColumn rather than by the grid.
		/// </summary>
		protected override void OnDataGridViewChanged() {
			if (DataGridView != null && OwningColumn != null && OwningColumn is IFilterColumn) {
				((IFilterColumn) OwningColumn).FilterChanged -= filteredColumn_FilterChanged;
				DataGridView.DataSourceChanged -= DataGridView_DataSourceChanged;
			}
			OwningColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
			AdjustPadding();
			if (DataGridView != null && OwningColumn != null && OwningColumn is IFilterColumn) {
				((IFilterColumn) OwningColumn).FilterChanged += filteredColumn_FilterChanged;
				DataGridView.DataSourceChanged += DataGridView_DataSourceChanged;
			}
			FilterChanged();
			base.OnDataGridViewChanged();
		}

		private void DataGridView_DataSourceChanged(object sender, EventArgs e) {
			AdjustPadding();
		}

		/// <summary>
		/// Rebuilds the popup editor to match the column's current FilterType. The old control is
		/// unsubscribed, removed from the form and disposed. A new one is then created, wired to
		/// Applied and Hidden and docked to fill the form. The cell is repainted and its padding
		/// updated because the button may have appeared or vanished.
		/// </summary>
		private void FilterChanged() {
			if (DataGridView == null) return;
			if (popupControl != null) {
				popupControl.Applied -= popupControl_Applied;
				popupControl.Hidden -= popupControl_Hidden;
			    if (popupControl is FilterSelectionControl)
			    {
			        ((FilterSelectionControl) popupControl).TextChangedEvent -= popupControl_TextChanged;
			    }
				popupForm.Controls.Remove(popupControl.Control);
				popupControl.Dispose();
			}
			// Each FilterType maps to one editor; only the RegularString editor also reports text
			// changes, which apply the filter as the user types.
			switch(FilterType) {
				case FilterType.Single:
					popupControl = new ComboPopupControl();
					break;
				case FilterType.Multiple:
					popupControl = new CheckedPopupControl();
					break;
                case FilterType.RegularString:
					FilterSelectionControl selectionControl = new FilterSelectionControl();
                    selectionControl.TextChangedEvent += popupControl_TextChanged;
                    popupControl = selectionControl;
					break;
				case FilterType.DateTime:
					popupControl = new DateSelectionControl();
					break;
				case FilterType.Range:
					popupControl = new FilterRangeControl();
					break;
				case FilterType.None:
					popupControl = null;
					break;
			}
			if (popupControl != null) {
				popupControl.Applied += popupControl_Applied;
				popupControl.Hidden += popupControl_Hidden;
				popupControl.Control.Dock = DockStyle.Fill;
				popupForm.Controls.Add(popupControl.Control);
			}
			DataGridView.InvalidateCell(this);
			AdjustPadding();
		}

		private void filteredColumn_FilterChanged(object sender, EventArgs e) {
			FilterChanged();
		}

		private void popupControl_Hidden(object sender, EventArgs e) {
			popupForm.Hide();
		}

		/// <summary>
		/// Reports whether the grid has any filter set, whereas IsFilterUsed below checks only this
		/// column's property; Paint uses both to choose the caption weight.
		/// </summary>
		public bool IsFilter => ((DataGridViewEx)DataGridView).FilterSet;

	    /// <summary>
	    /// Removes the grid's filters for this column's data property and tells listeners through
	    /// FilterUsed.
	    /// </summary>
	    public void ClearFilters()
	    {
            ((DataGridViewEx)DataGridView).RemoveFilters(OwningColumn.DataPropertyName);
            FilterUsed?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Pushes the popup's choice into the grid through Fill, closes the popup and raises
		/// FilterUsed.
		/// </summary>
		void popupControl_Applied(object sender, EventArgs e) {
			var grid = (DataGridViewEx) DataGridView;
			popupControl.Fill(grid, this);
			popupForm.Hide();
			FilterUsed?.Invoke(this, EventArgs.Empty);
		}

        /// <summary>
        /// Works like Applied but leaves the popup open, so text typed into the
        /// FilterSelectionControl filters the grid on each change.
        /// </summary>
        void popupControl_TextChanged(object sender, EventArgs e)
        {
            var grid = (DataGridViewEx)DataGridView;
            popupControl.Fill(grid, this);
            FilterUsed?.Invoke(this, EventArgs.Empty);
        }
	    private bool IsFilterUsed => ((DataGridViewEx) DataGridView).HasFilters(OwningColumn.DataPropertyName);

	    /// <summary>
	    /// Draws the standard header first, then the filter button over it. With visual styles the
	    /// button is Pressed while held, Hot while this column has a filter, and Normal otherwise;
	    /// without visual styles only pushed changes its look. The caption turns bold while this
	    /// column's filter is active and returns to regular once the grid has no filter at all.
	    /// </summary>
	    protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts) {
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
			if (ShowFilter) {
				var grid = (DataGridViewEx) DataGridView;
				Rectangle buttonBounds = GetFilterBounds(cellBounds);
				if (Application.RenderWithVisualStyles) {
					VisualStyleElement element = null;
					if (pushed) {
						element = VisualStyleElement.ComboBox.DropDownButton.Pressed;
					}
					else if (grid.HasFilters(OwningColumn.DataPropertyName)) {
						element = VisualStyleElement.ComboBox.DropDownButton.Hot;
					}
					else {
						element = VisualStyleElement.ComboBox.DropDownButton.Normal;
					}
					var renderer = new VisualStyleRenderer(element);
					renderer.DrawBackground(graphics, buttonBounds);
				}
				else {
					var state = ButtonState.Normal;
					if (pushed) {
						state = ButtonState.Pushed;
					}
					ControlPaint.DrawComboButton(graphics, buttonBounds, state);
				}
				// An 8-point sans-serif font is assigned when the style has none, so the Bold
				// checks below have a font to read.
				if (Style.Font == null) {
					Style.Font = new Font(FontFamily.GenericSansSerif, 8);
				}
				if (IsFilter && IsFilterUsed && !Style.Font.Bold) {
					Style.Font = new Font(Style.Font, FontStyle.Bold);
				}
				else if (!IsFilter && Style.Font.Bold) {
					Style.Font = new Font(Style.Font, FontStyle.Regular);
				}
			}
		}
 
		/// <summary>
		/// Places a 17x17 square filterSpacing pixels in from the right edge, centred vertically;
		/// for a 100x23 cell at the origin this gives X = 100 - 4 - 17 = 79 and Y = (23 - 17) / 2 =
		/// 3.
		/// </summary>
		private Rectangle GetFilterBounds(Rectangle cellBounds) {
			var iconSize = new Size(17, 17);
			return new Rectangle(
				cellBounds.Right - filterSpacing - iconSize.Width,
				(cellBounds.Height - iconSize.Height) / 2,
				iconSize.Width,
				iconSize.Height);
		}

		/// <summary>
		/// Mouse coordinates are relative to the cell, so the button bounds are taken from a
		/// rectangle at the origin with the cell's size; the cell is repainted only when the
		/// hovered area changes.
		/// </summary>
		protected override void OnMouseMove(DataGridViewCellMouseEventArgs e) {
			if (ShowFilter) {
				var point = new Point(e.X, e.Y);
				var cellBounds = new Rectangle(Point.Empty, Size);
				var buttonBounds = GetFilterBounds(cellBounds);
				var oldHover = hover;
				if (buttonBounds.Contains(point)) {
					hover = Area.SortButton;
				}
				else {
					hover = Area.HeaderCell;
				}
				if (hover != oldHover) {
					DataGridView.InvalidateCell(this);
				}
			}
			base.OnMouseMove(e);
		}

		/// <summary>
		/// With hover cleared and ShowFilter true, a left press that arrives before any move over
		/// the cell neither sorts nor pushes the button.
		/// </summary>
		protected override void OnMouseLeave(int rowIndex) {
			hover = Area.None;
			DataGridView.InvalidateCell(this);
			base.OnMouseLeave(rowIndex);
		}

		/// <summary>
		/// Sorts descending only when this column is already sorted ascending, otherwise ascending.
		/// Nothing happens when the data source is not a sortable IBindingList or the column has no
		/// data property.
		/// </summary>
		private void SortByColumn() {
			var bindingSource = DataGridView.DataSource as IBindingList;
			if (bindingSource == null || !bindingSource.SupportsSorting)
				return;
			var direction = ListSortDirection.Ascending;
			if (DataGridView.SortedColumn == OwningColumn && DataGridView.SortOrder == SortOrder.Ascending) {
				direction = ListSortDirection.Descending;
			}
			if (!string.IsNullOrEmpty(OwningColumn.DataPropertyName))
				DataGridView.Sort(OwningColumn, direction);
		}

		/// <summary>
		/// On a resizable column, presses within 6 pixels of the cell edge are ignored, leaving
		/// that border area to column resizing.
		/// </summary>
		protected override void OnMouseDown(DataGridViewCellMouseEventArgs e) {
			Rectangle cellBounds = DataGridView.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
			if (OwningColumn.Resizable == DataGridViewTriState.True) {
				if (DataGridView.RightToLeft == RightToLeft.No && cellBounds.Width - e.X < 6 || e.X < 6) {
					return;
				}
			}
			// A left press on the header body sorts; on the filter button it only marks the button
			// pushed and waits for the release.
			if (e.Button == MouseButtons.Left) {
				if (hover == Area.HeaderCell || !ShowFilter) {
					base.OnMouseDown(e);
					SortByColumn();
				}
				else if (hover == Area.SortButton) {
					pushed = true;
					pushPoint = e.Location;
					DataGridView.InvalidateCell(this);
				}
			}
			else {
				base.OnMouseDown(e);
			}
		}

		/// <summary>
		/// The popup opens only when the button is released at exactly the press point; any
		/// movement between press and release cancels it.
		/// </summary>
		protected override void OnMouseUp(DataGridViewCellMouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				if (hover == Area.HeaderCell || !ShowFilter) {
					base.OnMouseUp(e);
				}
				else if (hover == Area.SortButton) {
					pushed = false;
					if (e.Location == pushPoint) {
						OnFilterClick();
					}
					DataGridView.InvalidateCell(this);
				}
			}
			else {
				base.OnMouseUp(e);
			}
		}

		/// <summary>
		/// This handler, OnClick and OnContentClick all drop clicks on the filter button, so they
		/// do not reach the grid as header clicks.
		/// </summary>
		protected override void OnMouseClick(DataGridViewCellMouseEventArgs e) {
			if (hover == Area.HeaderCell || !ShowFilter) {
				base.OnMouseClick(e);
			}
		}

		protected override void OnClick(DataGridViewCellEventArgs e) {
			if (hover == Area.HeaderCell || !ShowFilter) {
				base.OnClick(e);
			}
		}

		protected override void OnContentClick(DataGridViewCellEventArgs e) {
			if (hover == Area.HeaderCell || !ShowFilter) {
				base.OnContentClick(e);
			}
		}

		/// <summary>
		/// Opens the popup at the mouse pointer, sized to the editor's preferred size. It shifts
		/// left or up when it would run past the primary screen's right or bottom edge; for
		/// example, a 300-wide popup at X 1800 on a 1920-wide screen moves to X 1500. The value
		/// list is refreshed before the form is activated.
		/// </summary>
		private void OnFilterClick() {
			Size preferredSize = popupControl.GetPreferredSize(Size.Empty);
			int popupX = Control.MousePosition.X;
			int popupY = Control.MousePosition.Y;
			if (popupX + preferredSize.Width > Screen.PrimaryScreen.Bounds.Width) {
				popupX = Control.MousePosition.X - preferredSize.Width;
			}
			if (popupY + preferredSize.Height > Screen.PrimaryScreen.Bounds.Height) {
				popupY = Control.MousePosition.Y - preferredSize.Height;
			}
			popupForm.Location = new Point(popupX, popupY);
			popupForm.Size = preferredSize;
			popupForm.StartPosition = FormStartPosition.Manual;
			popupForm.Show();
			popupForm.TopMost = true;
			popupControl.Control.Select();
			UpdateContextMenu();
			popupForm.Activate();
		}

		public event EventHandler FilterUsed;

		/// <summary>
		/// Collects the distinct values of this column across all rows. List-change events are
		/// suppressed and the filter removed so rows hidden by it are included; the filter is then
		/// restored, or cleared if it can no longer be applied. Values are sorted by their
		/// formatted text. They are passed to the editor with a flag that is true when the column
		/// has no active filter.
		/// </summary>
		private void UpdateContextMenu() {
			var source = (BindingSource)DataGridView.DataSource;
			var grid = (DataGridViewEx) DataGridView;
			popupControl.Clear();
			var list = new List<object>();
			// The set gives the duplicate check while the list keeps the values, in first-seen
			// order, for sorting.
			var set = new Set<object>();
			source.RaiseListChangedEvents = false;
			string filter = source.Filter;
			IList listSource = source.List;
			source.RemoveFilter();
			bool hasBlanks = false;
			for (int i = 0; i < listSource.Count; i++) {
				object itemOfList = listSource[i];
				// Only items exposing ICustomTypeDescriptor, such as DataRowView, are read; a
				// missing property, a null or empty value, or any other item only sets hasBlanks.
				if (itemOfList is ICustomTypeDescriptor) {
					PropertyDescriptor property = ((ICustomTypeDescriptor) itemOfList).GetProperties()[OwningColumn.DataPropertyName];
					if (property == null) {
						hasBlanks = true;
						continue;
					}
					object propertyValue = property.GetValue(itemOfList);
					if (propertyValue == null || propertyValue.ToString() == string.Empty) {
						hasBlanks = true;
						continue;
					}
                    foreach (var val in TryParseMultiplyValues(propertyValue, OwningColumn.DataPropertyName, ';'))
                    {
                        if (!set.Contains(val))
                        {
                            set.Add(val);
                            list.Add(val);
                        }
                    }
                }
                else {
					hasBlanks = true;
				}
			}
			try
			{
				source.Filter = filter;
			}
			catch
			{
 				source.Filter = null;
			}
			source.RaiseListChangedEvents = true;
			var textMap = new Dictionary<object, string>();
			foreach (object val in list) {
				DataGridViewCellStyle cellStyle = Style;
				string text;
				try {
					text = GetFormattedValue(val, -1, ref cellStyle, null, null, DataGridViewDataErrorContexts.Formatting).ToString();
				}
				catch (ArgumentOutOfRangeException) {
					// Mono's GetFormattedValue refuses the header row (-1); the plain value text stands in.
					text = Convert.ToString(val);
				}
				textMap.Add(val, text);
			}
			// Sorting uses the display text, so values are ordered as shown rather than by their
			// underlying type.
			list.Sort((a, b) => textMap[a].CompareTo(textMap[b]));
		    popupControl.Update(grid, OwningColumn.DataPropertyName, list,textMap,  hasBlanks, !grid.HasFilters(OwningColumn.DataPropertyName));
		}

        /// <summary>
        /// For the userName column a string value is split on the separator, and each trimmed,
        /// non-empty part becomes its own value, so "a; b" yields "a" and "b". A non-string value
        /// there yields nothing, and any other column yields the value unchanged.
        /// </summary>
        private IEnumerable<object> TryParseMultiplyValues(object val, string columnName, char separator)
        {
            switch (columnName)
            {
                case "userName":
                    if (val is string)
                    {
                        foreach (var x in ((string)val).Split(separator))
                        {
                            var y = x.Trim();
                            if (!string.IsNullOrEmpty(y))
                                yield return y;
                        }
                    }
                    else
                    {
                        yield break;
                    }
                    break;
                default:
                    yield return val;
                    break;
            }
        }
	}
}
