using System.Drawing;
using System.Windows.Forms;

namespace D3API.Common.Forms
{
    public static class DesktopHelper
    {
        /// <summary>
        /// Moves and shrinks the rectangle so that at least margin pixels of it lie on the
        /// virtual desktop, and it is no larger than the desktop.
        /// </summary>
        public static void Bound(ref int x, ref int y, ref int width, ref int height, int margin)
        {
            Rectangle desktop = SystemInformation.VirtualScreen;
            if (width > desktop.Width) width = desktop.Width;
            if (height > desktop.Height) height = desktop.Height;
            if (x > desktop.Right - margin) x = desktop.Right - margin;
            if (y > desktop.Bottom - margin) y = desktop.Bottom - margin;
            if (x + width < desktop.Left + margin) x = desktop.Left + margin - width;
            if (y < desktop.Top) y = desktop.Top;
        }
    }
}
