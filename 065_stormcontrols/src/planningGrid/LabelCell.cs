/*
 * Draws plain label cells: centered text on the window colour with a dark line on the right and
 * bottom edges, plus a measured preferred width. The font and format are rebuilt on demand when
 * Dispose has nulled them, so drawing or measuring after Dispose still works.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace storm.controls.planningGrid
{
    class LabelCell : ICellClass, IDisposable
    {
        private Font font;
        private StringFormat format;
        public LabelCell()
        {
            CreateFont();
            CreateFormat();
        }
        private void CreateFont()
        {
            font = new Font(SystemFonts.DefaultFont, FontStyle.Regular);
        }

        private void CreateFormat()
        {
            format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.FormatFlags = StringFormatFlags.NoFontFallback | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.EllipsisCharacter;
        }
        #region ICellClass Members

        public void DrawCell(Graphics graphics, object data, Size size)
        {
            if (font == null)
            {
                CreateFont();
            }
            if (format == null)
            {
                CreateFormat();
            }
            graphics.Clear(SystemColors.Window);
            // Shrinks the target by one pixel so the divider lines at dest.Width and dest.Height
            // fall on the cell's last column and row, outside the text area.
            Rectangle dest = new Rectangle(Point.Empty, size);
            dest.Width--;
            dest.Height--;
            graphics.DrawString(data.ToString(), font, SystemBrushes.WindowText, dest, format);
            graphics.DrawLine(
                SystemPens.ControlDark,
                new Point(dest.Width, 0),
                new Point(dest.Width, dest.Height));
            graphics.DrawLine(
                SystemPens.ControlDark,
                new Point(0, dest.Height),
                new Point(dest.Width, dest.Height));
        }

        public int GetPreferredWidth(Graphics graphics, object data)
        {
            if (font == null)
            {
                CreateFont();
            }
            if (format == null)
            {
                CreateFormat();
            }
            // Measures without a width limit, adds 4 pixels and enforces a minimum of 8; e.g. a
            // measured 2.5 gives 4 + 2 = 6, raised to 8.
            int width = 4 + (int)graphics.MeasureString(data.ToString(), font, 0, format).Width;
            if (width < 8)
            {
                width = 8;
            }
            return width;
        }

        public bool HandleMouseClick(ICellSource source, int row, int column, object data, MouseClickInfo info)
        {
            return false;
        }

        public bool Selectable
        {
            get { return false; }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Nulls the fields so DrawCell and GetPreferredWidth recreate them when next called.
        /// </summary>
        public void Dispose()
        {
            font.Dispose();
            font = null;
            format.Dispose();
            format = null;
        }

        #endregion
    }
}
