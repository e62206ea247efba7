/*
 * Shows a View through a window split into a 3×3 layout of bands: fixed top, bottom, left and
 * right margins set by FixedPadding surround a central area that scrolls. Boundary indices 0–3 are
 * computed both on screen (GetRowOffset, GetColumnOffset) and in view coordinates
 * (GetViewRowOffset, GetViewColumnOffset). Draw copies each view region to its screen region,
 * shifting the scrolled axes by HorzScroll and VertScroll. Mouse and drag events arrive in pane
 * coordinates, are mapped to view coordinates by GetMouseLoc and passed on to the view. View
 * events come back as pane invalidations and scroll-range changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace storm.controls.planningGrid {
	internal class Pane {
		/// <summary>
		/// Used only to turn drag-and-drop screen coordinates into client coordinates.
		/// </summary>
		private BaseGrid grid;
		/// <summary>
		/// Margin widths in view pixels; on screen a nonzero top or left margin also takes one
		/// extra separator pixel.
		/// </summary>
		private Padding fixedPadding;
		private int horzScroll;
		private int vertScroll;
		private View view;
		/// <summary>
		/// Raw pane size; CorrectedSize raises it to MinSize for boundaries 1 and 2, but boundary 3
		/// still uses this raw value.
		/// </summary>
		private Size size;

		public event AreaEventHandler Invalidated;
		public event EventHandler ScrollChanged;
		public event EventHandler HorzScrollChanged;
		public event EventHandler VertScrollChanged;

		/// <summary>
		/// Band index captured by a left-button press, or -1 when nothing is captured; while set,
		/// mouse positions are clamped into that band.
		/// </summary>
		private int horzCapture = -1;
		private int vertCapture = -1;

		public Pane(BaseGrid grid) {
			this.grid = grid;
		}

		/// <summary>
		/// Smallest size that fits both margins plus the separator pixel after a nonzero top or
		/// left margin; e.g. Left 50 and Right 20 give width 71.
		/// </summary>
		public Size MinSize
		{ get {
			
				int fixedWidth = fixedPadding.Left + fixedPadding.Right;
				if (fixedPadding.Left > 0)
					fixedWidth++;
			
				int fixedHeight = fixedPadding.Top + fixedPadding.Bottom;
				if (fixedPadding.Top > 0)
					fixedHeight++;

				return new Size(fixedWidth, fixedHeight);
		}}


		private Size CorrectedSize
		{ get {
			Size minSize = MinSize;
			return new Size(Math.Max(size.Width, minSize.Width), Math.Max(size.Height, minSize.Height));
		}}



		/// <summary>
		/// Screen y of boundary 0–3 between the top band, the scrolling band and the bottom band;
		/// any other index throws. With Top 30, Bottom 20 and height 200 the results are 0, 31, 180
		/// and 200.
		/// </summary>
		private int GetRowOffset(int row) {
			switch (row) {
				default:
					throw new ArgumentException();
				case 0:
					return 0;
				case 1:
					if (fixedPadding.Top == 0)
						return 0;
					else
						return fixedPadding.Top + 1;
				case 2:
					if (fixedPadding.Bottom == 0)
						return CorrectedSize.Height;
					else {
						// The bottom band's start is held at or below the end of the top band, so
						// the scrolling band never gets a negative height.
						int res = CorrectedSize.Height - fixedPadding.Bottom;
						int min = GetRowOffset(1);
						if (res < min)
							res = min;
						return res;
					}
				case 3:
					return size.Height;
			}
		}

		/// <summary>
		/// Mirrors GetRowOffset horizontally, using the left and right margins and the widths.
		/// </summary>
		private int GetColumnOffset(int column) {
			switch (column) {
				default:
					throw new ArgumentException();
				case 0:
					return 0;
				case 1:
					if (fixedPadding.Left == 0)
						return 0;
					else
						return fixedPadding.Left + 1;
				case 2:
					if (fixedPadding.Right == 0)
						return CorrectedSize.Width;
					else {
						int res = CorrectedSize.Width - fixedPadding.Right;
						int min = GetColumnOffset(1);
						if (res < min)
							res = min;
						return res;
					}
				
				case 3:
					return size.Width;
			}
		}

		/// <summary>
		/// Screen rectangle of cell (row, column), each 0–2, spanning from that boundary to the
		/// next one.
		/// </summary>
		private Rectangle GetRectangle(int row, int column) {
			return Rectangle.FromLTRB(GetColumnOffset(column), GetRowOffset(row), GetColumnOffset(column + 1), GetRowOffset(row + 1));
		}

		/// <summary>
		/// View-space counterpart of GetRowOffset: margins sit at the view's own edges with no
		/// separator pixel, so boundaries 1 and 2 are Top and view height minus Bottom.
		/// </summary>
		private int GetViewRowOffset(int row) {
			switch (row) {
				default:
					throw new ArgumentException();
				case 0:
					return 0;
				case 1:
					return fixedPadding.Top;
				case 2:
					return view.GetSize().Height - fixedPadding.Bottom;
				case 3:
					return view.GetSize().Height;
			}
		}

		private int GetViewColumnOffset(int column) {
			switch (column) {
				default:
					throw new ArgumentException();
				case 0:
					return 0;
				case 1:
					return fixedPadding.Left;
				case 2:
					return view.GetSize().Width - fixedPadding.Right;
				case 3:
					return view.GetSize().Width;
			}
		}

		/// <summary>
		/// View-space rectangle of cell (row, column), the source area Draw copies from before
		/// scrolling is added.
		/// </summary>
		private Rectangle GetViewRectangle(int row, int column) {
			return Rectangle.FromLTRB(GetViewColumnOffset(column), GetViewRowOffset(row), GetViewColumnOffset(column + 1), GetViewRowOffset(row + 1));
		}

		/// <summary>
		/// The setter moves the event subscriptions from the old view to the new one, then raises
		/// ScrollChanged because the scroll ranges depend on the view's size; assigning the same
		/// view does nothing.
		/// </summary>
		public View View
		{ get {
			return view;
		} set {
			if (view == value)
				return;

			UnwireView();
			view = value;
			WireView();

			if (ScrollChanged != null)
				ScrollChanged(this, EventArgs.Empty);
		}}

		/// <summary>
		/// Setting the padding changes both layouts, so ScrollChanged is raised even when the value
		/// is unchanged.
		/// </summary>
		public Padding FixedPadding
		{ get {
			return fixedPadding;
		} set {
			fixedPadding = value;

			if (ScrollChanged != null)
				ScrollChanged(this, EventArgs.Empty);
		}}


		
		/// <summary>
		/// Visible width of the scrolling column less the pixel excluded at its right edge; e.g.
		/// Left 50, Right 0 and width 400 give 400 − 51 − 1 = 348.
		/// </summary>
		public int HorzScrollPage
		{ get {
			return GetColumnOffset(2) - GetColumnOffset(1) - 1;
		}}

		/// <summary>
		/// Full width of the view's scrolling column, the view width minus both margins.
		/// </summary>
		public int MaxHorzScroll
		{ get {
			return GetViewColumnOffset(2) - GetViewColumnOffset(1);
		}}


		public int VertScrollPage
		{ get {
			return GetRowOffset(2) - GetRowOffset(1) - 1;
		}}

		public int MaxVertScroll
		{ get {
			return GetViewRowOffset(2) - GetViewRowOffset(1);
		}}


		/// <summary>
		/// Raises Invalidated with an empty rectangle rather than a specific area.
		/// </summary>
		public void Invalidate() {
			if (Invalidated != null)
				Invalidated(this, new AreaEventArgs(Rectangle.Empty));
		}

		/// <summary>
		/// The setter stores the value as given, then replays the pointer, invalidates and notifies
		/// listeners, in that order.
		/// </summary>
		public int HorzScroll
		{ get {
			return horzScroll;
		} set {
			if (horzScroll == value)
				return;
			horzScroll = value;

			// Replaying the last mapped mouse move lets the view see the pointer over the content
			// that now lies beneath it.
			if (lastEventArgs != null)
				HandleMouseMove(lastEventArgs);

			Invalidate();

			if (HorzScrollChanged != null)
				HorzScrollChanged(this, EventArgs.Empty);
		}}

		/// <summary>
		/// Follows the same order as HorzScroll: replay the mouse move, invalidate, then raise
		/// VertScrollChanged.
		/// </summary>
		public int VertScroll
		{ get {
			return vertScroll;
		} set {
			if (vertScroll == value)
				return;
			vertScroll = value;

			if (lastEventArgs != null)
				HandleMouseMove(lastEventArgs);

			Invalidate();

			if (VertScrollChanged != null)
				VertScrollChanged(this, EventArgs.Empty);
		}}

		/// <summary>
		/// Setting Size raises no event and doesn't invalidate; the new layout takes effect on the
		/// next draw or mouse mapping.
		/// </summary>
		public Size Size
		{ get {
			return size;
		} set {
			if (size == value)
				return;
			size = value;
		}}

		/// <summary>
		/// Must run before view is replaced, since it removes the handlers from the current view;
		/// the new delegate instances compare equal to the added ones by target and method, so the
		/// removal works.
		/// </summary>
		void UnwireView() {
			if (view == null)
				return;

			view.Invalidated -= new AreaEventHandler(view_Invalidated);
			view.SizeChanged -= new EventHandler(view_SizeChanged);
			view.ShouldShow -= new AreaEventHandler(view_ShouldShow);
		}

		void WireView() {
			if (view == null)
				return;

			view.Invalidated += new AreaEventHandler(view_Invalidated);
			view.SizeChanged += new EventHandler(view_SizeChanged);
			view.ShouldShow += new AreaEventHandler(view_ShouldShow);
		}



		/// <summary>
		/// Scrolls just enough to bring a view point inside the scrolling column or row into sight;
		/// a coordinate inside a margin leaves that axis alone. E.g. Left 50, HorzScroll 100,
		/// visible width 300 and X 500 give scrolledX 350, so HorzScroll rises by 50 to 150.
		/// </summary>
		void view_ShouldShow(object sender, AreaEventArgs e) {
			Point point = e.Rectangle.Location;
			if (point.X >= GetViewColumnOffset(1) && point.X < GetViewColumnOffset(2)) {

				int scrolledX = point.X - GetViewColumnOffset(1) - HorzScroll;
				int viewWidth = GetColumnOffset(2) - GetColumnOffset(1);

				if (scrolledX < 0) {
					HorzScroll += scrolledX;
				}
				else if (scrolledX >= viewWidth) {
					HorzScroll += scrolledX - viewWidth;
				}


			}

			if (point.Y >= GetViewRowOffset(1) && point.Y < GetViewRowOffset(2)) {

				int scrolledY = point.Y - GetViewRowOffset(1) - VertScroll;
				int viewHeight = GetRowOffset(2) - GetRowOffset(1);

				if (scrolledY < 0) {
					VertScroll += scrolledY;
				}
				else if (scrolledY >= viewHeight) {
					VertScroll += scrolledY - viewHeight;
				}
			}
		}

		/// <summary>
		/// A change in view size alters MaxHorzScroll and MaxVertScroll, so scroll listeners are
		/// told before the pane is repainted.
		/// </summary>
		private void view_SizeChanged(object sender, EventArgs e) {
			if (ScrollChanged != null)
				ScrollChanged(this, EventArgs.Empty);

			if (Invalidated != null)
				Invalidated(this, new AreaEventArgs(Rectangle.Empty));
		}

		/// <summary>
		/// Forwards each view invalidation with an empty rectangle, dropping the view's own area.
		/// </summary>
		private void view_Invalidated(object sender, AreaEventArgs e) {
			if (Invalidated != null)
				Invalidated(this, new AreaEventArgs(Rectangle.Empty));
		}


		/// <summary>
		/// Draws the part of the view's source rectangle that fits the screen window: the drawn
		/// size is the overlap of source with dest's size placed at source's location, so it never
		/// exceeds either. The clip and transform are saved and restored so they don't carry over
		/// to the next region.
		/// </summary>
		private void DrawInWindow(Graphics graphics, Rectangle source, Rectangle dest) {
			Rectangle correctedDest = new Rectangle(source.Location, dest.Size);
			correctedDest.Intersect(source);

			if (correctedDest.Width == 0 || correctedDest.Height == 0)
				return;

			System.Drawing.Drawing2D.GraphicsState oldState = graphics.Save();

			Rectangle correctedSource = new Rectangle(source.Location, correctedDest.Size);
			Rectangle translatedDest = new Rectangle(dest.Location, correctedDest.Size);
			// The clip leaves out the window's last column and row, matching the band ranges
			// GetMouseLoc accepts.
			translatedDest.Width--;
			translatedDest.Height--;

			graphics.IntersectClip(translatedDest);
			// Moves the origin to the window's top-left corner; the view is given its source area
			// in view coordinates.
			graphics.TranslateTransform(translatedDest.Location.X, translatedDest.Location.Y);

			view.Draw(graphics, correctedSource);

			graphics.Restore(oldState);
		}


		/// <summary>
		/// Clears the pane, then draws up to nine regions. Corners appear only when both adjoining
		/// margins are nonzero and never scroll; the top and bottom bands shift by horzScroll, the
		/// left and right bands by vertScroll, and the always-drawn center by both.
		/// </summary>
		public void Draw(Graphics graphics) {
			graphics.Clear(SystemColors.AppWorkspace);

			if (view == null)
				return;

			Size viewSize = view.GetSize();

			if (fixedPadding.Left > 0 && fixedPadding.Top > 0) 
				DrawInWindow(graphics, GetViewRectangle(0, 0), GetRectangle(0, 0));

			if (fixedPadding.Top > 0) {
				Rectangle source = GetViewRectangle(0, 1);
				source.X += horzScroll;
				DrawInWindow(graphics, source, GetRectangle(0, 1));
			}

			if (fixedPadding.Top > 0 && fixedPadding.Right > 0) 
				DrawInWindow(graphics, GetViewRectangle(0, 2), GetRectangle(0, 2));

			if (fixedPadding.Left > 0) {
				Rectangle source = GetViewRectangle(1, 0);
				source.Y += vertScroll;
				DrawInWindow(graphics, source, GetRectangle(1, 0));
			}

			{
				Rectangle source = GetViewRectangle(1, 1);
				source.X += horzScroll;
				source.Y += vertScroll;
			
				DrawInWindow(graphics, source, GetRectangle(1, 1));
			}

			if (fixedPadding.Right > 0) {
				Rectangle source = GetViewRectangle(1, 2);
				source.Y += vertScroll;
				DrawInWindow(graphics, source, GetRectangle(1, 2));
			}

			if (fixedPadding.Left > 0 && fixedPadding.Bottom > 0) 
				DrawInWindow(graphics, GetViewRectangle(2, 0), GetRectangle(2, 0));

			if (fixedPadding.Bottom > 0) {
				Rectangle source = GetViewRectangle(2, 1);
				source.X += horzScroll;
				DrawInWindow(graphics, source, GetRectangle(2, 1));
			}

			if (fixedPadding.Bottom > 0 && fixedPadding.Right > 0) 
				DrawInWindow(graphics, GetViewRectangle(2, 2), GetRectangle(2, 2));
			
		}

		/// <summary>
		/// Maps a pane mouse point to view coordinates, using e.X − 1 and e.Y − 1; each band
		/// excludes its last pixel. E.g. with Left 50, horzScroll 10 and e.X 81, the value 80 falls
		/// in column 1 (from 51), so x = 80 − 51 + 50 + 10 = 89.
		/// </summary>
		private void GetMouseLoc(MouseEventArgs e, out int x, out int y, out int row, out int col) {
			// During a capture the point is mapped through the captured band even when it lies
			// outside it, then clamped to that band's view range, ending two pixels before its far
			// boundary.
			if (horzCapture != -1 && vertCapture != -1) {
				x = e.X - 1 - GetColumnOffset(horzCapture) + GetViewColumnOffset(horzCapture);
				y = e.Y - 1 - GetRowOffset(vertCapture) + GetViewRowOffset(vertCapture);

				if (horzCapture == 1) 
					x += horzScroll;
				if (vertCapture == 1)
					y += vertScroll;

				if (x < GetViewColumnOffset(horzCapture))
					x = GetViewColumnOffset(horzCapture);
				else if (x >= GetViewColumnOffset(horzCapture + 1) - 1)
					x = GetViewColumnOffset(horzCapture + 1) - 2;

				if (y < GetViewRowOffset(vertCapture))
					y = GetViewRowOffset(vertCapture);
				else if (y >= GetViewRowOffset(vertCapture + 1) - 1)
					y = GetViewRowOffset(vertCapture + 1) - 2;

				row = horzCapture;
				col = vertCapture;
				return;
			}
			else {

				x = -1;
				y = -1;
				row = -1;
				col = -1;

				// All three bands are tested, so only points outside every band map
				// to -1.
				for (int j = 0; j < 3; j++) {
				
					if (e.X - 1 >= GetColumnOffset(j) && e.X - 1 < GetColumnOffset(j + 1) - 1) {
						x = e.X - 1 - GetColumnOffset(j) + GetViewColumnOffset(j);
						if (j == 1) 
							x += horzScroll;
				
						col = j;
						break;
					}

				}

				for (int i = 0; i < 3; i++) {

					if (e.Y - 1 >= GetRowOffset(i) && e.Y - 1 < GetRowOffset(i + 1) - 1) {
						y = e.Y - 1 - GetRowOffset(i) + GetViewRowOffset(i);
						if (i == 1)
							y += vertScroll;

						row = i;
						break;
					}
				}

			}
		}

		/// <summary>
		/// Last mouse move that mapped into a band, kept in pane coordinates so the scroll setters
		/// can replay it.
		/// </summary>
		private MouseEventArgs lastEventArgs;

		public void HandleMouseMove(MouseEventArgs e) {
			int x, y, row, col;
			GetMouseLoc(e, out x, out y, out row, out col);

			if (x != -1 && y != -1) {
				view.HandleMouseMove(new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta));
				lastEventArgs = e;
			}
		}

		/// <summary>
		/// A left press inside a band captures that band, so a drag that leaves it still maps to
		/// clamped positions inside it.
		/// </summary>
		public void HandleMouseDown(MouseEventArgs e) {

			int x, y, row, col;
			GetMouseLoc(e, out x, out y, out row, out col);

			if (x != -1 && y != -1) {
				view.HandleMouseDown(new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta));

				if (e.Button == MouseButtons.Left) {
					horzCapture = col;
					vertCapture = row;
				}
			}
		}

		/// <summary>
		/// While capturing, x and y are clamped instead of being set to -1, so a release outside
		/// the band still reaches the view and ends the capture.
		/// </summary>
		public void HandleMouseUp(MouseEventArgs e) {
			int x, y, row, col;
			GetMouseLoc(e, out x, out y, out row, out col);

			if (x != -1 && y != -1) {
				view.HandleMouseUp(new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta));

				horzCapture = -1;
				vertCapture = -1;
			}
		}

		public void HandleDoubleClick(MouseEventArgs e) {
			int x, y, row, col;
			GetMouseLoc(e, out x, out y, out row, out col);

			if (x != -1 && y != -1) {
				view.HandleDoubleClick(new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta));
			}
		}

		/// <summary>
		/// Drag coordinates arrive in screen space, so they are converted to client coordinates and
		/// mapped like a mouse point; the effect the view picks is copied back, and a point outside
		/// every band gets None.
		/// </summary>
		public void HandleDragOver(DragEventArgs e) {
			Point point = new Point(e.X, e.Y);
			point = grid.PointToClient(point);

			MouseEventArgs mouseEventArgs = new MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, point.X, point.Y, 0);

			int x, y, row, col;
			GetMouseLoc(mouseEventArgs, out x, out y, out row, out col);

			if (x != -1 && y != -1) {
				DragEventArgs correctedArgs = new DragEventArgs(e.Data, e.KeyState, x, y, e.AllowedEffect, e.Effect);

				view.HandleDragOver(correctedArgs);

				e.Effect = correctedArgs.Effect;
			} else
				e.Effect = DragDropEffects.None;




		}

		/// <summary>
		/// Unlike HandleDragOver, a drop outside every band leaves e.Effect as it was.
		/// </summary>
		public void HandleDragDrop(DragEventArgs e) {
			Point point = new Point(e.X, e.Y);
			point = grid.PointToClient(point);

			MouseEventArgs mouseEventArgs = new MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, point.X, point.Y, 0);

			int x, y, row, col;
			GetMouseLoc(mouseEventArgs, out x, out y, out row, out col);

			if (x != -1 && y != -1) {
				DragEventArgs correctedArgs = new DragEventArgs(e.Data, e.KeyState, x, y, e.AllowedEffect, e.Effect);

				view.HandleDragDrop(correctedArgs);

				e.Effect = correctedArgs.Effect;
			}
		}

		public Point GetCellOffset(int Row, int Column) {
			return new Point(100, 100);
		}

	}
}
