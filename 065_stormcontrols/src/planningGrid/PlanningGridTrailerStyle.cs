using System;
using System.Drawing;

namespace storm.controls.planningGrid
{
    /// <summary>
    /// Text style of a kind of spot identifier: a colour (Transparent for the default colour) and
    /// bold, italic and underline, each null to keep the default.
    /// </summary>
    [Serializable]
    public class PlanningGridTrailerStyle
    {
        public PlanningGridTrailerStyle(Color color, bool? bold, bool? italic, bool? underline)
        {
            Color = color;
            Bold = bold;
            Italic = italic;
            Underline = underline;
        }

        public Color Color { get; set; }

        public bool? Bold { get; set; }

        public bool? Italic { get; set; }

        public bool? Underline { get; set; }

        public VirtualFont Font => new VirtualFont(null, null, Bold, Italic, Underline);

        /// <summary>The style's font built on the system's default font.</summary>
        public Font GetRealFont()
        {
            return VirtualFont.GetDefaultFont().Join(Font).MakeRealFont();
        }
    }
}
