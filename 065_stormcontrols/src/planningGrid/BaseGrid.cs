/*
 * Abstract grid control that frames a Pane with a one-pixel border and two scroll bars and
 * forwards mouse and drag input to it. A derived class must call Init with its ICellSource before
 * anything touches the view, because ActiveCell, Selection, Dispose and the other view-backed
 * members use it directly. When the pane reports a scroll change, UpdateScrollBars lays out the
 * pane and bars again. Each bar's ValueChanged pushes its value to the pane, and the pane's scroll
 * events push values back to the bars. The binding arrays map mouse input to actions, and
 * RaiseMouseAction and RaiseClickAction fire the public events for them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace storm.controls.planningGrid
{
    public abstract class BaseGrid : Control
    {
        /// <summary>
        /// Key for this event's slot in the control's shared Events list, so no delegate field is
        /// kept per instance.
        /// </summary>
        private static readonly object performingMouseActionEvent = new object();
        public event EventHandler ActiveCellChanged;
        public event EventHandler<MouseActionEventArgs> PerformingMouseAction
        {
            add
            {
                Events.AddHandler(performingMouseActionEvent, value);
            }
            remove
            {
                Events.RemoveHandler(performingMouseActionEvent, value);
            }
        }
        /// <summary>
        /// Looks the handler up by key; the cast yields null when nothing is subscribed, and
        /// raising is then skipped.
        /// </summary>
        protected virtual void OnPerformingMouseAction(MouseActionEventArgs e)
        {
            EventHandler<MouseActionEventArgs> temp = Events[performingMouseActionEvent] as EventHandler<MouseActionEventArgs>;
            if (temp != null)
                    temp(this, e);
        }
        private static readonly object performingClickActionEvent = new object();
        public event EventHandler<ClickActionEventArgs> PerformingClickAction
        {
            add
            {
                Events.AddHandler(performingClickActionEvent, value);
            }
            remove
            {
                Events.RemoveHandler(performingClickActionEvent, value);
            }
        }
        protected virtual void OnPerformingClickAction(ClickActionEventArgs e)
        {
            EventHandler<ClickActionEventArgs> temp = Events[performingClickActionEvent] as EventHandler<ClickActionEventArgs>;
            if (temp != null)
                temp(this, e);
        }
        /// <summary>
        /// Drawing surface; it sits one pixel inside the control, and only UpdateScrollBars sets
        /// its size.
        /// </summary>
        private readonly Pane pane;
        private readonly HScrollBar horzScroll = new HScrollBar();
        private readonly VScrollBar vertScroll = new VScrollBar();
        /// <summary>
        /// Null until Init runs.
        /// </summary>
        private View view;
        /// <summary>
        /// Default bindings: plain left button starts a new selection, Shift plus left adds to it,
        /// and plain right button begins drag and drop.
        /// </summary>
        private MouseActionBinding[] mouseActionBindings = new[] {
            new MouseActionBinding(
                BaseGridMouseActions.NewSelection,
                new MouseButtonInfo(MouseButtons.Left, Keys.None)),
            new MouseActionBinding(
                BaseGridMouseActions.AddSelection,
                new MouseButtonInfo(MouseButtons.Left, Keys.Shift)),
            new MouseActionBinding(
                BaseGridMouseActions.BeginDragDrop,
                new MouseButtonInfo(MouseButtons.Right, Keys.None))};
        /// <summary>
        /// Default: a single right click with no modifier keys maps to ShowContextMenu.
        /// </summary>
        private ClickActionBinding[] clickActionBindings = new[] {
            new ClickActionBinding(
                BaseGridClickActions.ShowContextMenu,
                new MouseClickInfo(false, MouseButtons.Right, Keys.None))};
        /// <summary>
        /// Scroll bars start hidden and are shown only once UpdateScrollBars finds content larger
        /// than the pane. The Opaque style tells WinForms not to erase the background, which is why
        /// OnPaint fills every region itself.
        /// </summary>
        public BaseGrid()
        {
            pane = new Pane(this);
            pane.Invalidated += new AreaEventHandler(pane_Invalidated);
            pane.ScrollChanged += new EventHandler(pane_ScrollChanged);
            pane.HorzScrollChanged += new EventHandler(pane_HorzScrollChanged);
            pane.VertScrollChanged += new EventHandler(pane_VertScrollChanged);
            Controls.Add(horzScroll);
            Controls.Add(vertScroll);
            horzScroll.Visible = false;
            horzScroll.ValueChanged += new EventHandler(horzScroll_ValueChanged);
            vertScroll.Visible = false;
            vertScroll.ValueChanged += new EventHandler(vertScroll_ValueChanged);
            DoubleBuffered = true;
            this.SetStyle(ControlStyles.Opaque, true);
            this.SetStyle(ControlStyles.StandardDoubleClick, true);
        }
        /// <summary>
        /// Uses view, so it relies on Init having run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                view.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Always reports true and ignores assignment, so drag events always reach the handlers
        /// below.
        /// </summary>
        public override bool AllowDrop
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        /// <summary>
        /// Creates the view over the cell source, gives it to the pane and subscribes to its
        /// padding and active-cell changes.
        /// </summary>
        protected void Init(ICellSource cellSource)
        {
            view = new View(cellSource, this);
            pane.View = view;
            view.FixedPaddingChanged += new EventHandler(view_FixedPaddingChanged);
            view.ActiveCellChanged += new EventHandler(view_ActiveCellChanged);
        }
        public CellLocation ActiveCell
        {
            get
            {
                return view.ActiveCell;
            }
            // Setting also scrolls the new cell into view.
            set
            {
                view.ActiveCell = value;
                view.ShowActiveCell();
            }
        }
        public int VertScrollPos
        {
            get
            {
                return vertScroll.Value;
            }
            // Goes through the scroll bar so vertScroll_ValueChanged carries it on to the pane; a
            // WinForms scroll bar rejects values outside Minimum..Maximum with
            // ArgumentOutOfRangeException.
            set
            {
                vertScroll.Value = value;
            }
        }
        public int MaxHorzScroll { get { return pane.MaxHorzScroll; } }
        public int MaxVertScroll { get { return pane.MaxVertScroll; } }
        /// <summary>
        /// With quiet true the value is passed to the view as quiet and the grid does not scroll to
        /// the cell.
        /// </summary>
        protected void SetActiveCell(CellLocation value, bool quiet)
        {
            view.SetActiveCell(value, quiet);
            if (!quiet)
            {
                view.ShowActiveCell();
            }
        }
        void view_ActiveCellChanged(object sender, EventArgs e)
        {
            OnActiveCellChanged(EventArgs.Empty);
        }
        /// <summary>
        /// Pane-to-bar direction of the scroll sync; vertScroll_ValueChanged is the bar-to-pane
        /// direction.
        /// </summary>
        void pane_VertScrollChanged(object sender, EventArgs e)
        {
            vertScroll.Value = pane.VertScroll;
        }
        void pane_HorzScrollChanged(object sender, EventArgs e)
        {
            // Copied only when there is horizontal content to scroll.
            if (pane.MaxHorzScroll > 0)
            {
                horzScroll.Value = pane.HorzScroll;
            }
        }
        void vertScroll_ValueChanged(object sender, EventArgs e)
        {
            // Ignored while there is no vertical scroll range.
            if (pane.MaxVertScroll > 0)
            {
                pane.VertScroll = vertScroll.Value;
            }
        }
        void horzScroll_ValueChanged(object sender, EventArgs e)
        {
            pane.HorzScroll = horzScroll.Value;
        }
        void pane_ScrollChanged(object sender, EventArgs e)
        {
            UpdateScrollBars();
        }
        /// <summary>
        /// Sizes the pane and both bars for the current client area and keeps the pane's offsets in
        /// range; runs on resize and whenever the pane reports a scroll change.
        /// </summary>
        private void UpdateScrollBars()
        {
            Size clientSize = ClientSize;
            // Leaves one pixel on each side for the border drawn in OnPaint, e.g. a 302x202 client
            // gives 300x200.
            clientSize.Width -= 2;
            clientSize.Height -= 2;
            // update pane size
            pane.Size = new Size(
                Math.Max(clientSize.Width, pane.MinSize.Width),
                Math.Max(clientSize.Height, pane.MinSize.Height));
            // If either direction has no scroll range, both bars are hidden and the pane keeps the
            // full area.
            if (pane.MaxHorzScroll < 1 || pane.MaxVertScroll < 1)
            {
                vertScroll.Visible = false;
                horzScroll.Visible = false;
                return;
            }
            bool horz = false;
            bool vert = false;
            bool invalid = true;
            // horzScrollHeight holds the vertical bar's width and is taken off the pane width when
            // that bar shows; vertScrollWidth holds the horizontal bar's height and is taken off
            // the pane height.
            int horzScrollHeight = SystemInformation.VerticalScrollBarWidth;
            int vertScrollWidth = SystemInformation.HorizontalScrollBarHeight;
            // Adding one bar shrinks the pane, which can make the other page too small and call
            // for the second bar, so the checks repeat until a pass adds nothing; each flag only
            // goes from false to true, so there are at most three passes. Example with 17-pixel
            // bars on 300x200: horizontal overflow makes the pane 300x183, and if the vertical
            // page then falls short it becomes 283x183.
            while (invalid)
            {
                invalid = false;
                if (!horz)
                {
                    // A page smaller than the content range means horizontal overflow.
                    if (pane.HorzScrollPage < pane.MaxHorzScroll)
                    {
                        horz = true;
                        pane.Size = new Size(
                            Math.Max(
                                pane.MinSize.Width,
                                (vert ? clientSize.Width - horzScrollHeight : clientSize.Width)),
                            Math.Max(
                                pane.MinSize.Height,
                                (clientSize.Height - vertScrollWidth)));
                        invalid = true;
                    }
                }
                if (!vert)
                {
                    if (pane.VertScrollPage < pane.MaxVertScroll)
                    {
                        vert = true;
                        pane.Size = new Size(
                            Math.Max(
                                pane.MinSize.Width,
                                clientSize.Width - horzScrollHeight),
                            Math.Max(
                                pane.MinSize.Height,
                                (horz ? clientSize.Height - vertScrollWidth : clientSize.Height)));
                        invalid = true;
                    }
                }
            }
            if (horz)
            {
                // The bar sits just below the pane, past the top border pixel, and spans the
                // pane's width.
                horzScroll.SetBounds(1, pane.Size.Height + 1, pane.Size.Width, vertScrollWidth);
                // Keeps the page inside the content after a resize; e.g. range 1000, page 300 and
                // offset 800 give 700.
                if ((pane.HorzScroll + pane.HorzScrollPage) >= pane.MaxHorzScroll)
                {
                    pane.HorzScroll = pane.MaxHorzScroll - pane.HorzScrollPage;
                }
                horzScroll.Value = pane.HorzScroll;
                // With Maximum at range minus one and LargeChange equal to the page, the highest
                // value a WinForms scroll bar lets the user reach is range minus page, which
                // matches the clamp above.
                horzScroll.Maximum = pane.MaxHorzScroll - 1;
                horzScroll.LargeChange = pane.HorzScrollPage > 0 ? pane.HorzScrollPage : 0;
                horzScroll.SmallChange = 10;
            }
            else
            {
                // Without a bar the content can't be scrolled back, so its offset is reset to 0.
                pane.HorzScroll = 0;
            }
            if (vert)
            {
                vertScroll.SetBounds(pane.Size.Width + 1, 1, horzScrollHeight, pane.Size.Height);
                if ((pane.VertScroll + pane.VertScrollPage) >= pane.MaxVertScroll)
                {
                    pane.VertScroll = pane.MaxVertScroll - pane.VertScrollPage;
                }
                vertScroll.Value = pane.VertScroll;
                vertScroll.Maximum = pane.MaxVertScroll - 1;
                vertScroll.LargeChange = pane.VertScrollPage > 0 ? pane.VertScrollPage : 0;
                vertScroll.SmallChange = 10;
            }
            else
            {
                pane.VertScroll = 0;
            }
            vertScroll.Visible = vert;
            horzScroll.Visible = horz;
        }
        public IGridSelection Selection
        {
            get
            {
                return view.Selection;
            }
        }
        void view_FixedPaddingChanged(object sender, EventArgs e)
        {
            pane.FixedPadding = view.FixedPadding;
        }
        void pane_Invalidated(object sender, AreaEventArgs e)
        {
            Invalidate();
        }
        /// <summary>
        /// Pane drawing is shifted one pixel so it lands inside the border; the shift is undone
        /// before the surrounding area is painted.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TranslateTransform(1, 1);
            pane.Draw(e.Graphics);
            e.Graphics.TranslateTransform(-1, -1);
            // Fills from the pane's lower-right corner to the client's, which covers the square
            // between the two bars; with the Opaque style nothing else paints it.
            if (pane.Size.Width < ClientSize.Width)
            {
                if (pane.Size.Height < ClientSize.Height)
                {
                    e.Graphics.FillRectangle(
                        SystemBrushes.Control,
                        Rectangle.FromLTRB(
                            pane.Size.Width,
                            pane.Size.Height,
                            ClientSize.Width,
                            ClientSize.Height));
                }
            }
            // The pane covers pixels 1 to its width and DrawRectangle spans width plus one pixels,
            // so pane.Width + 1 puts the frame just outside the pane; visible bars widen the frame
            // to enclose them.
            Rectangle border = new Rectangle(0, 0, pane.Size.Width + 1, pane.Size.Height + 1);
            if (vertScroll.Visible)
            {
                border.Width += SystemInformation.VerticalScrollBarWidth;
            }
            if (horzScroll.Visible)
            {
                border.Height += SystemInformation.HorizontalScrollBarHeight;
            }
            e.Graphics.DrawRectangle(
                SystemPens.ControlDarkDark,
                border);
        }
        /// <summary>
        /// Lays out the pane and bars again for the new size and repaints the whole control.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            UpdateScrollBars();
            Invalidate();
            base.OnSizeChanged(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            pane.HandleMouseMove(e);
            base.OnMouseMove(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Takes focus on any press so keyboard input reaches the grid.
            Select();
            pane.HandleMouseDown(e);
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            pane.HandleMouseUp(e);
            base.OnMouseUp(e);
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            pane.HandleDoubleClick(e);
            base.OnMouseDoubleClick(e);
        }
        /// <summary>
        /// Scrolls by the raw wheel delta, subtracted so a negative delta moves down, then clamps
        /// between Minimum and the last full page, MaxVertScroll minus VertScrollPage, itself kept
        /// within the bar's bounds. Example: range 1000 and page 300 give a limit of 700; from 650
        /// a delta of -120 gives 770, cut to 700; from 50 a delta of 120 gives -70, raised to
        /// Minimum.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            int newValue = vertScroll.Value - e.Delta;
            if (vertScroll.Minimum > newValue)
            {
                vertScroll.Value = vertScroll.Minimum;
                return;
            }
            int maxValue = pane.MaxVertScroll - pane.VertScrollPage;
            if (maxValue < vertScroll.Minimum)
            {
                maxValue = vertScroll.Minimum;
            }
            if (maxValue > vertScroll.Maximum)
            {
                maxValue = vertScroll.Maximum;
            }
            if (maxValue < newValue)
            {
                vertScroll.Value = maxValue;
                return;
            }
            vertScroll.Value = newValue;
        }
        /// <summary>
        /// Raises with EventArgs.Empty whatever e holds.
        /// </summary>
        protected virtual void OnActiveCellChanged(EventArgs e)
        {
            if (ActiveCellChanged != null)
            {
                ActiveCellChanged(this, EventArgs.Empty);
            }
        }
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            pane.HandleDragOver(drgevent);
            base.OnDragOver(drgevent);
        }
        /// <summary>
        /// Handled like DragOver so the drop effect is set as soon as the drag enters.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            pane.HandleDragOver(drgevent);
            base.OnDragEnter(drgevent);
        }
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            pane.HandleDragDrop(drgevent);
            base.OnDragDrop(drgevent);
        }
        /// <summary>
        /// Empty hooks for derived grids to override.
        /// </summary>
        public virtual void ShowContextMenu()
        {
        }
        public virtual void ShowSpotContextMenu()
        {
        }
        /// <summary>
        /// Hand out the live arrays, unlike the Get methods, which return copies.
        /// </summary>
        internal System.Collections.Generic.IEnumerable<MouseActionBinding> MouseActionBindingsInternal
        {
            get
            {
                return this.mouseActionBindings;
            }
        }
        internal System.Collections.Generic.IEnumerable<ClickActionBinding> ClickActionBindingsInternal
        {
            get
            {
                return this.clickActionBindings;
            }
        }
        /// <summary>
        /// Stores a copy, so later edits to the caller's array don't change the grid's bindings;
        /// the defaults are replaced entirely.
        /// </summary>
        public void SetMouseActionBindings(MouseActionBinding[] bindings)
        {
            mouseActionBindings = new MouseActionBinding[bindings.Length];
            bindings.CopyTo(mouseActionBindings, 0);
        }
        public MouseActionBinding[] GetMouseActionBindings()
        {
            MouseActionBinding[] bindings = new MouseActionBinding[mouseActionBindings.Length];
            mouseActionBindings.CopyTo(bindings, 0);
            return bindings;
        }
        public void SetClickActionBindings(ClickActionBinding[] bindings)
        {
            clickActionBindings = new ClickActionBinding[bindings.Length];
            bindings.CopyTo(clickActionBindings, 0);
        }
        public ClickActionBinding[] GetClickActionBindings()
        {
            ClickActionBinding[] bindings = new ClickActionBinding[clickActionBindings.Length];
            clickActionBindings.CopyTo(bindings, 0);
            return bindings;
        }
        /// <summary>
        /// Appends after the existing bindings, keeping their order; duplicates are kept as they
        /// are.
        /// </summary>
        protected void AddClickActionBindings(ClickActionBinding[] newBindings)
        {
            ClickActionBinding[] temp =
                new ClickActionBinding[newBindings.Length + clickActionBindings.Length];
            clickActionBindings.CopyTo(temp, 0);
            newBindings.CopyTo(temp, clickActionBindings.Length);
            clickActionBindings = temp;
        }
        protected void AddMouseActionBindings(MouseActionBinding[] newBindings)
        {
            MouseActionBinding[] temp =
                new MouseActionBinding[newBindings.Length + mouseActionBindings.Length];
            mouseActionBindings.CopyTo(temp, 0);
            newBindings.CopyTo(temp, mouseActionBindings.Length);
            mouseActionBindings = temp;
        }
        /// <summary>
        /// Let other types in the assembly fire the public action events through the protected
        /// virtual raisers, so overrides in derived grids still run.
        /// </summary>
        internal void RaiseMouseAction(MouseActionEventArgs e)
        {
            OnPerformingMouseAction(e);
        }
        internal void RaiseClickAction(ClickActionEventArgs e)
        {
            OnPerformingClickAction(e);
        }
        /// <summary>
        /// Converts the view's active-cell position from content coordinates to scrolled pane
        /// coordinates; e.g. (400, 250) with offsets 100 and 50 gives (300, 200).
        /// </summary>
        protected Point GetActiveCellPlace()
        {
            Point temp = view.GetActiveCellPlace();
            temp.X -= pane.HorzScroll;
            temp.Y -= pane.VertScroll;
            return temp;
        }
        public void UpdateGridSize(float scale)
        {
            view.UpdateGridSize(scale);
        }
    }
    /// <summary>
    /// Action identity used in the click bindings; ClickAction has no members or equality override,
    /// so actions compare by reference.
    /// </summary>
    public static class BaseGridClickActions
    {
        public static readonly ClickAction ShowContextMenu = new ClickAction();
    }
    /// <summary>
    /// Identities for the default mouse bindings at the top of BaseGrid.
    /// </summary>
    public static class BaseGridMouseActions
    {
        public static readonly MouseAction NewSelection = new MouseAction();
        public static readonly MouseAction AddSelection = new MouseAction();
        public static readonly MouseAction BeginDragDrop = new MouseAction();
    }
}
