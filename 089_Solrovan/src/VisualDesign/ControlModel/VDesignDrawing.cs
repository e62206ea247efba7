/*
 * Paints the design surface in view coordinates: the page with its margin frame, an optional grid,
 * selection frames, and small markers for resize, join and used points. It also wraps the print,
 * preview and page setup dialogs around one PrintDocument. The point-marker methods convert their
 * position with XYNormalizing and return null when it falls outside the view; otherwise they
 * return the 6 by 6 square around it. Page bounds and margins are cached and refreshed only when
 * Page Setup returns OK.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Solrovan.VisualDesign.ControlModel
{

	public class VDesignDrawing : AVDesignDrawing, IVDesignPrint, IVDesignGridDrawing, IVDesignControlDrawing
	{

		private GridCell oGridParam;
		private bool bGridView;
		private PrintDocument _PrintDocument;
		private Rectangle _PageBounds;
		private Margins _PageMargins;

		public VDesignDrawing()
		{
			oGridParam = new GridCell(0, 0, 1, Color.LightGray);
			_PrintDocument = new PrintDocument();
			// The cached page bounds and margins start as copies of the document's default page
			// settings.
			_PageBounds = _PrintDocument.DefaultPageSettings.Bounds;
			_PageMargins = _PrintDocument.DefaultPageSettings.Margins;
		}

		protected override void PageDraw()
		{
			Pen lPen = new Pen(Color.Black, 1);
			Pen lPenDash = new Pen(Color.Gray, 1);
			float[] Dash = {
				3,
				3
			};
			lPenDash.DashPattern = Dash;
			SolidBrush lBrushWhite = new SolidBrush(Color.White);
			SolidBrush lBrushGray = new SolidBrush(Color.Gray);
			// A grey copy of the page, offset 20 units right and down, is filled first and then
			// covered by the white page, leaving a grey band along the right and bottom edges.
			Point Loc2 = new Point(_PageBounds.Location.X + 20, _PageBounds.Location.Y + 20);
			Loc2 = XYNormalizing(Loc2);
			Size Size = HWNormalizing(_PageBounds.Size);
			Rectangle rect3 = new Rectangle(Loc2, Size);
			GraphicEd.FillRectangle(lBrushGray, rect3);
			Point Loc = XYNormalizing(_PageBounds.Location);
			Size = HWNormalizing(_PageBounds.Size);
			Rectangle rect = new Rectangle(Loc, Size);
			GraphicEd.FillRectangle(lBrushWhite, rect);
			GraphicEd.DrawRectangle(lPen, rect);
            // Each margin is subtracted from the page; for example, an 850 by 1100 page at (0, 0)
            // with margins of 100 gives a 650 by 900 dashed frame at (100, 100) before
            // normalizing.
            if ((Margins)null != _PageMargins)
            {
                int LeftMargin = _PageMargins.Left;
                int rightMargin = _PageMargins.Right;
                int topMargin = _PageMargins.Top;
                int bottomMargin = _PageMargins.Bottom;
                Rectangle MarginsRect = new Rectangle(_PageBounds.Location.X + LeftMargin, _PageBounds.Location.Y + topMargin, _PageBounds.Size.Width - (LeftMargin + rightMargin), _PageBounds.Size.Height - (topMargin + bottomMargin));

                Point PointLocWithMargins = XYNormalizing(MarginsRect.Location);
                Size RealTopSizeMargin = HWNormalizing(MarginsRect.Size);
                Rectangle RealMarginBounds = new Rectangle(PointLocWithMargins, RealTopSizeMargin);
                GraphicEd.DrawRectangle(lPenDash, RealMarginBounds);

            }
		}

		public void PrintPreview()
		{
            using (PrintPreviewDialog PPD = new PrintPreviewDialog())
            {
                PPD.Document = _PrintDocument;
                try
                {
                    // Exceptions from the preview are shown in a message box instead of
                    // propagating.
                    PPD.ShowDialog();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

		public System.Windows.Forms.DialogResult PrintDialog(bool UseEXDialog)
		{
            using (System.Windows.Forms.PrintDialog dlg = new System.Windows.Forms.PrintDialog())
            {
                dlg.UseEXDialog = UseEXDialog;
                dlg.Document = _PrintDocument;
                return dlg.ShowDialog();
            }
        }

		public System.Windows.Forms.DialogResult PageSetup()
		{
            using (PageSetupDialog PStD = new PageSetupDialog())
            {
                PStD.EnableMetric = true;
                PStD.Document = _PrintDocument;
                // The dialog starts from the cached margins. Only on OK are the document's new
                // default bounds and margins copied back, so that PageDraw shows them.
                PStD.PageSettings.Margins = _PageMargins;
                System.Windows.Forms.DialogResult LastResult = PStD.ShowDialog();
                if (LastResult == DialogResult.OK)
                {
                    _PageBounds = _PrintDocument.DefaultPageSettings.Bounds;
                    _PageMargins = _PrintDocument.DefaultPageSettings.Margins;
                }
                return LastResult;
            }
        }

		public void Print()
		{
			try
			{
				// Printing raises the document's PrintPage events for whoever subscribed; any
				// failure is shown in a message box.
				_PrintDocument.Print();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void DrawGrid()
		{
			System.Drawing.Drawing2D.InterpolationMode oldInterpolationMode = GraphicEd.InterpolationMode;
			System.Drawing.Drawing2D.SmoothingMode oldSmoothingMode = GraphicEd.SmoothingMode;
			GraphicEd.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
			GraphicEd.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			// No grid is drawn below a scale of 0.5.
			if (_Mashtab >= 0.5F)
			{
                float lw = ViewWidth;
                float lh = ViewHeight;
                // Line spacing is the cell size times the scale, so a cell of 35 at scale 2 gives
                // a line every 70 units, starting from the scroll offset -_ViewX times the scale.
                float ldx = oGridParam.Width * _Mashtab;
                float ldy = oGridParam.Height * _Mashtab;
                // A zero cell size would keep the loop counters from advancing, so it is checked
                // before looping.
                if (oGridParam.Height != 0 && oGridParam.Width != 0)
                {
                    Pen lp = new Pen(oGridParam.Color, oGridParam.PenWidth);

                    // Each inner pass draws one full-height vertical line and one full-width
                    // horizontal line.
                    for (float lx = (-_ViewX * _Mashtab); lx < lw; lx += ldx)
                    {
                        for (float ly = (-_ViewY * _Mashtab); ly < lh; ly += ldy)
                        {
                            GraphicEd.DrawLine(lp, lx, 0, lx, lh);
                            GraphicEd.DrawLine(lp, 0, ly, lw, ly);
                        }
                    }
                }
			}
			// The caller's interpolation and smoothing modes are restored so that the grid's
			// defaults do not carry into later drawing.
			GraphicEd.InterpolationMode = oldInterpolationMode;
			GraphicEd.SmoothingMode = oldSmoothingMode;
		}

		public Rectangle?  DrawSelectionRectangle(Point Location, Size Size, ESelectionRectangleType Type)
		{
			Pen lPen = new Pen(Color.Gray, 1);
			int PointX;
			int PointY;
			// HWNormalizing takes and returns height before width.
			XYNormalizing(Location.X, Location.Y, out PointX, out PointY);
			int RectWidth;
			int RectHeight;
			HWNormalizing(Size.Height, Size.Width, out RectHeight, out RectWidth);
			switch (Type)
			{
				case ESelectionRectangleType.srObject:
					lPen = new Pen(Color.LightGreen, 1);
					float[] Dash = {
						3,
						3
					};
					lPen.DashPattern = Dash;
					break;
				case ESelectionRectangleType.srFirstObjectInGroup:
				case ESelectionRectangleType.srObjectInGroup:
					if (Type == ESelectionRectangleType.srFirstObjectInGroup)
					{
						lPen = new Pen(Color.Orchid, 3);
					}
					else
					{
						float[] DashGroup = {
							3,
							3
						};
						lPen = new Pen(Color.Orchid, 1);
						lPen.DashPattern = DashGroup;
					}
					break;
				case ESelectionRectangleType.srRegion:
					// A region dragged up or left has a negative size. For example, origin (100,
					// 80) with size (-30, -20) becomes origin (70, 60) with size 30 by 20.
					int tempPointX = RectWidth + PointX;
					int tempPointY = RectHeight + PointY;
					if (PointX > tempPointX)
					{
						RectWidth = PointX - tempPointX;
						PointX = tempPointX;
					}
					if (PointY > tempPointY)
					{
						RectHeight = PointY - tempPointY;
						PointY = tempPointY;
					}
					lPen = new Pen(Color.LightGray, 1);
					float[] Dash2 = {
						2,
						3
					};
					lPen.DashPattern = Dash2;
					// A solid dark grey outline is drawn first, and the dotted light grey pen then
					// traces over it after the switch.
					GraphicEd.DrawRectangle(new Pen(Color.DarkGray, 1), PointX, PointY, RectWidth, RectHeight);
					break;
			}
			Rectangle Rect = new Rectangle(PointX, PointY, RectWidth, RectHeight);
			GraphicEd.DrawRectangle(lPen, Rect);
			return Rect;
		}

		public Rectangle?  DrawJoinPoint(int X, int Y, bool Active)
		{
			Pen lPen = new Pen(Color.Black, 1);
			SolidBrush lBrush = new SolidBrush(Color.Red);
			int XN;
			int YN;
			XYNormalizing(X, Y, out XN, out YN);
			// Points on the view's edges still count as inside; only points beyond them are
			// skipped.
			if (XN < 0 || YN < 0 || ViewWidth < XN || ViewHeight < YN)
				return null;
			if (Active)
			{
				Pen lPen2 = new Pen(Color.Orchid, 3);
				Pen lPen3 = new Pen(Color.Red, 1);
				// Smoothing is raised only for the ring and then set back to Default, not to the
				// mode in effect before.
				GraphicEd.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				GraphicEd.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				// An active point gets a 14-unit ring, a wide orchid circle with a thin red one
				// drawn over it.
				GraphicEd.DrawArc(lPen2, XN - 7, YN - 7, 14, 14, 0, 360);
				GraphicEd.DrawArc(lPen3, XN - 7, YN - 7, 14, 14, 0, 360);
				GraphicEd.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
				GraphicEd.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			}
			// The red square is centred on the point, with a tiny cross drawn at its centre.
			Rectangle lRect = new Rectangle(XN - 3, YN - 3, 6, 6);
			GraphicEd.FillRectangle(lBrush, lRect);
			GraphicEd.DrawRectangle(lPen, lRect);
			GraphicEd.DrawLine(lPen, XN, YN - 1, XN, YN + 1);
			GraphicEd.DrawLine(lPen, XN - 1, YN, XN + 1, YN);
			return lRect;
		}

		public Rectangle?  DrawResizePoint(int X, int Y, EResizePointType Type, bool Enabled)
		{
			Pen lPen = new Pen(Color.Black, 1);
			SolidBrush lBrush;
			if (Enabled)
			{
				lBrush = new SolidBrush(Color.MediumSpringGreen);
			}
			else
			{
				lBrush = new SolidBrush(Color.DarkGray);
			}
			int XN;
			int YN;
			XYNormalizing(X, Y, out XN, out YN);
			if (XN < 0 || YN < 0 || ViewWidth < XN || ViewHeight < YN)
				return null;
			// Both shapes return this same square, although the diamond only touches the midpoints
			// of its edges.
			Rectangle lRect = new Rectangle(XN - 3, YN - 3, 6, 6);
			switch (Type)
			{
				case EResizePointType.rpRectangle:
					GraphicEd.FillRectangle(lBrush, lRect);
					GraphicEd.DrawRectangle(lPen, lRect);
					break;

				case EResizePointType.rpSmallRomb:
					Point[] RombPoints = {
						new Point(XN, YN - 3),
						new Point(XN + 3, YN),
						new Point(XN, YN + 3),
						new Point(XN - 3, YN),
						new Point(XN, YN - 3)
					};
					GraphicEd.FillPolygon(lBrush, RombPoints);
					// The closing point repeats the first so that DrawLines outlines the whole
					// diamond.
					GraphicEd.DrawLines(lPen, RombPoints);
					break;
			}
			return lRect;
		}

		public Rectangle?  DrawUsedPoint(int X, int Y, bool Active)
		{
			Pen lPen = new Pen(Color.MediumSpringGreen, 3);
			Pen lPenBlue = new Pen(Color.Blue, 1);
			Pen lPenWhite = new Pen(Color.White, 1);
			int XN;
			int YN;
			XYNormalizing(X, Y, out XN, out YN);
			if (XN < 0 || YN < 0 || ViewWidth < XN || ViewHeight < YN)
				return null;
			// An active point gets a thick green X and an inactive one a white X; both then get a
			// thin blue X and a small white square at the centre.
			if (Active)
			{
				GraphicEd.DrawLine(lPen, XN - 3, YN - 3, XN + 3, YN + 3);
				GraphicEd.DrawLine(lPen, XN - 3, YN + 3, XN + 3, YN - 3);
			}
			else
			{
				GraphicEd.DrawLine(lPenWhite, XN - 3, YN - 3, XN + 3, YN + 3);
				GraphicEd.DrawLine(lPenWhite, XN - 3, YN + 3, XN + 3, YN - 3);
			}
			GraphicEd.DrawLine(lPenBlue, XN - 3, YN - 3, XN + 3, YN + 3);
			GraphicEd.DrawLine(lPenBlue, XN - 3, YN + 3, XN + 3, YN - 3);
			GraphicEd.DrawRectangle(lPenWhite, XN - 1, YN - 1, 2, 2);
			return new Rectangle(XN - 3, YN - 3, 6, 6);
		}

		public override void BeginRedraw()
		{
			// The grid is drawn right after the base begins the redraw, so anything painted later
			// lies above it.
			base.BeginRedraw();
			if (bGridView)
				DrawGrid();
		}

		public Rectangle PageBounds
		{
			get
			{
				return _PageBounds;
			}
			set
			{
				_PageBounds = value;
			}
		}

		/// <summary>
		/// Setting these properties changes what PageDraw shows but not the PrintDocument's own
		/// page settings.
		/// </summary>
		public Margins PageMargins
		{
			get
			{
				return _PageMargins;
			}
			set
			{
				_PageMargins = value;
			}
		}
		public PrintDocument PrintDocument
		{
			get
			{
				return _PrintDocument;
			}
			set
			{
				if (_PrintDocument == value)
					return;
				_PrintDocument = value;
			}
		}

		public bool GridView
		{
			get
			{
				return bGridView;
			}
			set
			{
				bGridView = value;
			}
		}

		public GridCell GridParam
		{
			get
			{
				return oGridParam;
			}
			set
			{
				oGridParam = value;
			}
		}
	}
}
