/*
 * Paints one planning-grid cell for a MediaBlockInfo and handles clicks on it. DrawCell paints in
 * layers: a background chosen by fill type, a hatch for the highlighted placement, an optional
 * progress bar, then either the trailers' identifiers joined by commas or a seconds figure, and
 * finally the grid lines, a conflict frame and an out-of-filter cross. GetCellWidth measures the
 * same text that DrawCell writes, so DrawCell can centre it and GetPreferredWidth can size the
 * column; widths are cached per trailer list and per seconds value. Public colour properties feed
 * lazily built brushes and pens, and every colour change disposes them through OnStyleChanged so
 * the next getter call rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Wintellect.PowerCollections;

namespace storm.controls.planningGrid
{
	/// <summary>
	/// Holds one shared StringFormat plus the brushes and caches built from it, so one instance
	/// serves every cell it draws and measures.
	/// </summary>
	internal class MediaBlockCell : ICellClass
	{
		/// <summary>
		/// The field initialisers have already created format from GenericTypographic; here it is
		/// set to centre on both axes without wrapping, clipping or font fallback, and the seconds
		/// cache is handed this instance so it can reach the grid's fonts.
		/// </summary>
		public MediaBlockCell(PlanningGrid grid)
		{
			this.grid = grid;

			format.Alignment = StringAlignment.Center;
			format.FormatFlags = StringFormatFlags.NoFontFallback | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
			format.LineAlignment = StringAlignment.Center;
			format.Trimming = StringTrimming.None;

			secondsWidthCache = new SecondsWidthCache(this);
		}

		/// <summary>
		/// Joins the trailer ids shifted by one, so ids 0 and 2 give "1,3"; an empty list gives an
		/// empty string.
		/// </summary>
		string GetText(object data)
		{
			MediaBlockInfo mediaBlockInfo = (MediaBlockInfo)data;

			string[] parts = new string[mediaBlockInfo.Trailers.Count];

			for(int i = 0; i < parts.Length; i++)
			{
				parts[i] = (mediaBlockInfo.Trailers[i].Id + 1).ToString();
			}

			return string.Join(",", parts);
		}

		/// <summary>
		/// All coordinates start at Point.Empty, so the graphics origin must already sit at the
		/// cell's top-left corner; each layer is drawn over the one before it.
		/// </summary>
		public void DrawCell(Graphics graphics, object data, Size size)
		{
			// Alpha of 100 out of 255, used only by the Broadcast* fills below.
			int bgAlpha = 100;

			MediaBlockInfo mediaBlockInfo = (MediaBlockInfo)data;

			// clear the background
			graphics.Clear(SystemColors.Window);

			// bg filling
			Rectangle backgroundRectangle = new Rectangle(Point.Empty, size);
			// Any fill type not listed falls to EmptyBrush, which is fully transparent unless
			// EmptyCellColor is set.
			switch (mediaBlockInfo.FillType)
			{
				case MediaBlockFillType.Full:
					graphics.FillRectangle(FullBrush, backgroundRectangle);
					break;
				case MediaBlockFillType.Partial:
					graphics.FillRectangle(PartialBrush, backgroundRectangle);
					break;
				case MediaBlockFillType.NoBlock:
					graphics.FillRectangle(NoneBrush, backgroundRectangle);
					break;
				case MediaBlockFillType.FailBlock:
					graphics.FillRectangle(FailBrush, backgroundRectangle);
					break;
				case MediaBlockFillType.Weekend:
					graphics.FillRectangle(WeekendBrush, backgroundRectangle);
					break;
				case MediaBlockFillType.BroadcateEmpty:
					Brush fullBrush = null;
					// These Broadcast* branches test their own colour. While it is not set they
					// paint nothing. A new brush is created on every draw
					// instead of taking a cached one.
					if (fullColor == Color.Transparent)
					{
						fullBrush = new SolidBrush(Color.Transparent);
					}
					else
					{
						fullBrush = new SolidBrush(Color.FromArgb(bgAlpha, fullColor));
					}

					graphics.FillRectangle(fullBrush, backgroundRectangle);
					break;
				case MediaBlockFillType.BroadcastPartial:
					Brush partialBrush = null;
					if (partialColor == Color.Transparent)
					{
						partialBrush = new SolidBrush(Color.Transparent);
					}
					else
					{
						partialBrush = new SolidBrush(Color.FromArgb(bgAlpha, partialColor));
					}

					graphics.FillRectangle(partialBrush, backgroundRectangle);
					break;
				case MediaBlockFillType.BroadcastNone:
					Brush noneBrush = null;
					if (noneColor == Color.Transparent)
					{
						noneBrush = new SolidBrush(Color.Transparent);
					}
					else
					{
						noneBrush = new SolidBrush(Color.FromArgb(bgAlpha, noneColor));
					}

					graphics.FillRectangle(noneBrush, backgroundRectangle);
					break;
				case MediaBlockFillType.Closed:
					graphics.FillRectangle(ClosedDayBrush, backgroundRectangle);
					break;
				default:
					graphics.FillRectangle(EmptyBrush, backgroundRectangle);
					break;
			}

			// timeplan
			switch (mediaBlockInfo.HighLightPlacementPosition)
			{
				// The hatch is painted over the background fill; positions other than 0 to 4 add
				// no hatch.
				case 0:
					graphics.FillRectangle(DefaultOccupiedBrush, backgroundRectangle);
					break;
				case 1:
					graphics.FillRectangle(FirstOccupiedBrush, backgroundRectangle);
					break;
				case 2:
					graphics.FillRectangle(SecondOccupiedBrush, backgroundRectangle);
					break;
				case 3:
					graphics.FillRectangle(ThirdOccupiedBrush, backgroundRectangle);
					break;
				case 4:
					graphics.FillRectangle(LastOccupiedBrush, backgroundRectangle);
					break;
			}


			// filling progressbar
			if (mediaBlockInfo.FillingProgressEnabled)
			{
				// The bar shows occupied seconds against the total: occupied 30 and free 90 give
				// 30*100/120 = 25 percent; a total of zero gives 0 instead of dividing by zero.
				int maxSeconds = mediaBlockInfo.FreeSeconds + mediaBlockInfo.OccupiedSeconds;

				int percent = maxSeconds != 0 ? (mediaBlockInfo.OccupiedSeconds * 100 / maxSeconds) : 0;

				// The clamp keeps out-of-range inputs, such as negative free seconds, from giving
				// a bar wider than the cell or a negative one.
				if (percent < 0)
				{
					percent = 0;
				}
				else if (percent > 100)
				{
					percent = 100;
				}

				// select progressbar color
				Brush progressBrush;
				// Below 50 percent is green, 50 to 79 orange, 80 and up red.
				if (percent >= 0 && percent < 50)
				{
					progressBrush = ProgressBrushLow;
				}
				else if (percent >= 50 && percent < 80)
				{
					progressBrush = ProgressBrushMedium;
				}
				else
				{
					progressBrush = ProgressBrushHigh;
				}

				// progressbar width
				int currentWidth = backgroundRectangle.Width >= 5 ? (backgroundRectangle.Width - 1) * percent / 100 : 0;

				// progressbar height
				int currentHeight = backgroundRectangle.Height >= 5 ? Math.Max(2, (int)(backgroundRectangle.Height * mediaBlockInfo.FillingProgressScale / 100f)) : 0;

				// progressbar rectangle
				Rectangle currentRectangle = new Rectangle(
					backgroundRectangle.X,
					backgroundRectangle.Y + backgroundRectangle.Height - 1 - currentHeight,
					currentWidth,
					currentHeight);

				// In a 101x20 cell at 25 percent and FillingProgressScale 30, the bar is
				// 100*25/100 = 25 px wide and 6 px high; a scale of 5 would give 1 px, lifted to
				// the 2 px minimum. The bar ends one pixel above the bottom edge, leaving that row
				// for the grid line. A side under 5 px gives zero width or height, so nothing
				// shows.
				graphics.FillRectangle(progressBrush, currentRectangle);
			}


			// trailerek kiirasa
			Rectangle rectangle = new Rectangle(Point.Empty, size);
			// The right and bottom grid lines go at size minus one, and the text is centred within
			// this reduced width.
			rectangle.Width--;
			rectangle.Height--;

			// kiirando szoveg szelessege, szamitas
			int width = GetCellWidth(graphics, data);

			// kiirast leiro teglalap
			Rectangle layoutRectangle = new Rectangle((rectangle.Width - width) / 2, 0, width, rectangle.Height);

			// a kiiras bal szele
			float textLeft = layoutRectangle.Left;

			// ez az elso cord labeldelesunk
			bool first = true;

			// alapertelmezett font
			System.Drawing.Font def = grid.fonts[VirtualFont.GetDefaultFont()];

			// Empty or current-only occupation shows the trailer identifiers, drawn piece by piece
			// from the centred left edge; every other type shows a seconds number.
			if (mediaBlockInfo.OccupationType == BlockOccupationType.OccupationEmpty || mediaBlockInfo.OccupationType == BlockOccupationType.OnlyCurrentSpots)
			{
				// igazitjuk balra a formazasban a szoveget, hogy a mereshez jo legyen.
				format.Alignment = StringAlignment.Near;

				// The comma is measured in the default font and scaled by Scale percent, the same
				// way GetCellWidth adds it, so the drawn pieces fill the width that was used for
				// centring.
				float commaWidth = graphics.MeasureString(",", def, Size.Empty, format).Width;

				// ez a skalalasra vonatkozo
				commaWidth = commaWidth * mediaBlockInfo.Scale / 100.0f;

				// a trailerek azonositoinak kiirasa sajat fontokkal
				foreach (TrailerInfo trailer in mediaBlockInfo.Trailers)
				{
					// Commas go between identifiers only, never before the first.
					if (!first)
					{
						// ha nem az elso, elotte vesszo
						RectangleF rangeCommaRect = new RectangleF(textLeft, layoutRectangle.Top, commaWidth,
							layoutRectangle.Height);
						graphics.DrawString(",", def, CommaBrush, rangeCommaRect, format);
						textLeft += commaWidth;
					}

					first = false;

					// Each identifier uses the default font merged with its trailer's style font;
					// a transparent style colour falls back to WindowText. Fonts and brushes come
					// from the grid's tables and are not created here.
					VirtualFont cordFont = VirtualFont.GetDefaultFont().Join(FontOfTrailer(trailer));
					Color textColor = ColorOfTrailer(trailer);
					if (textColor == Color.Transparent)
					{
						textColor = SystemColors.WindowText;
					}

					System.Drawing.Font font = grid.fonts[cordFont];
					Brush brush = grid.brushes[textColor];

					// azonosito szelessege, skalazva
					float identifierWidth = graphics.MeasureString(trailer.GetIdentifier(), font, Size.Empty, format).Width;
					// Each identifier gets a rectangle as wide as its scaled width, and textLeft
					// moves right by that amount. At Scale under 100 the rectangle is narrower
					// than the text, and the NoClip flag keeps the glyphs from being cut.
					identifierWidth = identifierWidth * mediaBlockInfo.Scale / 100.0f;

					RectangleF cordLabelRectangle = new RectangleF(textLeft, layoutRectangle.Top, identifierWidth, layoutRectangle.Height);
					graphics.DrawString(trailer.GetIdentifier(), font, brush, cordLabelRectangle, format);

					textLeft += identifierWidth;

				}
			}
			else
			{
				// Restores centring, which the identifier path changes to Near on the shared
				// format.
				format.Alignment = StringAlignment.Center;

				int seconds;
				// Occupied mode adds the run time to the occupied seconds (40 + 20 = 60); any
				// other mode takes it from the free seconds (60 - 15 = 45), which can go negative.
				if (mediaBlockInfo.OccupationType == BlockOccupationType.OccupiedSeconds)
				{
					seconds = mediaBlockInfo.OccupiedSeconds + mediaBlockInfo.RunTime;
				}
				else
				{
					seconds = mediaBlockInfo.FreeSeconds - mediaBlockInfo.RunTime;
				}

				string text = seconds.ToString();
				// When bookings exist the text becomes "rest / booked", so 60 seconds with 25
				// booked reads "35 / 25".
				if (mediaBlockInfo.OccupationType == BlockOccupationType.OccupiedSeconds && mediaBlockInfo.BookedOccupiedSeconds > 0)
				{
					text = GetDrawTextForBooking(seconds, mediaBlockInfo.BookedOccupiedSeconds);
				}

				// Cells with current media-plan spots use the in-time style's font and colour;
				// others use the default font in the comma brush. Both centre the text in the full
				// cell, not in the reduced rectangle.
				if (mediaBlockInfo.HasCurrentMediaPlanSpots)
				{
					VirtualFont cordFont = VirtualFont.GetDefaultFont().Join(grid.GetStyledFont(PlanningGridStyleSettings.MediaPlanTrailerInTimeState));
					Color textColor = grid.GetStyledColor(PlanningGridStyleSettings.MediaPlanTrailerInTimeState);
					if (textColor == Color.Transparent)
					{
						textColor = SystemColors.WindowText;
					}

					System.Drawing.Font font = grid.fonts[cordFont];
					Brush brush = grid.brushes[textColor];

					// kiirjuk
					graphics.DrawString(text, font, brush, new RectangleF(Point.Empty, size), format);
				}
				else
				{
					// kiirjuk a foglalt vagy szabad masodperceket
					graphics.DrawString(text, def, CommaBrush, new RectangleF(Point.Empty, size), format);
				}
			}

			// jobb es also vonal rajzolasa
			graphics.DrawLine(SystemPens.ControlDark, new Point(rectangle.Width, 0), new Point(rectangle.Width, rectangle.Height));
			// Together with the line above, this draws the right and bottom edges at size minus
			// one, so adjacent cells share a single separator line.
			graphics.DrawLine(SystemPens.ControlDark, new Point(0, rectangle.Height), new Point(rectangle.Width, rectangle.Height));

			// utkozes eseten keretet rajzolunk
			if (mediaBlockInfo.Conflicted && (mediaBlockInfo.OccupationType != BlockOccupationType.OnlyCurrentSpots || mediaBlockInfo.Trailers.Count > 0))
			{
				// An OnlyCurrentSpots cell with no trailers gets no frame even when conflicted. A
				// width of size - 2 keeps the frame on pixels 0 to size - 2, inside the grid
				// lines.
				graphics.DrawRectangle(ConflictPen, 0, 0, size.Width - 2, size.Height - 2);
			}

			// Crosses out the cell with both diagonals, ending one pixel short of the grid lines.
			if (mediaBlockInfo.OutOfBroadcastFilter)
			{
				graphics.DrawLine(SystemPens.ControlDark, new Point(0, 0), new Point(size.Width - 2, size.Height - 2));
				graphics.DrawLine(SystemPens.ControlDark, new Point(0, size.Height - 2), new Point(size.Width - 2, 0));
			}
		}

		/// <summary>
		/// Left figure is what remains after the booked part, right figure is the booked part.
		/// </summary>
		string GetDrawTextForBooking(int seconds, int bookingSeconds)
		{
			return string.Format("{0} / {1}", (seconds - bookingSeconds), bookingSeconds);
		}

		/// <summary>
		/// Released null gives the unknown style, true gives confirmed, false gives probation.
		/// </summary>
		PlanningGridStyleSettings SettingOfTrailer(TrailerInfo trailer)
		{
			PlanningGridStyleSettings setting = PlanningGridStyleSettings.UnknownTrailer;
			if (trailer.Released != null)
			{
				setting = trailer.Released.Value ? PlanningGridStyleSettings.ConfirmedTrailer : PlanningGridStyleSettings.ProbationTrailer;
			}
			return setting;
		}

		/// <summary>
		/// A trailer with a version ignores its release state and gets the plain default font,
		/// joined with the bonus style when it is a bonus; one without a version gets the font of
		/// its release style.
		/// </summary>
		VirtualFont FontOfTrailer(TrailerInfo trailer)
		{
			VirtualFont result = VirtualFont.Default;
			if (trailer.Version != null)
			{
				if (trailer.Bonus)
				{
					result = result.Join(grid.GetStyledFont(PlanningGridStyleSettings.BonusTrailer));
				}

				return result;
			}
			return grid.GetStyledFont(SettingOfTrailer(trailer));
		}

		/// <summary>
		/// Versioned trailers take their colour from the version table; the others take the colour
		/// of their release style.
		/// </summary>
		Color ColorOfTrailer(TrailerInfo trailer)
		{
			if (trailer.Version != null)
			{
				return GetVersionColor(trailer);
			}
			return grid.GetStyledColor(SettingOfTrailer(trailer));
		}


		/// <summary>
		/// Returns the integer pixel width of the text DrawCell will write: a measured, scaled sum
		/// for trailer lists, or a cached measurement for seconds figures.
		/// </summary>
		int GetCellWidth(Graphics graphics, object data)
		{
			MediaBlockInfo mediaBlockInfo = (MediaBlockInfo)data;

			if (mediaBlockInfo.OccupationType == BlockOccupationType.OccupationEmpty || mediaBlockInfo.OccupationType == BlockOccupationType.OnlyCurrentSpots)
			{
				// trailerek tombje
				TrailerArray trailers = new TrailerArray(mediaBlockInfo.Trailers);

				// nincs mit kiirni
				if (trailers.Count == 0)
				{
					// An empty list draws no text, so the width is 0 and nothing is cached for it.
					return 0;
				}

				// ha az éppen mért tömböt mértük utoljára, kénytelenek vagyunk ugyanazzal válaszolni
				if (trailers == lastTrailers)
				{
					// A repeat of the previous list skips the dictionary lookup.
					return lastSize;
				}

				// a cache-ben nem értünk el semmit
				if (!widthCache.ContainsKey(trailers))
				{
					// alapból a szöveg 0 hosszú
					float textWidth = 0.0f;

					bool first = true;

					// mérünk, labelenként
					System.Drawing.Font def = grid.fonts[VirtualFont.GetDefaultFont()];
					float commaWidth = graphics.MeasureString(",", def, Size.Empty, format).Width;

					// Mirrors DrawCell's loop: comma widths between identifiers plus each
					// identifier measured in its merged font.
					foreach (TrailerInfo trailer in trailers)
					{
						if (!first)
						{
							// ha nem az első, akkor vesszőt is fel kell venni
							textWidth += commaWidth;
						}

						first = false;

						VirtualFont cordFont = VirtualFont.GetDefaultFont().Join(FontOfTrailer(trailer));
						System.Drawing.Font font = grid.fonts[cordFont];

						// az azonosító szélessége hozzáadódik az eddigi szélességhez
						textWidth += graphics.MeasureString(trailer.GetIdentifier(), font, Size.Empty, format).Width;
					}

					// skálázzuk a szélességet
					textWidth = textWidth * mediaBlockInfo.Scale / 100.0f;

					// Scaling the whole sum here equals DrawCell's per-piece scaling, apart from
					// the truncation to int: pieces of 12.4 and 9.8 plus a 3.1 comma give 25.3,
					// which at Scale 80 becomes 20.24 and is stored as 20.
					widthCache.Add(trailers, (int)textWidth);
				}


				// minden más esetben értünk el egy találatot, visszaküldjük
				lastSize = widthCache[trailers];
				// Remembered so the next call with an equal list returns at once.
				lastTrailers = trailers;

				return lastSize;
			}

			// GetValue measures with this Graphics, so it must be set before the indexer below
			// runs.
			secondsWidthCache.Graphics = graphics;

			int seconds;
			if (mediaBlockInfo.OccupationType == BlockOccupationType.OccupiedSeconds)
			{
				seconds = mediaBlockInfo.OccupiedSeconds + mediaBlockInfo.RunTime;
			}
			else
			{
				seconds = mediaBlockInfo.FreeSeconds - mediaBlockInfo.RunTime;
			}

			if (mediaBlockInfo.OccupationType == BlockOccupationType.OccupiedSeconds && mediaBlockInfo.BookedOccupiedSeconds > 0)
			{
				string text = GetDrawTextForBooking(seconds, mediaBlockInfo.BookedOccupiedSeconds);
				// A booking text is not cached by content; it is swapped for a power of ten with
				// as many digits as the text has characters, so "35 / 25" (7 characters) is
				// measured as 1000000. This gives a width for a string of that length, using
				// digits in place of the spaces and slash.
				seconds = Convert.ToInt32(Math.Pow(10, text.Length - 1));
			}

			// a masodpercek szovegenek szelessege a cache-bol
			return secondsWidthCache[seconds];
		}

		/// <summary>
		/// Adds 5 px of padding to the text width, so a 20 px text asks for a 25 px column.
		/// </summary>
		public int GetPreferredWidth(Graphics graphics, object data)
		{
			return GetCellWidth(graphics, data) + 5;
		}

		/// <summary>
		/// Maps a seconds value to the pixel width of its decimal text, passing 512 to the
		/// CacheBase constructor.
		/// </summary>
		class SecondsWidthCache : CacheBase<int, int>
		{
			readonly MediaBlockCell owner;
			/// <summary>
			/// Set by GetCellWidth before each lookup; GetValue uses whatever instance was set
			/// last.
			/// </summary>
			public Graphics Graphics;

			public SecondsWidthCache(MediaBlockCell owner)
				: base(512)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Measures in the default font without the shared format, so negative values include
			/// the width of the minus sign.
			/// </summary>
			protected override int GetValue(int key)
			{
				System.Drawing.Font font = owner.grid.fonts[VirtualFont.GetDefaultFont()];
				return (int)Graphics.MeasureString(key.ToString(), font).Width;
			}

			/// <summary>
			/// Cached values are plain ints holding nothing to release.
			/// </summary>
			protected override void DestroyValue(int value)
			{

			}
		}

		// kurzor kattintas kezelo fuggvenye
		void TryAddTrailer(ICellSource source, int row, int column, object data)
		{
			// In view-only mode the user sees a message and the plan is left unchanged.
			if (ViewOnly)
			{
				MessageBox.Show(Resources.Str_GridReadOnly);
				return;
			}
			IMediaCellSource mediaCellSource = (IMediaCellSource)source;
			// The row and column offsets of 3 and 2 are taken off before indexing the grid's
			// mappings, and the trailer added is the one at TrailerIndex. A source that is not an
			// IMediaCellSource makes the cast throw.
			mediaCellSource.MediaPlan.AddTrailer(mediaCellSource.Grid.RowMapping[row - 3], mediaCellSource.Grid.ColumnMapping[column - 2], TrailerIndex);
		}

		/// <summary>
		/// The first binding whose ClickInfo equals the click decides: it returns true (click
		/// consumed) even when its action is not AddTrailer; with no match it returns false so
		/// other handlers can act.
		/// </summary>
		public bool HandleMouseClick(ICellSource source, int row, int column, object data, MouseClickInfo clickInfo)
		{
			foreach(ClickActionBinding binding in ((PlanningGrid.PlanningGridCellSource)source).Grid.ClickActionBindingsInternal)
			{
				if(binding.ClickInfo == clickInfo)
				{
					if(binding.ClickAction == PlanningGridClickActions.AddTrailer)
					{
						this.TryAddTrailer(source, row, column, data);
					}

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Cells of this class can always be selected.
		/// </summary>
		public bool Selectable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Supplies the font and brush tables and the styled fonts and colours used while drawing.
		/// </summary>
		readonly PlanningGrid grid;

		/// <summary>
		/// Each stays null until its property getter builds it, and OnStyleChanged disposes it and
		/// sets it back to null.
		/// </summary>
		SolidBrush fullBrush = null;
		SolidBrush partialBrush = null;
		SolidBrush weekendBrush = null;
		SolidBrush closedDayBrush = null;
		SolidBrush noneBrush = null;
		SolidBrush failBrush = null;
		SolidBrush emptyBrush = null;
		SolidBrush commaBrush = null;

		/// <summary>
		/// These depend on no settable colour, so OnStyleChanged leaves them in place.
		/// </summary>
		SolidBrush progressBrushLow;
		SolidBrush progressBrushMedium;
		SolidBrush progressBrushHigh;

		HatchBrush defaultOccupiedBrush = null;
		HatchBrush firstOccupiedBrush = null;
		HatchBrush secondOccupiedBrush = null;
		HatchBrush thirdOccupiedBrush = null;
		HatchBrush lastOccupiedBrush = null;

		Pen fullPen = null;
		Pen conflictPen = null;

		/// <summary>
		/// Transparent means "not set": each brush getter then falls back to a built-in default.
		/// </summary>
		Color fullColor = Color.Transparent;
		Color partialColor = Color.Transparent;
		Color weekendColor = Color.Transparent;
		Color closedDayColor = Color.Transparent;
		Color noneColor = Color.Transparent;
		Color fullPenColor = Color.Transparent;
		Color conflictColor = Color.Transparent;
		Color emptyColor = Color.Transparent;
		Color commaColor = Color.Transparent;

		Color defaultOccupiedColor = Color.Transparent;
		Color firstOccupiedColor = Color.Transparent;
		Color secondOccupiedColor = Color.Transparent;
		Color thirdOccupiedColor = Color.Transparent;
		Color lastOccupiedColor = Color.Transparent;

		/// <summary>
		/// Per-version colours, indexed by version number and padded with Transparent on demand;
		/// Transparent entries fall back to defaultVersionColors.
		/// </summary>
		List<Color> versionColors = new List<Color>();

		/// <summary>
		/// Shared by drawing and measuring; DrawCell switches its Alignment between Near and
		/// Center.
		/// </summary>
		StringFormat format = new StringFormat(StringFormat.GenericTypographic);
		/// <summary>
		/// Identifier widths keyed by trailer list; entries are only ever added.
		/// </summary>
		Dictionary<TrailerArray, int> widthCache = new Dictionary<TrailerArray, int>();

		SecondsWidthCache secondsWidthCache;

		/// <summary>
		/// Fallback colours for versions 0 to 4; GetVersionColor reads only the colour part.
		/// Version 0 maps to Transparent, which DrawCell turns into WindowText.
		/// </summary>
		static Pair<Color, float>[] defaultVersionColors = new Pair<Color, float>[]
		{
			new Pair<Color, float>(Color.Transparent, 0),
			new Pair<Color, float>(Color.Red, 0.66f),
			new Pair<Color, float>(Color.Green, 0.66f),
			new Pair<Color, float>(Color.Blue, 0.66f),
			new Pair<Color, float>(Color.Cyan, 0.66f)
		};

		TrailerArray lastTrailers = null;
		int lastSize;

		/// <summary>
		/// Which trailer a click adds to the media plan.
		/// </summary>
		public int TrailerIndex;
		/// <summary>
		/// When true, clicks show a read-only message instead of changing the plan.
		/// </summary>
		public bool ViewOnly;


		public event EventHandler StyleChanged;
		/// <summary>
		/// Each cached brush and pen except the progress brushes is disposed and then nulled, so
		/// the lazy getters build fresh ones from the current colours and never return a disposed
		/// object. Listeners are told afterwards.
		/// </summary>
		protected virtual void OnStyleChanged(EventArgs e)
		{
			if(fullBrush != null)
			{
				fullBrush.Dispose();
			}
			if(partialBrush != null)
			{
				partialBrush.Dispose();
			}
			if(weekendBrush != null)
			{
				weekendBrush.Dispose();
			}
			if(closedDayBrush != null)
			{
				closedDayBrush.Dispose();
			}
			if(noneBrush != null)
			{
				noneBrush.Dispose();
			}
			if(failBrush != null)
			{
				failBrush.Dispose();
			}
			if(emptyBrush != null)
			{
				emptyBrush.Dispose();
			}
			if(fullPen != null)
			{
				fullPen.Dispose();
			}
			if(conflictPen != null)
			{
				conflictPen.Dispose();
			}
			if (commaBrush != null)
			{
				commaBrush.Dispose();
			}

			if (defaultOccupiedBrush != null)
			{
				defaultOccupiedBrush.Dispose();
			}
			if (firstOccupiedBrush != null)
			{
				firstOccupiedBrush.Dispose();
			}
			if (secondOccupiedBrush != null)
			{
				secondOccupiedBrush.Dispose();
			}
			if (thirdOccupiedBrush != null)
			{
				thirdOccupiedBrush.Dispose();
			}
			if (lastOccupiedBrush != null)
			{
				lastOccupiedBrush.Dispose();
			}

			fullBrush = null;
			partialBrush = null;
			weekendBrush = null;
			closedDayBrush = null;
			noneBrush = null;
			failBrush = null;
			emptyBrush = null;
			fullPen = null;
			conflictPen = null;
			commaBrush = null;

			defaultOccupiedBrush = null;
			firstOccupiedBrush = null;
			secondOccupiedBrush = null;
			thirdOccupiedBrush = null;
			lastOccupiedBrush = null;

			if(StyleChanged != null)
			{
				StyleChanged(this, e);
			}
		}

		/// <summary>
		/// Like every colour setter here, an equal value returns early, so the brushes are not
		/// rebuilt and StyleChanged is not raised.
		/// </summary>
		public Color FullCellColor
		{
			get
			{
				return fullColor;
			}
			set
			{
				if(fullColor == value)
				{
					return;
				}

				fullColor = value;
				OnStyleChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// With no colour set it uses blue at alpha 64.
		/// </summary>
		Brush FullBrush
		{
			get
			{
				if(fullBrush == null)
				{
					if(fullColor == Color.Transparent)
					{
						fullBrush = new SolidBrush(Color.FromArgb(64, Color.Blue));
					}
					else
					{
						fullBrush = new SolidBrush(fullColor);
					}
				}
				return fullBrush;
			}
		}

		public Color PartialCellColor
		{
			get
			{
				return partialColor;
			}
			set
			{
				if(partialColor == value)
				{
					return;
				}

				partialColor = value;
				OnStyleChanged(EventArgs.Empty);
			}
		}
		/// <summary>
		/// With no colour set it uses green at alpha 64.
		/// </summary>
		Brush PartialBrush
		{
			get
			{
				if(partialBrush == null)
				{
					if(partialColor == Color.Transparent)
					{
						partialBrush = new SolidBrush(Color.FromArgb(64, Color.Green));
					}
					else
					{
						partialBrush = new SolidBrush(partialColor);
					}
				}
				return partialBrush;
			}
		}

		public Color WeekendCellColor
		{
			get
			{
				return weekendColor;
			}
			set
			{
				if(weekendColor == value)
				{
					return;
				}

				weekendColor = value;
				OnStyleChanged(EventArgs.Empty);
			}
		}
		/// <summary>
		/// With no colour set it uses a fainter green at alpha 25.
		/// </summary>
		Brush WeekendBrush
		{
			get
			{
				if(weekendBrush == null)
				{
					if(weekendColor == Color.Transparent)
					{
						weekendBrush = new SolidBrush(Color.FromArgb(25, Color.Green));
					}
					else
					{
						weekendBrush = new SolidBrush(weekendColor);
					}
				}
				return weekendBrush;
			}
		}

		public Color ClosedDayCellColor
		{
			get
			{
				return closedDayColor;
			}
			set
			{
				if(closedDayColor == value)
				{
					return;
				}

				closedDayColor = value;
				OnStyleChanged(EventArgs.Empty);
			}
		}
		/// <summary>
		/// With no colour set it uses an opaque light grey.
		/// </summary>
		Brush ClosedDayBrush
		{
			get
			{
				if(closedDayBrush == null)
				{
					if(closedDayColor == Color.Transparent)
					{
						closedDayBrush = new SolidBrush(Color.FromArgb(200, 200, 200));
					}
					else
					{
						closedDayBrush = new SolidBrush(closedDayColor);
					}
				}
				return closedDayBrush;
			}
		}

		public Color DisabledCellColor
		{
			get
			{
				return noneColor;
			}
			set
			{
				if(noneColor == value)
				{
					return;
				}

				noneColor = value;
				OnStyleChanged(EventArgs.Empty);
			}
		}
		/// <summary>
		/// With no colour set it uses black at alpha 32, a light shading.
		/// </summary>
		Brush NoneBrush
		{
			get
			{
				if(noneBrush == null)
				{
					if(noneColor == Color.Transparent)
					{
						noneBrush = new SolidBrush(Color.FromArgb(32, Color.Black));
					}
					else
					{
						noneBrush = new SolidBrush(noneColor);
					}
				}
				return noneBrush;
			}
		}

		/// <summary>
		/// Always opaque red; it has no colour setting.
		/// </summary>
		Brush FailBrush
		{
			get
			{
				if(failBrush == null)
				{
					failBrush = new SolidBrush(Color.Red);
				}
				return failBrush;
			}
		}

		public Color EmptyCellColor
		{
			get
			{
				return emptyColor;
			}
			set
			{
				if(emptyColor == value)
				{
					return;
				}

				emptyColor = value;
				OnStyleChanged(EventArgs.Empty);
			}
		}
		/// <summary>
		/// With no colour set it stays transparent, so the cell keeps the window colour from the
		/// earlier Clear.
		/// </summary>
		Brush EmptyBrush
		{
			get
			{
				if(emptyBrush == null)
				{
					if(emptyColor == Color.Transparent)
					{
						emptyBrush = new SolidBrush(Color.Transparent);
					}
					else
					{
						emptyBrush = new SolidBrush(emptyColor);
					}
				}
				return emptyBrush;
			}
		}

		public Color FullCellOutlineColor
		{
			get
			{
				return fullPenColor;
			}
			set
			{
				if(fullPenColor == value)
				{
					return;
				}

				fullPenColor = value;
				OnStyleChanged(EventArgs.Empty);
			}
		}
		/// <summary>
		/// With no colour set it uses a 1 px black pen.
		/// </summary>
		Pen FullPen
		{
			get
			{
				if(fullPen == null)
				{
					if(fullPenColor == Color.Transparent)
					{
						fullPen = new Pen(Color.Black, 1);
					}
					else
					{
						fullPen = new Pen(fullPenColor);
					}
				}
				return fullPen;
			}
		}

		public Color ConflictColor
		{
			get
			{
				return conflictColor;
			}
			set
			{
				if(conflictColor == value)
				{
					return;
				}

				conflictColor = value;
				OnStyleChanged(EventArgs.Empty);
			}
		}
		/// <summary>
		/// With no colour set it uses a 1 px red pen.
		/// </summary>
		Pen ConflictPen
		{
			get
			{
				if(conflictPen == null)
				{
					if(conflictColor == Color.Transparent)
					{
						conflictPen = new Pen(Color.Red, 1);
					}
					else
					{
						conflictPen = new Pen(conflictColor);
					}
				}
				return conflictPen;
			}
		}

		public Color CommaColor
		{
			get
			{
				return commaColor;
			}
			set
			{
				if (commaColor == value)
				{
					return;
				}

				commaColor = value;
				OnStyleChanged(EventArgs.Empty);
			}
		}
		/// <summary>
		/// With no colour set it uses WindowText; it also draws the plain seconds figures.
		/// </summary>
		Brush CommaBrush
		{
			get
			{
				if (commaBrush == null)
				{
					if (commaColor == Color.Transparent)
					{
						commaBrush = new SolidBrush(SystemColors.WindowText);
					}
					else
					{
						commaBrush = new SolidBrush(commaColor);
					}
				}
				return commaBrush;
			}
		}

		/// <summary>
		/// Blends a and b channel by channel, so alpha 1 gives a and 0 gives b: red with white at
		/// 0.66 gives (255, 86, 86). The result is always opaque.
		/// </summary>
		static Color MixColors(Color a, Color b, float alpha)
		{
			return Color.FromArgb(
				(int)(a.R * alpha + b.R * (1 - alpha)),
				(int)(a.G * alpha + b.G * (1 - alpha)),
				(int)(a.B * alpha + b.B * (1 - alpha)));
		}

		/// <summary>
		/// Reading pads the list with Transparent up to the requested index. A colour that is not
		/// set falls back to the defaults for versions 0 to 4 and stays Transparent above them. A
		/// negative version makes the list indexer throw.
		/// </summary>
		public Color GetVersionColor(int version)
		{
			while(version >= versionColors.Count)
			{
				versionColors.Add(Color.Transparent);
			}

			Color versionColor = versionColors[version];
			if(versionColor == Color.Transparent && version < defaultVersionColors.Length)
			{
				versionColor = defaultVersionColors[version].First;
			}

			return versionColor;
		}

		/// <summary>
		/// Pads the list the same way; an equal colour returns without raising StyleChanged.
		/// </summary>
		public void SetVersionColor(int version, Color value)
		{
			while(version >= versionColors.Count)
			{
				versionColors.Add(Color.Transparent);
			}

			if(versionColors[version] == value)
			{
				return;
			}

			versionColors[version] = value;
			OnStyleChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Requires trailer.Version to have a value, which FontOfTrailer and ColorOfTrailer check
		/// first. A version beyond the list gives WindowText, so version 7 with three entries is
		/// WindowText, while a listed but transparent version 2 becomes Green. A set bonus style
		/// colour then overrides either result.
		/// </summary>
		internal Color GetVersionColor(TrailerInfo trailer)
		{
			Color versionColor = SystemColors.WindowText;
			if(trailer.Version.Value < versionColors.Count)
			{
				versionColor = versionColors[trailer.Version.Value];
			}

			if(versionColor == Color.Transparent)
			{
				if(trailer.Version.Value < defaultVersionColors.Length)
				{
					versionColor = defaultVersionColors[trailer.Version.Value].First;
				}
			}

			if(trailer.Bonus)
			{
				Color bonusColor = grid.GetStyledColor(PlanningGridStyleSettings.BonusTrailer);
				if(bonusColor != Color.Transparent)
				{
					versionColor = bonusColor;
				}
			}

			return versionColor;
		}

		public Color DefaultOccupiedColor
		{
			get
			{
				return defaultOccupiedColor;
			}
			set
			{
				if(defaultOccupiedColor == value)
				{
					return;
				}
				defaultOccupiedColor = value;
				OnStyleChanged(EventArgs.Empty);
			}
		}
		/// <summary>
		/// Each occupancy brush draws backward diagonals in WindowText at alpha 64 over its
		/// configured colour; the Transparent default gives diagonals with no fill between them.
		/// </summary>
		HatchBrush DefaultOccupiedBrush
		{
			get
			{
				if(defaultOccupiedBrush == null)
				{
					defaultOccupiedBrush = new HatchBrush(HatchStyle.BackwardDiagonal, Color.FromArgb(64, SystemColors.WindowText), defaultOccupiedColor);
				}
				return defaultOccupiedBrush;
			}
		}

		public Color FirstOccupiedColor
		{
			get
			{
				return firstOccupiedColor;
			}
			set
			{
				if(firstOccupiedColor == value)
				{
					return;
				}
				firstOccupiedColor = value;
				OnStyleChanged(EventArgs.Empty);
			}
		}
		HatchBrush FirstOccupiedBrush
		{
			get
			{
				if(firstOccupiedBrush == null)
				{
					firstOccupiedBrush = new HatchBrush(HatchStyle.BackwardDiagonal, Color.FromArgb(64, SystemColors.WindowText), firstOccupiedColor);
				}
				return firstOccupiedBrush;
			}
		}

		public Color SecondOccupiedColor
		{
			get
			{
				return secondOccupiedColor;
			}
			set
			{
				if(secondOccupiedColor == value)
				{
					return;
				}
				secondOccupiedColor = value;
				OnStyleChanged(EventArgs.Empty);
			}
		}
		HatchBrush SecondOccupiedBrush
		{
			get
			{
				if(secondOccupiedBrush == null)
				{
					secondOccupiedBrush = new HatchBrush(HatchStyle.BackwardDiagonal, Color.FromArgb(64, SystemColors.WindowText), secondOccupiedColor);
				}
				return secondOccupiedBrush;
			}
		}

		public Color ThirdOccupiedColor
		{
			get
			{
				return thirdOccupiedColor;
			}
			set
			{
				if(thirdOccupiedColor == value)
				{
					return;
				}
				thirdOccupiedColor = value;
				OnStyleChanged(EventArgs.Empty);
			}
		}
		HatchBrush ThirdOccupiedBrush
		{
			get
			{
				if(thirdOccupiedBrush == null)
				{
					thirdOccupiedBrush = new HatchBrush(HatchStyle.BackwardDiagonal, Color.FromArgb(64, SystemColors.WindowText), thirdOccupiedColor);
				}
				return thirdOccupiedBrush;
			}
		}

		public Color LastOccupiedColor
		{
			get
			{
				return lastOccupiedColor;
			}
			set
			{
				if(lastOccupiedColor == value)
				{
					return;
				}
				lastOccupiedColor = value;
				OnStyleChanged(EventArgs.Empty);
			}
		}
		HatchBrush LastOccupiedBrush
		{
			get
			{
				if(lastOccupiedBrush == null)
				{
					lastOccupiedBrush = new HatchBrush(HatchStyle.BackwardDiagonal, Color.FromArgb(64, SystemColors.WindowText), lastOccupiedColor);
				}
				return lastOccupiedBrush;
			}
		}

		#region brush
		/// <summary>
		/// Fixed colours for the progress-bar ranges chosen in DrawCell.
		/// </summary>
		Brush ProgressBrushLow
		{
			get
			{
				if (progressBrushLow == null)
				{
					progressBrushLow = new SolidBrush(Color.ForestGreen);
				}
				return progressBrushLow;
			}
		}

		Brush ProgressBrushMedium
		{
			get
			{
				if (progressBrushMedium == null)
				{
					progressBrushMedium = new SolidBrush(Color.Orange);
				}
				return progressBrushMedium;
			}
		}

		Brush ProgressBrushHigh
		{
			get
			{
				if (progressBrushHigh == null)
				{
					progressBrushHigh = new SolidBrush(Color.Red);
				}
				return progressBrushHigh;
			}
		}

		#endregion

		/// <summary>
		/// Releases the shared StringFormat only.
		/// </summary>
		public void Dispose()
		{
			format.Dispose();
		}
	}
}
