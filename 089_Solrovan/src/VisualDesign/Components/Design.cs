/*
 * Runs an interactive design surface on a PictureBox. Drawing, zoom and view state are handed to
 * an inner DesignControl, and mouse input becomes hovering, selecting, dragging and resizing of
 * design objects. Mouse handlers turn pixel positions into field coordinates from the view offset
 * and scale, and test objects against the cursor after passing their rectangles through the
 * drawing object's normalizing. A left press decides what the gesture is: grab a resize mark, pick
 * objects, or start a rubber-band region. Each move then applies the change since the previous
 * move, and the release applies the last move, clears the gesture state in the private fields and
 * finishes any region selection.
 */
namespace Solrovan.VisualDesign.Components
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Solrovan.VisualDesign.ControlModel;

    public class Design : PictureBox, IVDesignComponent, IVDesignDrawingBase
    {

        #region Events

        public event EventDelegate Redrawed;
        public event EventDelegate Repainted;
        public event EventDelegate BeginSavedToXML;
        public event EventDelegate EndSavedToXML;
        public event EventDelegate BeginLoadedFromXML;
        public event EventDelegate EndLoadedFromXML;
        /// <summary>
        /// The four mouse-related events below are raised with a null sender by their On methods,
        /// so handlers must take the objects from the event arguments.
        /// </summary>
        public event MouseObjectsMovedEventDelegate MouseObjectsMoved;
        public event MouseInObjectEventDelegate MouseInObject;
        public event MouseInObjectEventDelegate MouseClickInObject;
        public event ObjectResizeEventDelegate ObjectResize;

        /// <summary>
        /// Each On method raises its event only when a handler is attached; the six document-level
        /// ones pass this control as sender.
        /// </summary>
        public virtual void OnRedrawed(EventArgs ea)
        {
            if (Redrawed != null) Redrawed(this, ea);
        }
        public virtual void OnRepainted(EventArgs ea)
        {
            if (Repainted != null) Repainted(this, ea);
        }
        public virtual void OnBeginSavedToXML(EventArgs ea)
        {
            if (BeginSavedToXML != null) BeginSavedToXML(this, ea);
        }
        public virtual void OnEndSavedToXML(EventArgs ea)
        {
            if (EndSavedToXML != null) EndSavedToXML(this, ea);
        }
        public virtual void OnBeginLoadedFromXML(EventArgs ea)
        {
            if (BeginLoadedFromXML != null) BeginLoadedFromXML(this, ea);
        }
        public virtual void OnEndLoadedFromXML(EventArgs ea)
        {
            if (EndLoadedFromXML != null) EndLoadedFromXML(this, ea);
        }
        /// <summary>
        /// Raised from Design_MouseMove after each drag step, with the list of selected objects.
        /// </summary>
        public virtual void OnMouseMoveObjects(MouseObjectsMovedEventArgs ea)
        {
            if (MouseObjectsMoved != null) MouseObjectsMoved(null, ea);
        }
        public virtual void OnMouseInObject(MouseInObjectEventArgs ea)
        {
            if (MouseInObject != null) MouseInObject(null, ea);
        }
        /// <summary>
        /// Raised on every mouse move while the left button is held over an object, not once per
        /// click.
        /// </summary>
        public virtual void OnMouseClickInObject(MouseInObjectEventArgs ea)
        {
            if (MouseClickInObject != null) MouseClickInObject(null, ea);
        }
        /// <summary>
        /// Raised after each resize step with the object being resized and its new size.
        /// </summary>
        public virtual void OnObjectResize(ObjectResizeEventArgs ea)
        {
            if (ObjectResize != null) ObjectResize(null, ea);
        }

        #endregion

        #region Consts

        /// <summary>
        /// One tooltip for the whole surface; the hover pass swaps its text to the object under the
        /// cursor, or to an empty string when that object has none.
        /// </summary>
        private ToolTip _toolTip = new ToolTip();
        #endregion

        #region Contruct

        /// <summary>
        /// Both constructors wire the mouse handlers before Initialize, which creates the inner
        /// design control and calls its Redraw once.
        /// </summary>
        public Design()
        {
            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// Registers with the container before initializing, so container must not be null.
        /// </summary>
        public Design(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// Инициализиция
        /// </summary>
        private void Initialize()
        {
            // Clears every gesture flag so no drag, resize or region selection is in progress when
            // the first mouse input arrives.
            _IsMouseDownLeft = false;
            _IsStopResizeMinX = false;
            _IsStopResizeMinY = false;
            _IsMovedObjects = false;
            _IsMovedResizeMark = false;
            _SelectedResizingObject = null;
            _SelectedResizeMark = null;
            _IsSelectingRegion = false;
            _RectRegion = new Rectangle(0, 0, 0, 0);
            // Keyboard state queried on mouse events to detect a held Ctrl key, which turns clicks
            // into toggles and makes region selection additive.
            _KeyPressed = new Microsoft.VisualBasic.Devices.Keyboard();
            _Design = new DesignControl();
            // Parent is assigned before the Redraw at the end of this method, so the first draw
            // already has this control as its parent.
            _Design.Parent = this;
            // Delays are in milliseconds: the tip appears after one second and hides one second
            // later, and ShowAlways lets it show even when the form is not active.
            _toolTip.AutoPopDelay = 1000;
            _toolTip.InitialDelay = 1000;
            _toolTip.ReshowDelay = 500;
            _toolTip.ShowAlways = true;
            _Design.Redraw();
        }
        #endregion

        #region PictureBox override

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All interaction in this class starts from the handlers wired here; SizeChanged causes a
        /// full Redraw of the inner control.
        /// </summary>
        private void InitializeComponent()
        {
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            MouseDown += new MouseEventHandler(Design_MouseDown);
            MouseMove += new MouseEventHandler(Design_MouseMove);
            MouseClick += new MouseEventHandler(Design_MouseClick);
            MouseUp += new MouseEventHandler(Design_MouseUp);
            SizeChanged += new EventHandler(Design_SizeChanged);
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
        #endregion

        #region Class private

        /// <summary>
        /// Установить координаты курсора в переменные
        /// </summary>
        private void SetMouseCoords(int X, int Y)
        {
            // Stores raw control-pixel coordinates; IsMouseInRect and IsMouseInRectNoNormalize
            // read them, so they must be set before those checks run.
            _iMouseX = X;
            _iMouseY = Y;
        }
        #endregion

        #region Class public

        /// <summary>
        /// Сохранить данные в XML
        /// </summary>
        public void SaveToXML(string FileName)
        {
        }

        /// <summary>
        /// Загрузить данные с XML
        /// </summary>
        public void LoadFromXML(string FileName)
        {
        }

        /// <summary>
        /// Очистить все выделенные объекты
        /// </summary>
        public void ClearAllSellections()
        {
            // Only objects that are both visible and selected are deselected, and one Repaint
            // follows the whole loop.
            foreach (AVDesignControlObject VDObject in _Design.Objects)
            {
                if (VDObject.Visible && VDObject.IsSelected)
                {
                    _Design.RemoveSelection(VDObject);
                }
            }
            _Design.Repaint();
        }

        /// <summary>
        /// Проверить, курсор мыши в формате без нормализации
        /// </summary>
        internal bool IsMouseInRectNoNormalize(Rectangle Rect)
        {
            // Compares the raw pixel cursor with the rectangle as given, edges included: a
            // rectangle at X 20 with width 10 matches cursor X 20 through 30. Resize mark
            // rectangles are tested this way.
            int X = _iMouseX;
            int Y = _iMouseY;
            int RX = Rect.X;
            int RY = Rect.Y;
            int RW = Rect.Width;
            int RH = Rect.Height;
            return (X >= RX && X <= RX + RW && Y >= RY && Y <= RY + RH);
        }

        /// <summary>
        /// Проверить, курсор мыши в формате
        /// </summary>
        internal bool IsMouseInRect(Rectangle Rect)
        {
            // The rectangle's position and size go through DesignDraw's XYNormalizing and
            // HWNormalizing before the inclusive comparison with the pixel cursor; object
            // rectangles are tested this way.
            int X = _iMouseX;
            int Y = _iMouseY;
            int RX;
            int RY;
            _Design.DesignDraw.XYNormalizing(Rect.X, Rect.Y, out RX, out RY);
            int RW;
            int RH;
            // HWNormalizing takes height before width, in its inputs and in its outputs.
            _Design.DesignDraw.HWNormalizing(Rect.Height, Rect.Width, out RH, out RW);
            return (X >= RX && X <= RX + RW && Y >= RY && Y <= RY + RH);
        }

        /// <summary>
        /// Проверить, курсор мыши в прямоугольнике
        /// </summary>
        internal bool IsMouseInRect(Point Location, Size Size)
        {
            // Builds the rectangle from an object's Location and Size and tests it with the
            // normalizing check.
            Rectangle Rect = new Rectangle(Location.X, Location.Y, Size.Width, Size.Height);
            return IsMouseInRect(Rect);
        }

        /// <summary>
        /// Проверить, содержит ли прямоугольник одного размера другой прямоугольник другого размера
        /// </summary>
        internal bool IsRectInRect(Rectangle Rect, Rectangle InRect)
        {
            // Both rectangles pass through the same normalizing. The result is true only when
            // InRect encloses Rect on all four sides, touching edges included;
            // SelectingObjectsInRegion passes the object first and the region second.
            int RX;
            int RY;
            _Design.DesignDraw.XYNormalizing(Rect.X, Rect.Y, out RX, out RY);
            int RW;
            int RH;
            _Design.DesignDraw.HWNormalizing(Rect.Height, Rect.Width, out RH, out RW);

            int IX;
            int IY;
            _Design.DesignDraw.XYNormalizing(InRect.X, InRect.Y, out IX, out IY);
            int IW;
            int IH;
            _Design.DesignDraw.HWNormalizing(InRect.Height, InRect.Width, out IH, out IW);
            return (IX <= RX && IY <= RY && (IX + IW >= RX + RW && IY + IH >= RY + RH));
        }
        #endregion

        #region Get/Set

        /// <summary>
        /// Выделенные объекты
        /// </summary>
        public List<AVDesignControlObject> SelectedObjects
        {
            get
            {
                return _Design.SelectedObjects;
            }
        }

        private ContextMenuStrip _contextMenuByElements;
        /// <summary>
        /// Shown by a right press only while at least one object is selected; leaving it null
        /// disables it.
        /// </summary>
        public ContextMenuStrip ContextMenuByElements
        {
            get
            {
                return _contextMenuByElements;
            }
            set
            {
                if (_contextMenuByElements == value) return;
                _contextMenuByElements = value;
            }
        }

        /// <summary>
        /// Объект отрисовки
        /// </summary>
        public AVDesignDrawing DesignDraw
        {
            get
            {
                return _Design.DesignDraw;
            }
        }

        /// <summary>
        /// Отображать ли сетку
        /// </summary>
        public bool GridView
        {
            get
            {
                return _Design.GridView;
            }
            set
            {
                _Design.GridView = value;
            }
        }

        /// <summary>
        /// Тип отображения графических примитивов
        /// </summary>
        public EViewType ViewType
        {
            get
            {
                return _Design.ViewType;
            }
            set
            {
                _Design.ViewType = value;
            }
        }

        /// <summary>
        /// Масштаб экрана в процентах
        /// </summary>
        public float Mashtab
        {
            // Scale in percent; Design_MouseMove divides pixel offsets by Mashtab / 100, so a
            // value of 200 halves them.
            get
            {
                return _Design.Mashtab;
            }
            set
            {
                _Design.Mashtab = value;
            }
        }

        /// <summary>
        /// Field-coordinate cursor from the last mouse move. The next move measures its delta from
        /// it, and a new region selection uses it as the start corner.
        /// </summary>
        int _liMouseInMashtabX;
        public int liMouseInMashtabX
        {
            get
            {
                return _liMouseInMashtabX;
            }
        }

        int _liMouseInMashtabY;
        public int liMouseInMashtabY
        {
            get
            {
                return _liMouseInMashtabY;
            }
        }

        /// <summary>
        /// Set by SelectingObjects when a left press hits no object, and cleared on release after
        /// the region is applied.
        /// </summary>
        private bool _IsSelectingRegion;
        public bool IsSelectingRegion
        {
            get
            {
                return _IsSelectingRegion;
            }
            set
            {
                _IsSelectingRegion = value;
            }
        }

        /// <summary>
        /// Holds the region's start point with zero size while the button is held, and the
        /// normalized rectangle after SelectingObjectsInRegion runs.
        /// </summary>
        private Rectangle _RectRegion;
        public Rectangle RectRegion
        {
            get
            {
                return _RectRegion;
            }
            set
            {
                _RectRegion = value;
            }
        }

        public IVDesignControlProperties DesignControl
        {
            get
            {
                return _Design;
            }
        }

        /// <summary>
        /// The explicit IVDesignComponent Width and Height and IVDesignDrawingBase.Image forward to
        /// the PictureBox's own members.
        /// </summary>
        int Solrovan.VisualDesign.ControlModel.IVDesignComponent.Width
        {
            get
            {
                return Width;
            }
            set
            {
                Width = value;
            }
        }
        Image IVDesignDrawingBase.Image
        {
            get
            {
                return base.Image;
            }
            set
            {
                base.Image = value;
            }
        }
        
        int Solrovan.VisualDesign.ControlModel.IVDesignComponent.Height
        {
            get
            {
                return Height;
            }
            set
            {
                Height = value;
            }
        }

        /// <summary>
        /// Координата X вида
        /// </summary>
        public int ViewX
        {
            get
            {
                return _Design.DesignDraw.ViewX;
            }
            set
            {
                // Changing the view offset repaints at once, so each assignment costs a full
                // repaint.
                _Design.DesignDraw.ViewX = value;
                _Design.Repaint();
            }
        }

        /// <summary>
        /// Координата Y вида
        /// </summary>
        public int ViewY
        {
            get
            {
                return _Design.DesignDraw.ViewY;
            }
            set
            {
                _Design.DesignDraw.ViewY = value;
                _Design.Repaint();
            }
        }

        /// <summary>
        /// Высота вида
        /// </summary>
        public int ViewHeight
        {
            get
            {
                // Taken from the inner control's image, so it is the drawn bitmap size; RealHeight
                // and RealWidth give the field size.
                return _Design.Image.Height; ;
            }
        }

        /// <summary>
        /// Ширина вида
        /// </summary>
        public int ViewWidth
        {
            get
            {
                return _Design.Image.Width;
            }
        }

        /// <summary>
        /// Реальная высота поля исходя из расчета (0;0) = (0;0)
        /// </summary>
        public long RealHeight
        {
            get
            {
                return _Design.DesignDraw.RealHeight;
            }
            set
            {
                _Design.DesignDraw.RealHeight = value;
            }
        }

        /// <summary>
        /// Реальная ширина поля исходя из расчета (0;0) = (0;0)
        /// </summary>
        public long RealWidth
        {
            get
            {
                return _Design.DesignDraw.RealWidth;
            }
            set
            {
                _Design.DesignDraw.RealWidth = value;
            }
        }

        /// <summary>
        /// Координата курсора мыши по X
        /// </summary>
        public int MouseX
        {
            get
            {
                return _iMouseX;
            }
        }

        /// <summary>
        /// Координата курсора мыши по Y
        /// </summary>
        public int MouseY
        {
            get
            {
                return _iMouseY;
            }
        }

        /// <summary>
        /// Координата курсора мыши по X в координатах вида
        /// </summary>
        public long MouseInMashtabX
        {
            // Same values as liMouseInMashtabX and liMouseInMashtabY, widened to long.
            get
            {
                return _liMouseInMashtabX;
            }
        }

        /// <summary>
        /// Координата курсора мыши по У в координатах вида
        /// </summary>
        public long MouseInMashtabY
        {
            get
            {
                return _liMouseInMashtabY;
            }
        }
        #endregion

        #region Methods
        private Microsoft.VisualBasic.Devices.Keyboard _KeyPressed;
        private int _iMouseX;
        private int _iMouseY;
        /// <summary>
        /// True between a left press and its release; while it is set, each mouse move drags or
        /// resizes.
        /// </summary>
        private bool _IsMouseDownLeft;
        /// <summary>
        /// Set when a resize is clamped at the minimum size so the clamp is applied once. Cleared
        /// when the cursor leaves the clamp zone or the button is released.
        /// </summary>
        private bool _IsStopResizeMinX;
        private bool _IsStopResizeMinY;
        /// <summary>
        /// Set once a resize or drag step has happened. While this flag or _IsMovedObjects is true
        /// the hover pass is skipped, so the cursor shape does not change mid-gesture.
        /// </summary>
        private bool _IsMovedResizeMark;
        /// <summary>
        /// Object and mark captured by SelectingObjects when the press lands on an enabled resize
        /// mark; a non-null mark switches moves from dragging to resizing.
        /// </summary>
        private AVDesignControlObject _SelectedResizingObject;
        private ResizePoints _SelectedResizeMark;
        private bool _IsMovedObjects;
        private IVDesignControlProperties _Design;

        /// <summary>
        /// Every size change of the control redraws the inner design control.
        /// </summary>
        private void Design_SizeChanged(object sender, EventArgs e)
        {
            _Design.Redraw();
        }

        private void Design_MouseMove(object sender, MouseEventArgs e)
        {
            // The pixel position is stored first because the hover tests below compare against it.
            SetMouseCoords(e.X, e.Y);
            // Вычисление координат курсора в координатах поля
            int X = _Design.DesignDraw.ViewX + (int)(_iMouseX / (_Design.DesignDraw.Mashtab / 100.0f));
            int Y = _Design.DesignDraw.ViewY + (int)(_iMouseY / (_Design.DesignDraw.Mashtab / 100.0f));
            // Перемещние мыши относительно точки начала нажатия левой клавиши
            int iLocationX = X - _liMouseInMashtabX;
            int iLocationY = Y - _liMouseInMashtabY;
            _liMouseInMashtabX = X;
            _liMouseInMashtabY = Y;
            // Hover pass, skipped during a drag or resize: resets the cursor to default, then
            // picks one from the objects under the cursor.
            if (!_IsMovedObjects && !_IsMovedResizeMark)
            {
                Cursor = Cursors.Default;
                bool InRectAll = false;
                // Фильтрация для проверки видимости, и возможности нахождения в объекте курсора
                foreach (AVDesignControlObject VDObject in _Design.Objects)
                {
                    if (VDObject.Visible && VDObject.IsSeeMouse)
                    {
                        if (VDObject.InView && IsMouseInRect(VDObject.Location, VDObject.Size))
                        {
                            // The tooltip and the events are updated for every object under the
                            // cursor, so where objects overlap the last one in list order sets the
                            // tooltip.
                            if (VDObject.ToolTip != null) _toolTip.SetToolTip(this, VDObject.ToolTip);
                            else _toolTip.SetToolTip(this, string.Empty);
                            OnMouseInObject(new MouseInObjectEventArgs(VDObject));
                            if (_IsMouseDownLeft)
                            {
                                OnMouseClickInObject(new MouseInObjectEventArgs(VDObject));
                            }
                        }
                        // Move and resize cursors appear only on selected objects and not while
                        // Ctrl is held, because a Ctrl press toggles selection instead of
                        // dragging.
                        if (VDObject.InView && VDObject.IsSelected && !_KeyPressed.CtrlKeyDown)
                        {
                            // SizeAll is set only for the first selected object under the cursor;
                            // a resize mark matched afterwards still replaces it.
                            if (!InRectAll && IsMouseInRect(VDObject.Location, VDObject.Size))
                            {
                                Cursor = Cursors.SizeAll;
                                InRectAll = true;
                            }
                            foreach (ResizePoints RP in VDObject.ResizePoints)
                            {
                                // Resize marks are hit-tested in raw pixels, and the break stops
                                // at the first matching mark of this object.
                                if (RP.Enabled && IsMouseInRectNoNormalize(RP.Rect))
                                {
                                    // Vertical sides get SizeNS, horizontal sides SizeWE, and the
                                    // two diagonals SizeNWSE or SizeNESW; dirNone keeps the cursor
                                    // already chosen.
                                    switch (RP.Direction)
                                    {
                                        case EResizePointDirections.dirNone: { break; }
                                        case EResizePointDirections.dirTop: { Cursor = Cursors.SizeNS; break; }
                                        case EResizePointDirections.dirBottom: { Cursor = Cursors.SizeNS; break; }
                                        case EResizePointDirections.dirLeft: { Cursor = Cursors.SizeWE; break; }
                                        case EResizePointDirections.dirRight: { Cursor = Cursors.SizeWE; break; }
                                        case EResizePointDirections.dirTopLeft: { Cursor = Cursors.SizeNWSE; break; }
                                        case EResizePointDirections.dirBottomRight: { Cursor = Cursors.SizeNWSE; break; }
                                        case EResizePointDirections.dirBottomLeft: { Cursor = Cursors.SizeNESW; break; }
                                        case EResizePointDirections.dirTopRight: { Cursor = Cursors.SizeNESW; break; }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // Перемещение объекта
            if (_IsMouseDownLeft)
            {
                // Перемещение объекта
                if (_SelectedResizeMark == null && !_KeyPressed.CtrlKeyDown)
                {
                    // Перемещение объекта
                    foreach (AVDesignControlObject VDObject in _Design.SelectedObjects)
                    {
                        // Each selected object moves by the same field delta, so their relative
                        // layout is kept.
                        VDObject.Location = new Point(VDObject.Location.X + iLocationX, VDObject.Location.Y + iLocationY);
                    }
                    OnMouseMoveObjects(new MouseObjectsMovedEventArgs(_Design.SelectedObjects));
                    // Marks the drag as started, which suppresses the hover pass until release.
                    _IsMovedObjects = true;
                    _Design.Repaint();
                }
                // Изминение размера объекта
                if (_SelectedResizeMark != null && !_KeyPressed.CtrlKeyDown)
                {
                    AVDesignControlObject VDObject = _SelectedResizingObject;
                    // Minimum width and height in field units; the steps below never take a
                    // dimension under it.
                    int iMinimumSize = 10;
                    // iResizePointTop holds the bottom edge (Y plus height) and iResizePointLeft
                    // the right edge: the edges that stay fixed while the top or left is dragged.
                    int iResizePointTop = VDObject.Location.Y + VDObject.Size.Height;
                    int iResizePointLeft = VDObject.Location.X + VDObject.Size.Width;
                    bool IsNotFixIndex = false;
                    bool IsTop = false, IsLeft = false, IsBottom = false, IsRight = false;
                    // For a corner mark, look for disabled side marks that meet at that corner.
                    if (_SelectedResizeMark.Direction == EResizePointDirections.dirBottomRight ||
                        _SelectedResizeMark.Direction == EResizePointDirections.dirBottomLeft ||
                        _SelectedResizeMark.Direction == EResizePointDirections.dirTopRight ||
                        _SelectedResizeMark.Direction == EResizePointDirections.dirTopLeft)
                    {
                        foreach (ResizePoints RP in VDObject.ResizePoints)
                        {
                            if (_SelectedResizeMark.Direction == EResizePointDirections.dirTopLeft)
                            {
                                if (RP.Direction == EResizePointDirections.dirTop && !RP.Enabled) IsTop = true;
                                if (RP.Direction == EResizePointDirections.dirLeft && !RP.Enabled) IsLeft = true;
                            }
                            if (_SelectedResizeMark.Direction == EResizePointDirections.dirTopRight)
                            {
                                if (RP.Direction == EResizePointDirections.dirTop && !RP.Enabled) IsTop = true;
                                if (RP.Direction == EResizePointDirections.dirRight && !RP.Enabled) IsRight = true;
                            }
                            if (_SelectedResizeMark.Direction == EResizePointDirections.dirBottomLeft)
                            {
                                if (RP.Direction == EResizePointDirections.dirBottom && !RP.Enabled) IsBottom = true;
                                if (RP.Direction == EResizePointDirections.dirLeft && !RP.Enabled) IsLeft = true;
                            }
                            if (_SelectedResizeMark.Direction == EResizePointDirections.dirBottomRight)
                            {
                                if (RP.Direction == EResizePointDirections.dirBottom && !RP.Enabled) IsBottom = true;
                                if (RP.Direction == EResizePointDirections.dirRight && !RP.Enabled) IsRight = true;
                            }
                        }
                    }

                    // True when any of the four flags is set, meaning a side mark next to the
                    // dragged corner is disabled; always false for side marks. In that case the
                    // corner moves by equal steps on both axes.
                    IsNotFixIndex = (IsTop || IsLeft) || (IsTop || IsRight) || (IsBottom || IsLeft) || (IsBottom || IsRight);

                    int DifferenceY = 0;
                    int DifferenceX = 0;
                    // Average of the absolute deltas, used as the common step: deltas of 4 and 6
                    // give 5.
                    int DifferenceInMouseXY = (Math.Abs(iLocationX) + Math.Abs(iLocationY)) / 2;
                    int DifferenceInMouseYX_YExt = 0;
                    int DifferenceInMouseYX_XExt = 0;
                    // The common step applies only to movement along the corner's own diagonal;
                    // other directions leave both values at zero. For bottom-right, X +4 and Y +6
                    // give +5 and +5, while X +4 and Y -6 give 0 and 0.
                    if (iLocationY != 0 && iLocationX != 0)
                    {
                        if (_SelectedResizeMark.Direction == EResizePointDirections.dirTopLeft ||
                            _SelectedResizeMark.Direction == EResizePointDirections.dirBottomRight)
                        {
                            if (iLocationX < 0 && iLocationY < 0 || iLocationX > 0 && iLocationY > 0)
                            {
                                // Dividing a nonzero delta by its absolute value gives its sign,
                                // +1 or -1.
                                DifferenceInMouseYX_YExt = iLocationY / Math.Abs(iLocationY) * DifferenceInMouseXY;
                                DifferenceInMouseYX_XExt = iLocationX / Math.Abs(iLocationX) * DifferenceInMouseXY;
                            }
                        }
                        if (_SelectedResizeMark.Direction == EResizePointDirections.dirBottomLeft ||
                            _SelectedResizeMark.Direction == EResizePointDirections.dirTopRight)
                        {
                            if (iLocationX > 0 && iLocationY < 0 || iLocationX < 0 && iLocationY > 0)
                            {
                                DifferenceInMouseYX_YExt = iLocationY / Math.Abs(iLocationY) * DifferenceInMouseXY;
                                DifferenceInMouseYX_XExt = iLocationX / Math.Abs(iLocationX) * DifferenceInMouseXY;
                            }
                        }
                    }

                    if (_SelectedResizeMark.Direction == EResizePointDirections.dirTop ||
                        _SelectedResizeMark.Direction == EResizePointDirections.dirTopLeft ||
                        _SelectedResizeMark.Direction == EResizePointDirections.dirTopRight)
                    {
                        // Top edge: in proportional mode the common step replaces the raw Y delta.
                        if (IsNotFixIndex) DifferenceY = DifferenceInMouseYX_YExt; else DifferenceY = iLocationY;
                        // The normal step needs the cursor more than the minimum above the bottom
                        // edge; in proportional mode only the size guard below applies.
                        if (Y < iResizePointTop - iMinimumSize || IsNotFixIndex)
                        {
                            // The top moves by the delta and the height changes by the opposite
                            // amount, so the bottom stays put; the step is skipped if it would
                            // leave less than 10.
                            if (VDObject.Size.Height - DifferenceY >= iMinimumSize)
                            {
                                VDObject.Location = new Point(VDObject.Location.X, VDObject.Location.Y + DifferenceY);
                                VDObject.Size = new Size(VDObject.Size.Width, VDObject.Size.Height - DifferenceY);
                            }
                            _IsStopResizeMinY = false;
                        }
                        else if (!_IsStopResizeMinY)
                        {
                            // Cursor entered the minimum zone: snap once to height 10 against the
                            // fixed bottom. With Y 100 and height 50 the bottom is 150, and a
                            // cursor at 145 is not below 140, so the object becomes Y 140, height
                            // 10.
                            VDObject.Location = new Point(VDObject.Location.X, iResizePointTop - iMinimumSize);
                            VDObject.Size = new Size(VDObject.Size.Width, iMinimumSize);
                            _IsStopResizeMinY = true;
                        }
                    }

                    if (_SelectedResizeMark.Direction == EResizePointDirections.dirBottom ||
                        _SelectedResizeMark.Direction == EResizePointDirections.dirBottomRight ||
                        _SelectedResizeMark.Direction == EResizePointDirections.dirBottomLeft)
                    {
                        if (IsNotFixIndex) DifferenceY = DifferenceInMouseYX_YExt; else DifferenceY = iLocationY;
                        // Bottom edge: only the height changes, and the normal step needs the
                        // cursor more than 10 below the top.
                        if (Y > VDObject.Location.Y + iMinimumSize || IsNotFixIndex)
                        {
                            if (VDObject.Size.Height + DifferenceY >= iMinimumSize) VDObject.Size = new Size(VDObject.Size.Width, VDObject.Size.Height + DifferenceY);
                            _IsStopResizeMinY = false;
                        }
                        else if (!_IsStopResizeMinY)
                        {
                            // Snap once to the minimum height; the top stays where it is.
                            VDObject.Size = new Size(VDObject.Size.Width, iMinimumSize);
                            _IsStopResizeMinY = true;
                        }
                    }

                    if (_SelectedResizeMark.Direction == EResizePointDirections.dirLeft ||
                        _SelectedResizeMark.Direction == EResizePointDirections.dirTopLeft ||
                        _SelectedResizeMark.Direction == EResizePointDirections.dirBottomLeft)
                    {
                        // Left and right edges follow the same rules as top and bottom, with
                        // iResizePointLeft as the fixed right edge.
                        if (IsNotFixIndex) DifferenceX = DifferenceInMouseYX_XExt; else DifferenceX = iLocationX;
                        if (X < iResizePointLeft - iMinimumSize || IsNotFixIndex)
                        {
                            if (VDObject.Size.Width - DifferenceX >= iMinimumSize)
                            {
                                // The left edge moves by the delta and the width changes by the
                                // opposite amount, keeping the right edge fixed.
                                VDObject.Location = new Point(VDObject.Location.X + DifferenceX, VDObject.Location.Y);
                                VDObject.Size = new Size(VDObject.Size.Width - DifferenceX, VDObject.Size.Height);
                            }
                            _IsStopResizeMinX = false;
                        }
                        else if (!_IsStopResizeMinX)
                        {
                            // Snap once to width 10 against the fixed right edge.
                            VDObject.Location = new Point(iResizePointLeft - iMinimumSize, VDObject.Location.Y);
                            VDObject.Size = new Size(iMinimumSize, VDObject.Size.Height);
                            _IsStopResizeMinX = true;
                        }
                    }

                    if (_SelectedResizeMark.Direction == EResizePointDirections.dirRight ||
                        _SelectedResizeMark.Direction == EResizePointDirections.dirTopRight ||
                        _SelectedResizeMark.Direction == EResizePointDirections.dirBottomRight)
                    {
                        if (IsNotFixIndex) DifferenceX = DifferenceInMouseYX_XExt; else DifferenceX = iLocationX;
                        if (X > VDObject.Location.X + iMinimumSize || IsNotFixIndex)
                        {
                            // The width changes by the delta only if the result stays at least 10.
                            if (VDObject.Size.Width + DifferenceX >= iMinimumSize) VDObject.Size = new Size(VDObject.Size.Width + DifferenceX, VDObject.Size.Height);
                            _IsStopResizeMinX = false;
                        }
                        else if (!_IsStopResizeMinX)
                        {
                            VDObject.Size = new Size(iMinimumSize, VDObject.Size.Height);
                            _IsStopResizeMinX = true;
                        }
                    }
                    // Keeps the hover pass disabled so the resize cursor stays until release.
                    _IsMovedResizeMark = true;
                    // Reported after every step, even when the guards left the size unchanged.
                    OnObjectResize(new ObjectResizeEventArgs(_SelectedResizingObject, _SelectedResizingObject.Size));
                    _Design.Repaint();
                }
                // With Ctrl held nothing is moved or resized, but the surface is still repainted
                // on each move.
                if (_KeyPressed.CtrlKeyDown) _Design.Repaint();
            }
        }

        /// <summary>
        /// Выделение объектов
        /// </summary>
        private void SelectingObjects()
        {
            // Decides what a left press means, in this order: grab a resize mark, keep a
            // multi-selection for a group drag, pick or Ctrl-toggle an object, or start a region
            // selection.
            AVDesignControlObject PrevSelectObject = null;
            bool SelectObject = false;
            bool RepaintIfCancelSelectObject = false;
            foreach (AVDesignControlObject VDObject in _Design.Objects)
            {
                // First pass: a press on an enabled mark of a selected object captures the mark
                // for resizing and returns without touching the selection.
                if (VDObject.Visible && VDObject.IsSelected)
                {
                    foreach (ResizePoints RP in VDObject.ResizePoints)
                    {
                        if (RP.Enabled && IsMouseInRectNoNormalize(RP.Rect))
                        {
                            if (_IsMouseDownLeft)
                            {
                                _SelectedResizeMark = RP;
                                _SelectedResizingObject = VDObject;
                            }
                            return;
                        }
                    }
                }
            }
            // Second pass: a press on an object that belongs to a selection of two or more keeps
            // that selection, so the following moves drag the whole group.
            foreach (AVDesignControlObject VDObject in _Design.Objects)
            {
                if (VDObject.Visible && VDObject.Selecting)
                {
                    SelectObject = IsMouseInRect(VDObject.Location, VDObject.Size) && VDObject.IsSelected && _Design.SelectedObjects.Count > 1;
                    if (SelectObject) break;
                }
            }
            // Otherwise, or whenever Ctrl is held, objects under the cursor are picked.
            if (!SelectObject || _KeyPressed.CtrlKeyDown)
            {
                foreach (AVDesignControlObject VDObject in _Design.Objects)
                {
                    // Without Ctrl, every selected selectable object is deselected except the one
                    // picked earlier in this pass, so the press leaves at most one of them
                    // selected.
                    if (VDObject.Visible && VDObject.Selecting && !_IsMovedObjects)
                    {
                        bool InRect = IsMouseInRect(VDObject.Location, VDObject.Size);
                        if (!_KeyPressed.CtrlKeyDown && VDObject.IsSelected && PrevSelectObject != VDObject)
                        {
                            _Design.RemoveSelection(VDObject);
                            RepaintIfCancelSelectObject = true;
                        }
                        if (InRect)
                        {
                            // Without Ctrl only the first object under the cursor in list order is
                            // selected; later ones under it are still deselected above.
                            if (PrevSelectObject == null || _KeyPressed.CtrlKeyDown)
                            {
                                // Ctrl on a selected object toggles it off and stops, and Ctrl on
                                // an unselected one adds it and stops, so a Ctrl press changes
                                // exactly one object.
                                if (_KeyPressed.CtrlKeyDown && VDObject.IsSelected)
                                {
                                    _Design.RemoveSelection(VDObject);
                                    RepaintIfCancelSelectObject = true;
                                    break;
                                }
                                _Design.AddSelection(VDObject);
                                PrevSelectObject = VDObject;
                                RepaintIfCancelSelectObject = true;
                                //User CTRL+CLICK
                                if (_KeyPressed.CtrlKeyDown) break;
                            }
                            SelectObject = true;
                        }
                    }
                }
                // Repaints only if some selection changed.
                if (RepaintIfCancelSelectObject) _Design.Repaint();
            }
            // Nothing was hit: start a region at the field cursor stored by the last MouseMove,
            // with zero size until release.
            if (!SelectObject)
            {
                _IsSelectingRegion = true;
                _RectRegion = new Rectangle(_liMouseInMashtabX, _liMouseInMashtabY, 0, 0);
            }
        }

        /// <summary>
        /// Массовое выделение объектов в области
        /// </summary>
        private void SelectingObjectsInRegion()
        {
            // Builds a rectangle from the start corner to the current field cursor with
            // non-negative size: start (100, 80) and cursor (60, 120) give X 60, Y 80, width 40,
            // height 40.
            int X = _liMouseInMashtabX;
            int Y = _liMouseInMashtabY;
            int RX = _RectRegion.X;
            int RY = _RectRegion.Y;
            int iSizeWidth;
            int iSizeHeight;
            if (RX > X)
            {
                iSizeWidth = RX - X;
                RX = X;
            }
            else
            {
                iSizeWidth = X - RX;
            }
            if (RY > Y)
            {
                iSizeHeight = RY - Y;
                RY = Y;
            }
            else
            {
                iSizeHeight = Y - RY;
            }
            _RectRegion = new Rectangle(RX, RY, iSizeWidth, iSizeHeight);
            // Without Ctrl the region replaces the selection; with Ctrl it adds to it.
            if (!_KeyPressed.CtrlKeyDown)
            {
                _Design.RemoveSelectionAll();
            }
            foreach (AVDesignControlObject VDObject in _Design.Objects)
            {
                if (VDObject.Visible && VDObject.Selecting)
                {
                    // Only objects fully inside the region are selected; partly covered ones are
                    // left out.
                    if (IsRectInRect(VDObject.Rectangle, _RectRegion))
                    {
                        _Design.AddSelection(VDObject);
                    }
                }
            }
        }

        private void Design_MouseDown(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // The flag is set before SelectingObjects, which captures a resize mark only
                    // while it is true.
                    _IsMouseDownLeft = true;
                    // Pixel coordinates are refreshed here, but field coordinates still come from
                    // the last MouseMove.
                    SetMouseCoords(e.X, e.Y);
                    SelectingObjects();
                    break;
                case MouseButtons.Right:
                    // The context menu opens at the press point only when something is selected
                    // and a menu is assigned.
                    if (DesignControl.SelectedObjects.Count > 0 && _contextMenuByElements != null)
                    {
                        _contextMenuByElements.Show(this, e.X, e.Y);
                    }
                    break;
                default:
                    break;
            }
        }

        private void Design_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // Runs the move logic once more with the release position, so the last drag or
                    // resize step is applied while the gesture state is still set.
                    Design_MouseMove(sender, e);
                    // All gesture state is then cleared so the next press starts fresh.
                    _IsMovedObjects = false;
                    _IsMovedResizeMark = false;
                    _SelectedResizingObject = null;
                    _SelectedResizeMark = null;
                    _IsStopResizeMinX = false;
                    _IsStopResizeMinY = false;
                    _IsMouseDownLeft = false;
                    // A pending region selection is applied using the final cursor position, then
                    // the flag is cleared and the surface repainted.
                    if (_IsSelectingRegion)
                    {
                        SelectingObjectsInRegion();
                        _IsSelectingRegion = false;
                        _Design.Repaint();
                    }
                    break;
                default:
                    break;
            }
        }

        private void Design_MouseClick(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    break;
                case MouseButtons.Right:
                    break;
                default:
                    break;
            }

        }
        #endregion

    }
}
