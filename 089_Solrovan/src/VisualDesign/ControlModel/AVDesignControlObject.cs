/*
 * Gives a design object a list of resize handles and paints them. Each handle holds a direction, a
 * shape type and an enabled flag. DrawMarks places each handle on an edge midpoint or a corner of
 * the object, asks the drawing to paint it, and stores the rectangle the drawing returns. Handles
 * are painted only while the object is both in view and selected.
 */
using System.Drawing;

namespace Solrovan.VisualDesign.ControlModel
{

	using Solrovan.VisualDesign;


	public abstract class AVDesignControlObject : AVDesignObject, IVDesignControlObject
	{

		/// <summary>
		/// Only the keyed constructor creates this list; the parameterless one leaves it null, so
		/// it must be assigned through ResizePoints before AddResizeMark or DrawMarks is called.
		/// </summary>
		private NORLERA.Serialization.Collections.Generic.SerList<ResizePoints> _ResizePoints;

		public AVDesignControlObject()
		{
		}

		public AVDesignControlObject(IVDesignProperties Parent, string Key) : base(Parent, Key)
		{
			_ResizePoints = new NORLERA.Serialization.Collections.Generic.SerList<ResizePoints>();
		}

		public void DrawMarks()
		{
			if (!InView)
				return;
            // The cast requires DesignDraw to be a VDesignDrawing, which supplies DrawResizePoint.
            VDesignDrawing tempVDesignDrawing = (VDesignDrawing)DesignDraw;
			if (IsSelected)
			{
				foreach (ResizePoints Item in _ResizePoints)
				{
					int X = 0;
					int Y = 0;
					// For a 100 by 40 object at (10, 20), dirRight lands at (110, 40) and
					// dirBottom at (60, 60). Halves use integer division, so odd sizes round down,
					// and a direction not listed here stays at (0, 0).
					if (Item.Direction == EResizePointDirections.dirLeft)
					{
						X = Location.X;
						Y = Location.Y + Size.Height / 2;
					}
					if (Item.Direction == EResizePointDirections.dirTopLeft)
					{
						X = Location.X;
						Y = Location.Y;
					}
					if (Item.Direction == EResizePointDirections.dirTop)
					{
						X = Location.X + Size.Width / 2;
						Y = Location.Y;
					}
					if (Item.Direction == EResizePointDirections.dirTopRight)
					{
						X = Location.X + Size.Width;
						Y = Location.Y;
					}
					if (Item.Direction == EResizePointDirections.dirRight)
					{
						X = Location.X + Size.Width;
						Y = Location.Y + Size.Height / 2;
					}
					if (Item.Direction == EResizePointDirections.dirBottomRight)
					{
						X = Location.X + Size.Width;
						Y = Location.Y + Size.Height;
					}
					if (Item.Direction == EResizePointDirections.dirBottom)
					{
						X = Location.X + Size.Width / 2;
						Y = Location.Y + Size.Height;
					}
					if (Item.Direction == EResizePointDirections.dirBottomLeft)
					{
						X = Location.X;
						Y = Location.Y + Size.Height;
					}

					// A point outside the view yields null, and the handle then stores an empty
					// rectangle.
					Rectangle? ResizePoint = tempVDesignDrawing.DrawResizePoint(X, Y, Item.Type, Item.Enabled);
					if (ResizePoint.HasValue)
					{
						Item.Rect = ResizePoint.Value;
					}
					else {
						Item.Rect = new Rectangle();
					}
				}
			}
		}

		public void AddResizeMark(EResizePointDirections Direction, EResizePointType Type, bool Enabled)
		{
			_ResizePoints.Add(new ResizePoints(Direction, Type, Enabled));
		}

		public NORLERA.Serialization.Collections.Generic.SerList<ResizePoints> ResizePoints
		{
			get
			{
				return _ResizePoints;
			}
			set
			{
				if (_ResizePoints == value)
					return;
				_ResizePoints = value;
			}
		}
	}
}
