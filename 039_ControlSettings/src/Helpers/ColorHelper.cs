/*
 * Converts colors between System.Drawing and WPF by copying the four ARGB channels unchanged, and
 * builds or reads WPF solid brushes from System.Drawing colors.
 */
using System.Windows.Media;
using Color = System.Drawing.Color;

namespace ControlSettings.Helpers
{
    public class ColorHelper
    {
        public static System.Windows.Media.Color FromWinForms(Color color)
        {
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        public static Color FromWPF(System.Windows.Media.Color color)
        {
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        public static SolidColorBrush GetBrush(Color color)
        {
            var brush = new SolidColorBrush(FromWinForms(color));
            // Freezing makes the brush immutable so it can be shared across threads.
            brush.Freeze();
            return brush;
        }

        public static Color GetColorFromBrush(Brush brush)
        {
            // Any brush other than a SolidColorBrush, including null, yields Black.
            return brush is SolidColorBrush solidColorBrush ? FromWPF(solidColorBrush.Color) : Color.Black;
        }
    }
}
