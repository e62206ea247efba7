/*
 * Copies and pastes grid blocks through the Windows clipboard as XML text written and read by
 * GridBlocksXmlFormat. The copy methods serialize each selected cell, given as a real and a mapped
 * location, and replace the clipboard contents. The paste methods parse the clipboard text and
 * hand the document to the media grid or the advertising grid. Empty or malformed clipboard text
 * is ignored without an error.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace MediaPlanner.ObjectModel {
	public class CellLocationTwice {
		public storm.controls.planningGrid.CellLocation realLocation;
		public storm.controls.planningGrid.CellLocation mappingLocation;

		public CellLocationTwice(storm.controls.planningGrid.CellLocation realLoc, storm.controls.planningGrid.CellLocation mapLoc)
		{
			realLocation = realLoc;
			mappingLocation = mapLoc;
		}
	}

	public class GridBlocksBuffer {
		/// <summary>
		/// Private constructor: the class is used only through its static methods.
		/// </summary>
		private GridBlocksBuffer() { }

		public static void CopyCells(MediaGridView gridView, IEnumerable<CellLocationTwice> cells) {
			GridBlocksXmlFormat xmlDoc = new GridBlocksXmlFormat(gridView.MediaPlan.Id);
			foreach (CellLocationTwice cell in cells)
				xmlDoc.GridBlocksToXml(gridView, cell);
			// The clipboard is cleared first, so only the new XML text stays on it.
			Clipboard.Clear();
			Clipboard.SetText(xmlDoc.GetFormatResult().InnerXml);
		}

		public static void CopyCells(GridBlock block, MediaPlan mediaPlan, IEnumerable<CellLocationTwice> cells, int version) {
			GridBlocksXmlFormat xmlDoc = new GridBlocksXmlFormat(mediaPlan.Id);
			foreach (CellLocationTwice cell in cells)
				xmlDoc.GridBlocksToXml(block, cell, mediaPlan, version);
			Clipboard.Clear();
			Clipboard.SetText(xmlDoc.GetFormatResult().InnerXml);
		}

		public static void PasteCells(MediaGridView gridView, storm.controls.planningGrid.CellLocation activeCell, GridBlocksXmlFormat.AppendType appendType) {
			string text = Clipboard.GetText();
			if (string.IsNullOrEmpty(text)) {
				return;
			}

			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, external DTDs and entities named in the pasted text are not
			// fetched.
			xmlDoc.XmlResolver = null;
			try {
				xmlDoc.LoadXml(text);
			} catch (System.Xml.XmlException) {
				return;
			}

			GridBlocksXmlFormat gridBlocksXmlFormat = new GridBlocksXmlFormat(xmlDoc);
			gridBlocksXmlFormat.XmlToGridBlocks(gridView, activeCell, appendType);
		}

		public static void PasteCells(AdvertisingGridView gridView, MediaPlan mediaPlan, List<Phonogram> spots, storm.controls.planningGrid.CellLocation activeCell, GridBlocksXmlFormat.AppendType appendType) {
			string text = Clipboard.GetText();
			if (string.IsNullOrEmpty(text))
				return;

			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			try {
				xmlDoc.LoadXml(text);
			} catch (System.Xml.XmlException) {
				return;
			}

			GridBlocksXmlFormat gridBlocksXmlFormat = new GridBlocksXmlFormat(xmlDoc);
			gridBlocksXmlFormat.XmlToGridBlocks(gridView, mediaPlan, spots, activeCell, appendType);
		}

		public static bool IsContainsSpots() {
			string text = string.Empty;
			try {
				text = Clipboard.GetText();
			} catch (System.Exception) {
				return false;
			}

			if (string.IsNullOrEmpty(text))
				return false;

			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			try {
				xmlDoc.LoadXml(text);
			} catch (System.Xml.XmlException) {
				return false;
			}

			GridBlocksXmlFormat gridBlocksXmlFormat = new GridBlocksXmlFormat(xmlDoc);
			return gridBlocksXmlFormat.IsContainsSpots();
		}
	}
}
