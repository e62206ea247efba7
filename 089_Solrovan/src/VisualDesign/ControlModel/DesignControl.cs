/*
 * Holds the ordered design objects of a canvas and the current selection, along with a drawing
 * surface whose bitmap and Graphics are rebuilt at the parent component's size. Redraw swaps in a
 * new image and calls Repaint. Repaint paints the objects, then the selection frames, the resize
 * handles and any region band, and then notifies the parent. Each object's Index mirrors its
 * position in the linked list, and the add, remove and reorder methods keep that numbering in
 * step. Parent must be set before Redraw, Repaint or the size properties are used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Solrovan.VisualDesign.ControlModel
{

	using Solrovan.VisualDesign;


	public class DesignControl : IVDesignControlProperties
	{
		private VDesignDrawing _DesignDraw;
		/// <summary>
		/// List order sets paint order: the first node is painted last and so appears on top.
		/// </summary>
		private NORLERA.Serialization.Collections.Generic.SerLinkedList<AVDesignControlObject> _Objects;
		/// <summary>
		/// Kept in step with each object's IsSelected flag; AddSelection and RemoveSelection change
		/// both together.
		/// </summary>
		private List<AVDesignControlObject> _SelectedObjects;
		private IVDesignComponent _Parent;

		public DesignControl()
		{
			_DesignDraw = new VDesignDrawing();
			// Grid cells start at 35 by 35 units.
			_DesignDraw.GridParam.Height = 35f;
			_DesignDraw.GridParam.Width = 35f;
			_Objects = new NORLERA.Serialization.Collections.Generic.SerLinkedList<AVDesignControlObject>();
			_SelectedObjects = new List<AVDesignControlObject>();
			// Printing goes through this handler, which draws the objects onto the printer's page.
			_DesignDraw.PrintDocument.PrintPage += PrintDocument_PrintPage;
		}

		public void Redraw()
		{

			// Both sides are evaluated; a parent with zero width or height skips the whole redraw.
			if (Width > 0 & Height > 0)
			{
				Bitmap oImage = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

				// RealHeight and RealWidth are only raised here and never lowered when the parent
				// shrinks.
				if (_DesignDraw.RealHeight < Height)
					_DesignDraw.RealHeight = Height;
				if (_DesignDraw.RealWidth < Width)
					_DesignDraw.RealWidth = Width;

				Image oldImage = Image;
				Graphics oldGraph = _DesignDraw.GraphicEd;
				// Setting Image writes through to the parent component.
				Image = oImage;
				Graphics lGraph = Graphics.FromImage(Image);
				_DesignDraw.Image = Image;
				_DesignDraw.GraphicEd = lGraph;
				// The image and Graphics of the previous Redraw are replaced now, so they are released.
				if (oldGraph != null)
					oldGraph.Dispose();
				if (oldImage != null)
					oldImage.Dispose();
				Repaint();

				Parent.OnRedrawed(new EventArgs());
			}
		}

		public void Repaint()
		{
			_DesignDraw.BeginRedraw();

			// Walking from last to first means the object at index 0 is painted over all the
			// others.
			LinkedListNode<AVDesignControlObject> node = _Objects.Last;

			while (node != null)
			{
				AVDesignObject obj = node.Value;
				if (obj.Visible)
				{
					obj.Draw();
				}
				node = node.Previous;
			}

			bool bFirst = true;
			foreach (AVDesignControlObject Item in _SelectedObjects)
			{
				// The loop stops at the first selected object that is out of view, so later
				// selected objects get no frame.
				if (!Item.InView)
					break;
				// A lone selection gets the single-object frame; in a group, the first selected
				// object gets the bold frame and the rest get dashed ones.
				if (_SelectedObjects.Count == 1)
				{
					_DesignDraw.DrawSelectionRectangle(Item.Location, Item.Size, ESelectionRectangleType.srObject);
				}
				else if (bFirst)
				{
					_DesignDraw.DrawSelectionRectangle(Item.Location, Item.Size, ESelectionRectangleType.srFirstObjectInGroup);
					bFirst = false;
				}
				else
				{
					_DesignDraw.DrawSelectionRectangle(Item.Location, Item.Size, ESelectionRectangleType.srObjectInGroup);
				}
			}

			foreach (AVDesignControlObject Item in _Objects)
				Item.DrawMarks();

			if (_Parent.IsSelectingRegion)
			{
				// The band runs from the stored region corner to the current mouse position, so
				// its size can be negative; DrawSelectionRectangle flips such sizes.
				_DesignDraw.DrawSelectionRectangle(new Point(Parent.RectRegion.X, Parent.RectRegion.Y), new Size(Parent.liMouseInMashtabX - Parent.RectRegion.X, Parent.liMouseInMashtabY - Parent.RectRegion.Y), ESelectionRectangleType.srRegion);
			}

			_Parent.Refresh();
			_DesignDraw.EndRedraw();
			Parent.OnRepainted(new EventArgs());
		}

		public void AddObjectFirst(AVDesignObject VDObject)
		{
			if ((VDObject.Parent != this))
				VDObject.Parent = this;
			// These checks run after Parent is assigned, so a rejected object still keeps this
			// control as its parent.
			if (_Objects.Find((AVDesignControlObject)VDObject) != null)
				throw new ArgumentException("Object already is present in list");
			foreach (AVDesignControlObject Item in _Objects)
			{
				if (Item.Key == VDObject.Key)
					throw new ArgumentException("Parameter 'VDObject.Key' must be a unique!");
			}
			// With indexes 0, 1 and 2, the existing objects become 1, 2 and 3, and the new one
			// takes 0.
			foreach (AVDesignControlObject Item in _Objects)
				Item.Index += 1;
			VDObject.Index = 0;
			_Objects.AddFirst((AVDesignControlObject)VDObject);
		}

		public void AddObjectLast(AVDesignObject VDObject)
		{
			if ((VDObject.Parent != this))
				VDObject.Parent = this;
			if (_Objects.Find((AVDesignControlObject)VDObject) != null)
				throw new ArgumentException("Object already is present in list");
			foreach (AVDesignControlObject Item in _Objects)
			{
				if (Item.Key == VDObject.Key)
					throw new ArgumentException("Parameter 'VDObject.Key' must be a unique!");
			}
			// The count before adding equals one past the current last index.
			VDObject.Index = ObjCount();
			_Objects.AddLast((AVDesignControlObject)VDObject);
		}

		public void RemoveObject(AVDesignObject VDObject)
		{
            LinkedListNode<AVDesignControlObject> node = _Objects.Find((AVDesignControlObject)VDObject);
			if (node != null)
			{
				// Only objects after the removed one shift down; removing index 1 from 0 to 3
				// leaves 0, 1 and 2.
				LinkedListNode<AVDesignControlObject> nextNode = node.Next;
				while (nextNode != null)
				{
					nextNode.Value.Index -= 1;
					nextNode = nextNode.Next;
				}
				_Objects.Remove(node);
			}
		}

		/// <summary>
		/// Only the first match is removed, and the loop must break at once because RemoveObject
		/// changes the list being enumerated.
		/// </summary>
		public void RemoveObject(string Key)
		{
			foreach (AVDesignObject VDObject in _Objects)
			{
				if (VDObject.Key == Key)
				{
					RemoveObject(VDObject);
					break;
				}
			}
		}

		public int ObjCount()
		{
			return _Objects.Count;
		}

		/// <summary>
		/// Moves the object to the front of the list, which is painted last. Selection state is
		/// kept.
		/// </summary>
		public void BringToFront(AVDesignObject VDObject)
		{
			RemoveObject(VDObject);
			AddObjectFirst(VDObject);
			Repaint();
		}

		/// <summary>
		/// The object moves to the end of the list, so it is painted first, beneath the others.
		/// </summary>
		public void SendToBack(AVDesignObject VDObject)
		{
			RemoveObject(VDObject);
			AddObjectLast(VDObject);
			Repaint();
		}

		public void AddSelection(AVDesignObject Obj)
		{
			// The IsSelected check keeps an object from being listed twice.
			if (Obj.IsSelected == false)
			{
				_SelectedObjects.Add((AVDesignControlObject)Obj);
				Obj.IsSelected = true;
			}
		}

		public void RemoveSelection(AVDesignObject Obj)
		{
			if (Obj.IsSelected)
			{
				_SelectedObjects.Remove((AVDesignControlObject)Obj);
				Obj.IsSelected = false;
			}
		}

		public void RemoveSelectionAll()
		{
			// Removing from index 0 until the list is empty avoids enumerating a list that
			// RemoveSelection changes.
			while (_SelectedObjects.Count != 0)
				RemoveSelection(_SelectedObjects[0]);

			Repaint();
		}

		#region XMLSerializing

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{

		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{

		}

		#endregion

		#region PROPERTIES

		/// <summary>
		/// Each of these display setters repaints immediately, so setting several of them in a row
		/// repaints once per setter.
		/// </summary>
		public float Mashtab
		{
			get
			{
				return _DesignDraw.Mashtab;
			}
			set
			{
				_DesignDraw.Mashtab = value;
				Repaint();
			}
		}

		public bool GridView
		{
			get
			{
				return _DesignDraw.GridView;
			}
			set
			{
				_DesignDraw.GridView = value;
				Repaint();
			}
		}

		public EViewType ViewType
		{
			get
			{
				return DesignDraw.ViewType;
			}
			set
			{
				DesignDraw.ViewType = value;
				Repaint();
			}
		}

		public NORLERA.Serialization.Collections.Generic.SerLinkedList<AVDesignControlObject> Objects
		{
			get
			{
				return _Objects;
			}
			set
			{
				_Objects = value;
			}
		}

		public IVDesignComponent Parent
		{
			get
			{
				return _Parent;
			}
			set
			{
				_Parent = value;
			}
		}

		/// <summary>
		/// Width and Height come from the parent and throw if Parent is still null.
		/// </summary>
		public int Width
		{
			get
			{
				return _Parent.Width;
			}
		}

		public int Height
		{
			get
			{
				return _Parent.Height;
			}
		}

		public Image Image
		{
			get
			{
				return _Parent.Image;
			}
			set
			{
				_Parent.Image = value;
			}
		}

		public AVDesignDrawing DesignDraw
		{
			get
			{
				return _DesignDraw;
			}
		}

		public List<AVDesignControlObject> SelectedObjects
		{
			get
			{
				return _SelectedObjects;
			}
		}

		#endregion

		private void PrintDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// Uses the same last-to-first order as Repaint, with each object drawn against the
			// page's margin and page bounds.
			LinkedListNode<AVDesignControlObject> node = _Objects.Last;
			using (Graphics graph = e.Graphics)
			{
				while (node != null)
				{
					node.Value.DrawToGraphicsMargin(graph, e.MarginBounds, e.PageBounds);
					node = node.Previous;
				}
			}
		}
	}
}
