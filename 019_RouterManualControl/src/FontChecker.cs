/*
 * Shrinks a font until its height fits a pixel limit.
 */
using System.Drawing;

namespace RouterManualControl
{
	public class FontChecker
	{
        private FontChecker()
        {
        }
        
        public static int MaxPixelSize
        {
            get { return 20; }
        }
        

        /// <summary>
        /// Returns the prototype itself when Height already fits; otherwise recurses on a copy one
        /// size unit smaller, keeping family, style and unit, until Height reaches the limit.
        /// </summary>
        public static Font GetFontWithCheckForSize(Font prototype, int maxPixelSize)
        {
			if (prototype.Height <= maxPixelSize)
			{
				return prototype;
			}
			
        	return GetFontWithCheckForSize(new Font(prototype.FontFamily, prototype.Size - 1, prototype.Style, prototype.Unit, prototype.GdiCharSet, prototype.GdiVerticalFont), maxPixelSize);
        }
	}
}
