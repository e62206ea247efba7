using System.Drawing;

namespace Solrovan.PlanGrid
{
    public static class StaticFunctions
    {
        /// <summary>
        /// The text colour that reads on a background: white on a dark one, black on a light one.
        /// </summary>
        public static Color ForeColorByBackColor(Color back_color)
        {
            return back_color.GetBrightness() < 0.5f ? Color.White : Color.Black;
        }
    }
}
