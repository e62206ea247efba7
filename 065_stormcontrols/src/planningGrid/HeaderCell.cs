/*
 * Draws grid header cells and reports their preferred widths. A cell's data may be a
 * HeaderCellState, whose flags choose a highlight fill or a red failure fill; any other object is
 * drawn only as its ToString text. Text is centered on the system control colour with light top
 * and left edges and dark right and bottom edges. Brushes are created on first use, and Dispose
 * releases the font, format and any brushes made.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace storm.controls.planningGrid
{
    class HeaderCellState
    {
        public string Text { get; private set; }
        public bool Highlight {get; private set;}
        public bool FailCell {get; private set;}
        public HeaderCellState(string text, bool highlight = false, bool fail_cell = false)
        {
            // Null text becomes empty, so ToString never returns null and the preferred width
            // falls back to 5.
            Text = text ?? string.Empty;
            Highlight = highlight;
            FailCell = fail_cell;
        }
        public override string ToString()
        {
            return Text;
        }
    }
    class HeaderCell : ICellClass, IDisposable
    {
        /// <summary>
        /// Unbounded cache of measured widths per text; lastText and lastSize short-circuit
        /// repeated requests for the same text.
        /// </summary>
        private Dictionary<string, int> widthCache = new Dictionary<string,int>();
        private string lastText;
        private int lastSize = 5;
        private Font font = new Font(SystemFonts.DefaultFont, FontStyle.Regular);
        private StringFormat format = new StringFormat();
		SolidBrush _selectedBrush;
		SolidBrush _failBrush;

        public HeaderCell()
        {
            format.Alignment = StringAlignment.Center;
            format.FormatFlags = StringFormatFlags.NoFontFallback | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.EllipsisCharacter;
			// The selected brush is built from this colour on first use and then kept, so changing
			// the colour after the first highlighted draw has no effect.
			SelectedBrushColor = SystemColors.ActiveCaption;
        }

        #region ICellClass Members

        public void DrawCell(Graphics graphics, object data, Size size)
        {
            graphics.Clear(SystemColors.Control);
            HeaderCellState state = data as HeaderCellState;
            // Highlight is checked first, so a cell that is both highlighted and failed shows the
            // highlight colour.
            if (state != null && state.Highlight && !size.IsEmpty)
            {
				graphics.FillRectangle(SelectedBrush, 0, 0, size.Width, size.Height);
            }
            else if (state != null && state.FailCell && !size.IsEmpty)
            {
                graphics.FillRectangle(FailBrush, 0, 0, size.Width, size.Height);
            }
            graphics.DrawString(data.ToString(), font, SystemBrushes.ControlText, new Rectangle(Point.Empty, size), format);
            // Edges are drawn at width minus one and height minus one so they stay inside the
            // cell.
            graphics.DrawLine(
                SystemPens.ControlLightLight,
                new Point(0, 0),
                new Point(size.Width - 1, 0));
            graphics.DrawLine(
                SystemPens.ControlLightLight,
                new Point(0, 0),
                new Point(0, size.Height - 1));
            graphics.DrawLine(
                SystemPens.ControlDarkDark,
                new Point(size.Width - 1, 0),
                new Point(size.Width - 1, size.Height - 1));
            graphics.DrawLine(
                SystemPens.ControlDarkDark,
                new Point(0, size.Height - 1),
                new Point(size.Width - 1, size.Height - 1));
        }

        /// <summary>
        /// Empty text gets 5 pixels; other text gets its measured width truncated plus 5, e.g. 42.7
        /// gives 47. Widths are cached by text alone, so the first Graphics that measures a string
        /// decides its width from then on.
        /// </summary>
        public int GetPreferredWidth(Graphics graphics, object data)
        {
            string text = data.ToString();
            if (text == string.Empty)
            {
                return 5;
            }
            if (lastText == text)
            {
                return lastSize;
            }
            if (!widthCache.ContainsKey(text))
            {
                widthCache.Add(text, (int)graphics.MeasureString(text, font).Width + 5);
            }
            lastSize = widthCache[text];
            lastText = text;
            return lastSize;
        }

        /// <summary>
        /// Header cells never handle clicks and can't be selected.
        /// </summary>
        public bool HandleMouseClick(ICellSource source, int row, int column, object data, MouseClickInfo clickInfo)
        {
            return false;
        }

        public bool Selectable
        {
            get { return false; }
        }

        #endregion

		public Color SelectedBrushColor { get; set; }

		SolidBrush SelectedBrush
		{
			get
			{
				if (_selectedBrush == null)
				{
					_selectedBrush = new SolidBrush(SelectedBrushColor);
				}
				return _selectedBrush;
			}
		}

		SolidBrush FailBrush
		{
			get
			{
				if (_failBrush == null)
				{
					_failBrush = new SolidBrush(Color.Red);
				}
				return _failBrush;
			}
		}

		public void Dispose()
		{
			this.font.Dispose();
			this.format.Dispose();
			
			if (_selectedBrush != null) 
				_selectedBrush.Dispose();
			if (_failBrush != null) 
				_failBrush.Dispose();
		}
	}
}
