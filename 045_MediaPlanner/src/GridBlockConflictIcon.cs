using System;
using System.Collections.Generic;
using System.Drawing;
using MediaPlanner.ObjectModel;

namespace MediaPlanner
{
    /// <summary>
    /// The 13x13 marks of the conflict kinds in the conflict lists and grid cells: a dot of the
    /// kind's colour on magenta, the lists' transparent colour. Each mark is drawn once.
    /// </summary>
    public static class GridBlockConflictIcon
    {
        private static readonly Color[] colors =
        {
            Color.Red, Color.Orange, Color.Gold, Color.YellowGreen, Color.Green, Color.Teal,
            Color.DeepSkyBlue, Color.Blue, Color.Navy, Color.Purple, Color.Brown, Color.Gray
        };

        private static readonly Dictionary<Conflicts, Bitmap> icons = new Dictionary<Conflicts, Bitmap>();

        public static Bitmap GetIcon(Conflicts conflict)
        {
            lock (icons)
            {
                Bitmap icon;
                if (!icons.TryGetValue(conflict, out icon))
                {
                    icon = new Bitmap(13, 13);
                    using (Graphics g = Graphics.FromImage(icon))
                    using (Brush brush = new SolidBrush(colors[(int)conflict % colors.Length]))
                    {
                        g.Clear(Color.Magenta);
                        g.FillEllipse(brush, 1, 1, 11, 11);
                    }
                    icons[conflict] = icon;
                }
                return icon;
            }
        }
    }
}
