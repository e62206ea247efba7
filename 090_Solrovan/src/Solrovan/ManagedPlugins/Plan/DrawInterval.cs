/*
 * Paints one plan interval into its grid row: a block in the source's background color, then the
 * user name and a "begin - end (duration)" label with an optional bracketed comment. Text is drawn
 * in white or black, picked by StaticFunctions.ForeColorByBackColor from that background color.
 * The fonts and the two text brushes are created on the first Draw call and kept in static fields,
 * so every instance shares them. Rows up to 34 px high show the name and the label side by side,
 * with font sizes chosen by row height. Taller rows put the label on the first line and the name
 * under it.
 */
using System;
using System.Drawing;

using Solrovan.Base;
using Solrovan.PlanGrid;
using Solrovan.PlanGrid.RetranslationPlanGrid;

namespace Solrovan.ManagedPlugins.Plan
{
	public class DrawInterval : IDrawInterval
	{
		#region Head
		public void Draw(Graphics g, Rectangle rect, Point view_location, Rectangle clip_rect, IntervalData interval, LineIntervalData line_interval)
		{
			// Each shared font and brush is created only while its static field is still null, so
			// later calls and other instances reuse the first ones.
			if (font_11 == null)
			{
				font_11 = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular);
			}

			if (font_9 == null)
			{
				font_9 = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
			}

			if (font_8 == null)
			{
				font_8 = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
			}

			if (font_11B == null)
			{
				font_11B = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold);
			}

			if (font_9B == null)
			{
				font_9B = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold);
			}

			if (font_8B == null)
			{
				font_8B = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
			}

			if (solid_black == null)
			{
				solid_black = new SolidBrush(Color.Black);
			}

			if (solid_white == null)
			{
				solid_white = new SolidBrush(Color.White);
			}

			// Text stays black unless the metadata supplies a source background color to contrast
			// with.
			Color fore_color = Color.Black;
			if (interval.MetaData is ISourceInfo)
			{
				fore_color = StaticFunctions.ForeColorByBackColor(((ISourceInfo)interval.MetaData).BackgroundColor);
			}

			// Text starts 5 px right of the view's left edge.
			float xPos = view_location.X + 5;

			TimeSpan end = line_interval.GetEnd();

			string time_string;
			TimeSpan duration = line_interval.Interval;
			// An end of 23:59:59 is shown as midnight: end and duration each gain one second and
			// the end reads "24:00:00". For example, a 20:00:00 start with duration 03:59:59 gives
			// "20:00:00 - 24:00:00 (04:00:00)".
			if ((end.Hours == 23) && (end.Minutes == 59) && (end.Seconds == 59))
			{
				end = end.Add(new TimeSpan(0, 0, 1));
				duration = duration.Add(new TimeSpan(0, 0, 1));
				time_string = "24:00:00";
			}
			else
			{
				time_string = end.ToString();
			}


			// With comment "night", the label reads "20:00:00 - 24:00:00 (04:00:00) [night]".
			string label = string.Format("{0} - {1} ({2})", line_interval.Begin, time_string, duration);
			if (!string.IsNullOrEmpty(line_interval.Comment))
			{
				label = label + " [" + line_interval.Comment + "]";
			}

			Color back_color = ((ISourceInfo)interval.MetaData).BackgroundColor;

			// The colored block is 70 px wide, starts 3 px left of the text and 2 px from the top,
			// and is 6 px shorter than the row.
			g.FillRectangle(new SolidBrush(back_color), xPos - 3, 2, 70, rect.Height - 6);

			if (rect.Height <= 34)
			{
				System.Drawing.Brush text_brush = (fore_color == Color.White ? solid_white : solid_black);

				// Rows of 24 px and up use 11 pt, 16 to 23 px use 9 pt, and smaller rows use 8 pt.
				// A 20 px row therefore gets a 9 pt bold name and a 9 pt label.
				Font name_font = rect.Height >= 24 ? font_11B : (rect.Height >= 16 ? font_9B : font_8B);
				Font label_font = rect.Height >= 24 ? font_11 : (rect.Height >= 16 ? font_9 : font_8);

				string user_name = line_interval.UserName;

				SizeF name_size = g.MeasureString(user_name, name_font);
				// The top offset shrinks with the row: 2 px from 24 px up, 1 px for 18 to 23 px,
				// and 0 below 18 px.
				int text_y = (rect.Height < 24 ? (rect.Height < 18 ? 0 : 1) : 2);
				// The label begins 5 px after the measured width of the name, so the two never
				// overlap.
				float label_x = xPos + name_size.Width + 5;

				g.DrawString(line_interval.UserName, name_font, text_brush, xPos, text_y);

				g.DrawString(label, label_font, text_brush, label_x, text_y);
			}
			else
			{
				// In tall rows the label sits at y 0 and the 11 pt bold name 16 px below it.
				g.DrawString(label, font_11, (fore_color == Color.White ? solid_white : solid_black), xPos, 0);
				g.DrawString(line_interval.UserName, font_11B, (fore_color == Color.White ? solid_white : solid_black), xPos, 16);
			}
		}

		#endregion
		#region To Resources

		private static Font font_11 = null;
		private static Font font_9 = null;
		private static Font font_8 = null;


		private static Font font_11B = null;
		private static Font font_9B = null;
		private static Font font_8B = null;


		private static System.Drawing.Brush solid_black = null;
		private static System.Drawing.Brush solid_white = null;

		#endregion
	}
}
