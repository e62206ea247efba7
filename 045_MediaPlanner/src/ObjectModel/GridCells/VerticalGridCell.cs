/*
 * Builds the display for one advertising spot in a SourceGrid cell, plus a small background
 * painter that fills an area with a brush. The constructor stores the spot, the editor and the
 * colour-choice collections, then `SetCell` calls `UpdateCellView`, which assembles a
 * `MultiImages` view. The text colour and font come from the plan status. The background comes
 * from attribute colours, with ties settled through the two `ColorConflict` collections the caller
 * passes in. Conflicts come from the row's horizontal cell and the editor's content checker. Icons
 * are anchored left and right, and the title is truncated to fit. Attribute lines sit below the
 * title, and the total height is stored in `CalculatedHeight`.
 */
using DevAge.Drawing;
using DevAge.Drawing.VisualElements;
using MediaPlanner.Properties;
using SourceGrid.Cells;
using SourceGrid.Cells.Views;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MediaPlanner.ObjectModel.GridCells
{
	public class VerticalGridCell : SourceGrid.Cells.Cell
	{
		/// <summary>
		/// Pixel height the view needs, set at the end of each `UpdateCellView`: title font height
		/// plus 6, plus the height of the attribute block.
		/// </summary>
		public int CalculatedHeight;

		private readonly int row;
		private readonly int column;
		private readonly ReferenceSet<Phonogram>.ReferenceItem spotRef;
		private readonly IAdvertisingScheduleEditor scheduleEditor;
		private readonly IEnumerable<UserAttributeSetting> attributeSettings;
		private Schedule currentSchedule;
		/// <summary>
		/// Remembered choices of which attribute colour wins when a spot has several coloured
		/// attribute values; new choices are added here and stale ones for the same value set are
		/// removed.
		/// </summary>
		private ICollection<ColorConflict> colorConflicts;
		/// <summary>
		/// Subset of the remembered choices that this cell's lookups check first; every choice
		/// found in or added to the full collection is also added here.
		/// </summary>
		private ICollection<ColorConflict> currentColorConflicts;

		public VerticalGridCell(IAdvertisingScheduleEditor editor, ReferenceSet<Phonogram>.ReferenceItem phRef, int row, int column,
			IEnumerable<UserAttributeSetting> attributeSettings, ICollection<ColorConflict> currentColorConflicts,
			ICollection<ColorConflict> colorConflicts)
		{
			// A null spot gives an empty cell with only a thin light-grey border; the fields keep
			// their defaults, so `UpdateCellView` returns at once and `GetGridBlockConflicts`
			// returns null because `scheduleEditor` is null.
			if (phRef == null)
			{
				Tag = CellState.Empty;

				MultiImages mi = new MultiImages
				{
					Border = new RectangleBorder(new BorderLine(Color.LightGray, 0.1f, DashStyle.Solid, 0))
				};

				View = mi;

				return;
			}

			this.row = row;
			this.column = column;
			this.attributeSettings = attributeSettings;
			this.currentColorConflicts = currentColorConflicts;
			this.colorConflicts = colorConflicts;
			scheduleEditor = editor;
			spotRef = phRef;
			// The current schedule is read once here, and `UpdateCellView` uses its `Id` to pick
			// the spot's position attributes, or -1 when there is none.
			currentSchedule = scheduleEditor.GetCurrentSchedule();

			SetCell();
		}

		public ReferenceSet<Phonogram>.ReferenceItem Spot
		{
			get
			{
				return spotRef;
			}
		}

		/// <summary>
		/// Conflicts are kept per grid row by the `HorizontalGridCell` of that row, so this asks
		/// the editor for that cell and returns its conflict set, or null when there is no editor
		/// or no such cell.
		/// </summary>
		public GridBlockConflicts GetGridBlockConflicts()
		{
			if (scheduleEditor == null)
				return null;

			ICell conflictCell = scheduleEditor.GetHorizontalCell(row);

			if (conflictCell == null)
				return null;

			if (!(conflictCell is HorizontalGridCell))
				return null;

			HorizontalGridCell hrCell = (HorizontalGridCell)conflictCell;

			AdvertisingGridContentChecker checker = scheduleEditor.GetContentChecker();

			// When the content checker flags this spot's `DDB_ID`, an `UnlinkedTrailer` conflict
			// keyed by the spot's hash code is attached to the row's set on every call, before
			// that same set is returned.
			if (spotRef != null && checker.ConflictExists(spotRef.Value.DDB_ID))
            {
				GridBlockConflicts hrConflicts = hrCell.GetGridBlockConflicts();
				hrConflicts.AttachConflict(new ConflictBlock(spotRef.Value.GetHashCode(), Conflicts.UnlinkedTrailer));
			}

			return hrCell.GetGridBlockConflicts();
		}

        private void SetCell()
        {
			// The plain title set here is replaced in `UpdateCellView` by the title with its
			// duration.
			string cellValue = spotRef != null ? spotRef.Value.Text : "";

			this.Value = cellValue;
			this.Tag = spotRef;

			UpdateCellView();
		}

		/// <summary>
		/// Draws a 13×13 swatch: the outer 1-pixel ring is grey (192,192,192) and the inner 11×11
		/// square is the given colour. The icon step of 15 pixels used in `UpdateCellView` leaves a
		/// 2-pixel gap after it.
		/// </summary>
		private System.Drawing.Image CreateImage(Color color)
		{
			Bitmap img = new Bitmap(13, 13);

			for (int i = 0; i < 13; ++i)
			{
				for (int j = 0; j < 13; ++j)
				{
					if (i == 0 || i == 12 || j == 0 || j == 12)
					{
						img.SetPixel(i, j, Color.FromArgb(192, 192, 192));
						continue;
					}

					img.SetPixel(i, j, color);
				}
			}

			return img;
		}

		/// <summary>
		/// Paints the outer 1-pixel ring of the bitmap white, in place, so an icon stays visible on
		/// the conflict background; both axes use `img.Height`.
		/// </summary>
		private Bitmap CreateImageWithRect(Bitmap img)
        {
			for (int i = 0; i < img.Height; i++)
            {
				Color color = Color.FromArgb(255, 255, 255);
				img.SetPixel(i, 0, color);
				img.SetPixel(0, i, color);
				img.SetPixel(i, img.Height - 1, color);
				img.SetPixel(img.Height - 1, i, color);
			}
			return img;
		}

		/// <summary>
		/// The steps run in a fixed order and later ones override earlier ones. Plan status sets
		/// the text style, then attribute colours set the background. Conflicts recolour text and
		/// background, and a locked plan finally replaces both font and background.
		/// </summary>
		public void UpdateCellView()
		{
			if (spotRef == null)
            {
				return;
			}

			MultiImages img = new MultiImages();

			img.TextAlignment = DevAge.Drawing.ContentAlignment.TopLeft;

			int scheduleId = currentSchedule != null ? currentSchedule.Id : -1;
			// Attributes are looked up per schedule; with no current schedule the key -1 is used.
			PositionAttribute phAttr = spotRef[scheduleId];
			bool? bonus = phAttr.Bonus;

			MediaPlannerControl control = scheduleEditor.GetMediaPlannerControl();
			if (control is null)
            {
				return;
            }
			
			Font f = null;

			if (spotRef.Value.MediaPlan.Status == MediaPlanStatus.ToAir)
			{
				img.ForeColor = control.Settings.OnAirMpStyle.Color;
				f = control.Settings.OnAirMpStyle.GetRealFont();
			}

			if (spotRef.Value.MediaPlan.Status == MediaPlanStatus.Approved)
			{
				img.ForeColor = control.Settings.ApprovedMpStyle.Color;
				f = control.Settings.ApprovedMpStyle.GetRealFont();
			}

			if (spotRef.Value.MediaPlan.Status == MediaPlanStatus.Reserved)
			{
				img.ForeColor = control.Settings.ReservedMpStyle.Color;
				f = control.Settings.ReservedMpStyle.GetRealFont();
			}

			if (spotRef.Value.MediaPlan.Status == MediaPlanStatus.Blocked)
			{
				img.ForeColor = control.Settings.BlockedMpStyle.Color;
				f = control.Settings.BlockedMpStyle.GetRealFont();
			}

			// Without a status style a default 8-point sans-serif font is used; a bonus spot gets
			// bold in either case.
			if (f == null)
			{
				f = new Font(FontFamily.GenericSansSerif, 8,
					bonus.HasValue && bonus.Value == true ? FontStyle.Bold : FontStyle.Regular);
			}
			else if (bonus.HasValue && bonus.Value)
				f = new Font(f, FontStyle.Bold);

			Color conflictColor = Color.FromArgb(180, 26, 26);
			Color conflictBackColor = Color.FromArgb(180, 26, 26);

			Color backgroundColor = control.Settings.DefaultEmptyCellColor;

			// Only attribute values whose stored colour differs from 16777215 take part. Exactly
			// one such colour is used directly, and two or more are settled by
			// `ResolveColorConflict`.
			if (control.Settings.BackgroundColorFromAttribute && spotRef != null)
			{
				List<Tuple<int, Color>> colorsToResolve = new List<Tuple<int, Color>>();
				foreach (var aValue in spotRef.Value.Attributes.Values)
					foreach (var value in aValue.Attribute.Values)
                        if (value.Color != 16777215)
                            colorsToResolve.Add(new Tuple<int, Color>(value.Id, CreateDrawingColorFromDbColor(value.Color)));

				if (colorsToResolve.Count == 1)
                    img.BackColor = colorsToResolve[0].Item2;
                else if (colorsToResolve.Count != 0)
                    img.BackColor = ResolveColorConflict(colorsToResolve);
			}

			GridBlockConflicts conflicts = GetGridBlockConflicts();
			if (conflicts != null)
			{
				if (conflicts.ConflictExists(spotRef.Value.GetHashCode(), Conflicts.ManyAdvertise))
				{
					img.ForeColor = conflictColor;
				}

				if (conflicts.ConflictExists(spotRef.Value.GetHashCode(), Conflicts.UnlinkedTrailer))
               {
					img.ForeColor = conflictColor;
				}

				// These conflict kinds give white text on the conflict colour, which overrides any
				// attribute background chosen above.
				if (conflicts.ConflictExists(spotRef.Value.GetHashCode(), Conflicts.AssignedToZeroPlan) ||
						conflicts.ConflictExists(spotRef.Value.GetHashCode(), Conflicts.InvalidTags) ||
						conflicts.ConflictExists(spotRef.Value.GetHashCode(), Conflicts.ShortingInPlan) ||
						conflicts.ConflictExists(spotRef.Value.GetHashCode(), Conflicts.ShortingInSeason))
				{
					img.ForeColor = Color.White;
					img.BackColor = conflictColor;
				}

				// Any conflict in the row set, not only this spot's, draws a 1-pixel border in the
				// conflict colour.
				if (conflicts.ConflictExists())
                {
					img.Border = new RectangleBorder(new BorderLine(conflictColor, 1));
				}
			}

			var contentChecker = scheduleEditor.GetContentChecker();
			if (control != null)
			{
				if (contentChecker.ConflictExists(spotRef.Value.DDB_ID))
				{
					img.ForeColor = Color.White;
					img.BackColor = conflictColor;
				}
			}

			// Applied last, so a locked plan's read-only font and background win over status and
			// conflict styling.
			if (scheduleEditor.IsObjectLocked(spotRef.Value.MediaPlan.Id))
			{
				f = control.Settings.MpReadOnlyStyle.GetRealFont();
				img.BackColor = control.Settings.MpReadOnlyStyle.Color;
			}

			// Compared after all styling steps, so the conflict icons get their white frame only
			// when the conflict colour is still the final background.
			bool conflictBackground = (img.BackColor == conflictBackColor);
			// Left-anchored icons each advance `spotX` by 15; the text is anchored at the final
			// `spotX`, so for example a payment swatch plus a bonus icon leave the text starting
			// at 30.
			int spotX = 0;
			MediaPlan plan = spotRef.Value.MediaPlan;
			if (plan != null)
			{
				img.SubImages.Add(new DevAge.Drawing.VisualElements.Image(CreateImage(plan.Payment.Color)));
				img.SubImages[img.SubImages.Count - 1].AnchorArea = new AnchorArea(spotX, System.Single.NaN, System.Single.NaN, System.Single.NaN, false, false);
				spotX += 15;
			}

			if (plan != null && plan.PlanType == MediaPlanType.MultiLocal)
			{
				img.SubImages.Add(new DevAge.Drawing.VisualElements.Image(Resources.A));
				img.SubImages[img.SubImages.Count - 1].AnchorArea = new AnchorArea(spotX, System.Single.NaN, System.Single.NaN, System.Single.NaN, false, false);
				spotX += 15;
			}

			if (bonus.HasValue && bonus.Value)
            {
				img.SubImages.Add(new DevAge.Drawing.VisualElements.Image(Resources.B));
				img.SubImages[img.SubImages.Count - 1].AnchorArea = new AnchorArea(spotX, System.Single.NaN, System.Single.NaN, System.Single.NaN, false, false);
				spotX += 15;
			}

			// Only the five listed placements add an icon; any other value adds none and leaves
			// `spotX` unchanged.
			switch (phAttr.Placement)
			{
				case (TrailerPlacementMethod.Unbound):
					img.SubImages.Add(new DevAge.Drawing.VisualElements.Image(Resources.C_0));
					img.SubImages[img.SubImages.Count - 1].AnchorArea = new AnchorArea(spotX, System.Single.NaN, System.Single.NaN, System.Single.NaN, false, false);
					spotX += 15;
					break;
				case (TrailerPlacementMethod.FirstInBlock):
					img.SubImages.Add(new DevAge.Drawing.VisualElements.Image(Resources.C_1));
					img.SubImages[img.SubImages.Count - 1].AnchorArea = new AnchorArea(spotX, System.Single.NaN, System.Single.NaN, System.Single.NaN, false, false);
					spotX += 15;
					break;
				case (TrailerPlacementMethod.SecondInBlock):
					img.SubImages.Add(new DevAge.Drawing.VisualElements.Image(Resources.C_2));
					img.SubImages[img.SubImages.Count - 1].AnchorArea = new AnchorArea(spotX, System.Single.NaN, System.Single.NaN, System.Single.NaN, false, false);
					spotX += 15;
					break;
				case (TrailerPlacementMethod.ThirdInBlock):
					img.SubImages.Add(new DevAge.Drawing.VisualElements.Image(Resources.C_3));
					img.SubImages[img.SubImages.Count - 1].AnchorArea = new AnchorArea(spotX, System.Single.NaN, System.Single.NaN, System.Single.NaN, false, false);
					spotX += 15;
					break;
				case (TrailerPlacementMethod.LastInBlock):
					img.SubImages.Add(new DevAge.Drawing.VisualElements.Image(Resources.C_4));
					img.SubImages[img.SubImages.Count - 1].AnchorArea = new AnchorArea(spotX, System.Single.NaN, System.Single.NaN, System.Single.NaN, false, false);
					spotX += 15;
					break;
			}

			// Conflict icons are anchored from the right edge, each shifting the next 15 pixels
			// further left, so they stack inward from the right.
			int conflictX = 0;
			if (conflicts != null && conflicts.ConflictExists(spotRef.Value.GetHashCode(), Conflicts.BlockShortage))
			{
				Bitmap bm = GridBlockConflictIcon.GetIcon(Conflicts.BlockShortage);
				img.SubImages.Add(new DevAge.Drawing.VisualElements.Image(conflictBackground ? CreateImageWithRect(bm) : bm));
				img.SubImages[img.SubImages.Count - 1].AnchorArea = new AnchorArea(System.Single.NaN, System.Single.NaN, conflictX, System.Single.NaN, false, false);
				conflictX += 15;
			}

			if (conflicts != null && conflicts.ConflictExists(spotRef.Value.GetHashCode(), Conflicts.BlockTag))
			{
				Bitmap bm = GridBlockConflictIcon.GetIcon(Conflicts.BlockTag);
				img.SubImages.Add(new DevAge.Drawing.VisualElements.Image(conflictBackground ? CreateImageWithRect(bm) : bm));
				img.SubImages[img.SubImages.Count - 1].AnchorArea = new AnchorArea(System.Single.NaN, System.Single.NaN, conflictX, System.Single.NaN, false, false);
				conflictX += 15;
			}

			if (conflicts != null && conflicts.ConflictExists(spotRef.Value.GetHashCode(), Conflicts.Blocking))
			{
				Bitmap bm = GridBlockConflictIcon.GetIcon(Conflicts.Blocking);
				img.SubImages.Add(new DevAge.Drawing.VisualElements.Image(conflictBackground ? CreateImageWithRect(bm) : bm));
				img.SubImages[img.SubImages.Count - 1].AnchorArea = new AnchorArea(System.Single.NaN, System.Single.NaN, conflictX, System.Single.NaN, false, false);
				conflictX += 15;
			}

			string cellValue = "";

			if (spotRef != null)
			{
				cellValue = string.Format("{0} ({1}{2})", spotRef.Value.Text, spotRef.Value.Duration, Resources.Str_SecondsIdentifier);
			}

			Size textSize = System.Windows.Forms.TextRenderer.MeasureText(cellValue, f);

			// Width left for text. For example, a setting of 200 with three left icons (45) and
			// one right icon (15) leaves 140. If the full text is wider, the title is cut so that
			// the title plus "... (duration)" fits.
			int cellValueWidth = control.Settings.AdvertisingVerticalGridCellWidth - spotX - conflictX;
			if (textSize.Width > cellValueWidth)
			{
				string duration = string.Format("... ({0}{1})", spotRef.Value.Duration, Resources.Str_SecondsIdentifier);
				Size durationSize = System.Windows.Forms.TextRenderer.MeasureText(duration, f);
				cellValue = GetTextForWidth(f, spotRef.Value.Text, cellValueWidth - durationSize.Width);
				cellValue += duration;
			}

			img.ElementText.AnchorArea = new AnchorArea(spotX, System.Single.NaN, System.Single.NaN, System.Single.NaN, false, false);
			img.Font = f;

			// On the conflict background a white half-pixel border replaces any conflict border
			// set earlier.
			if (img.BackColor == conflictBackColor)
			{
				img.Border = new RectangleBorder(new BorderLine(Color.White, 0.5f));
			}

			var displayedAttributes = new List<string>();
			var sb = new StringBuilder();

			// Each selected attribute becomes a line "Name: v1, v2". Attributes not listed in the
			// settings, or not marked for the advertising grid, are left out.
			foreach (var value in spotRef.Value.Attributes.Values)
			{
				if (!IsAttributeSelected(value.Attribute.Id))
					continue;

				sb.Clear();
				sb.Append(value.Attribute.Name);
				sb.Append(": ");
				for (int i = 0; i < value.Attribute.Values.Count; i++)
				{
					sb.Append(value.Attribute.Values[i].Text);
					if (i != value.Attribute.Values.Count - 1)
						sb.Append(", ");
				}

				displayedAttributes.Add(sb.ToString());
			}

			int attrTextHeight = 0;

			if (displayedAttributes.Count != 0)
			{
				sb.Clear();
				// Lines are sorted alphabetically and joined by newlines, then drawn in one
				// renderer placed 8 pixels below the title font's height.
				displayedAttributes.Sort();
				for (int i = 0; i < displayedAttributes.Count; i++)
				{
					sb.Append(displayedAttributes[i]);
					if (i != displayedAttributes.Count - 1)
						sb.Append("\n");
				}

				string attrText = sb.ToString();

				var v = new DevAge.Drawing.VisualElements.TextRenderer(attrText);
				v.TextFormatFlags = TextFormatFlags.WordEllipsis;
				v.AnchorArea = new AnchorArea(System.Single.NaN, f.Height + 8, System.Single.NaN, System.Single.NaN, false, false);
				img.SubImages.Add(v);

				// The height counts newline-separated lines. For example, two lines in a font of
				// height 13 give 2×13+8 = 34.
				attrTextHeight = (Regex.Matches(attrText, "\n").Count + 1) * v.Font.Height + 8;
			}

			// For example, a title font of height 13 with that 34-pixel attribute block gives
			// 13+3+3+34 = 53.
			CalculatedHeight = f.Height + 3 + 3 + attrTextHeight;

			View = img;
			View.Font = f;

			Value = cellValue;
		}

        /// <summary>
        /// Checks the remembered choices for this cell first, then the full set, copying any match
        /// into the cell's set. With no match it picks the first colour and records that choice. So
        /// a spot with values 5 and 9 records 5, and later spots with the same pair reuse 5.
        /// </summary>
        private Color ResolveColorConflict(IEnumerable<Tuple<int, Color>> colors)
        {
            Color color = Color.White;
            if (colors != null || colors.Count() != 0)
            {
				var attributeValues = colors.Select(a => a.Item1);

				var conflict = FindColorConflict(attributeValues, currentColorConflicts);
				if (conflict == null)
                {
					conflict = FindColorConflict(attributeValues, colorConflicts);
					if (conflict != null)
						currentColorConflicts.Add(conflict);
				}

				if (conflict != null)
				{
					color = colors.First(a => a.Item1 == conflict.SelectedAttributeValue).Item2;
				}
                else
                {
					var chosen = colors.First();
					AddColorConflict(attributeValues, chosen.Item1);
					color = chosen.Item2;
                }
            }
            return color;
        }

		/// <summary>
		/// A choice matches when it has the same number of values, contains every given value, and
		/// its selected value is among the given ones; the order of values does not matter.
		/// </summary>
		private ColorConflict FindColorConflict(IEnumerable<int> attributeValues, IEnumerable<ColorConflict> conflicts)
        {
            foreach (var conflict in conflicts)
            {
				if (conflict.AttributeValues.Count() == attributeValues.Count())
                {
					bool allExists = true;
					foreach(int attVal in attributeValues)
						if (!conflict.AttributeValues.Contains(attVal))
						{
							allExists = false;
							break;
						}
					if (allExists && attributeValues.Contains(conflict.SelectedAttributeValue))
						return conflict;
				}
            }
			return null;
        }

		/// <summary>
		/// Removes earlier choices over the same value set that contain `selected` from both
		/// collections. It then adds the new choice to both, so each set keeps one recorded winner.
		/// </summary>
		private void AddColorConflict(IEnumerable<int> attributeValues, int selected)
        {
			var forRemove = new List<ColorConflict>();

			foreach (var conflict in colorConflicts)
			{
				if (conflict.AttributeValues.Count() == attributeValues.Count())
				{
					bool allExists = true;
					foreach (int attVal in conflict.AttributeValues)
						if (!attributeValues.Contains(attVal))
						{
							allExists = false;
							break;
						}
					if (allExists && conflict.AttributeValues.Contains(selected))
						forRemove.Add(conflict);
				}
			}

			foreach (var conflict in forRemove)
			{
				colorConflicts.Remove(conflict);
				if (currentColorConflicts.Contains(conflict))
					currentColorConflicts.Remove(conflict);
			}

			var colorConflict = new ColorConflict
			{
				AttributeValues = attributeValues,
				SelectedAttributeValue = selected
			};
			colorConflicts.Add(colorConflict);
			currentColorConflicts.Add(colorConflict);
		}

		private bool IsAttributeSelected(int id)
		{
			if (attributeSettings == null)
				return false;

			// `SingleOrDefault` throws if two settings share an attribute id; a missing setting
			// counts as not shown.
			var attribute = attributeSettings.SingleOrDefault(a => a.AttributeId == id);
			if (attribute == null)
				return false;
			return attribute.AdvertisingGridShowing;
		}

		/// <summary>
		/// The stored integer holds red in the low byte, green in the next and blue in the third.
		/// For example, 255 gives (255,0,0) and 0xFF0000 gives (0,0,255).
		/// </summary>
		public static Color CreateDrawingColorFromDbColor(int value)
		{
			int b = (value >> 16) & 0xFF;
			int g = (value >> 8) & 0xFF;
			int r = (value >> 0) & 0xFF;

			return Color.FromArgb(r, g, b);
		}

		/// <summary>
		/// Tries prefixes from the full text down to the empty string and returns the longest one
		/// whose measured width fits. It returns the empty string if no prefix fits.
		/// </summary>
		private string GetTextForWidth(Font font, string text, int maxWidth)
		{
			for (int i = text.Length; i >= 0; i--)
			{
				string currTestString = text.Substring(0, i);
				if (System.Windows.Forms.TextRenderer.MeasureText(currTestString, font).Width <= maxWidth)
					return currTestString;
			}
			return string.Empty;
		}
	}

    ///<summary>
	/// Определяет поведение GradientBackground для класса, наследующегося от BackgroundSolid, фон которого будет заливаться цветом.
	/// </summary>
	public class LinearBackground : BackgroundSolid
    {
		/// <summary>
		/// The brush is held as given and is neither copied nor disposed by this class.
		/// </summary>
		private Brush currentBrush;

		/// <summary>
		/// Создание экземпляра класса LinearBackground
		/// </summary>
		/// <param name="brush">Кисть</param>
		public LinearBackground(Brush brush)
		{
			currentBrush = brush;
		}

		/// <summary>
		/// Закливает фон определенным цветом.
		/// </summary>
		/// <param name="graphics">Используемая поверхность графического вывода</param>
		/// <param name="area">Область отображения объекта</param>
		protected override void OnDraw(GraphicsCache graphics, RectangleF area)
		{
			// Areas narrower or shorter than one pixel are skipped, so nothing is drawn for
			// collapsed cells.
			if (area.Width < 1 || area.Height < 1)
				return;

			graphics.Graphics.FillRectangle(currentBrush, area);
		}
	}
}
