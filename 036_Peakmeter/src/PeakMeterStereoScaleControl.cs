/*
 * Draws the dB scale beside the meter bars: a one-pixel horizontal line and a centred number for
 * each value in Labels. Each is placed with the same scale mapping as the indicator. The labels
 * are sorted, and the smallest usable pixel gap between neighbours picks one font size for all
 * texts. Labels are then drawn from the highest value down, and each text is drawn only if it fits
 * in the space since the previous line. The pen is rebuilt from Foreground whenever it changes.
 */
using NetHelpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Peakmeter
{

    public class PeakMeterStereoScaleControl : Control
    {

        #region Vars

        /// <summary>
        /// The pen and brush are rebuilt together on each Foreground change, and OnRender and
        /// GetMinFontSize use them.
        /// </summary>
        private Pen pen;
        private Brush br;

        #endregion

        #region Static stuff

        /// <summary>
        /// This one array is the default value for every control that has no Labels of its own;
        /// OnRender sorts a List copy, so the array itself is not reordered.
        /// </summary>
        static double[] LabelsDefault = new double[] { 0.0, -6.0, -12.0, -20.0, -30.0, -40.0, -50.0, -60.0 };

        public static readonly DependencyProperty LabelsProperty = DependencyProperty.RegisterAttached("Labels",
            typeof(double[]),
            typeof(PeakMeterStereoScaleControl),
            new FrameworkPropertyMetadata(LabelsDefault,
                 FrameworkPropertyMetadataOptions.AffectsRender
                | FrameworkPropertyMetadataOptions.Inherits)
    );

        /// <summary>
        /// This is inherited, so the meter controls below read it as well; they negate it and add
        /// it to incoming levels.
        /// </summary>
        public static readonly DependencyProperty ZeroLabeldBFSProperty =
            DependencyProperty.RegisterAttached("ZeroLabeldBFS", typeof(double), typeof(PeakMeterStereoScaleControl),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender
                | FrameworkPropertyMetadataOptions.Inherits)
            );

        /// <summary>
        /// The value defaults to Composite and is inherited; this control only stores it, and the
        /// scale helpers elsewhere read it.
        /// </summary>
        public static readonly DependencyProperty ScaleProperty =
            DependencyProperty.RegisterAttached("Scale", typeof(ScaleType), typeof(PeakMeterStereoScaleControl),
            new FrameworkPropertyMetadata(ScaleType.Composite, FrameworkPropertyMetadataOptions.AffectsRender
                | FrameworkPropertyMetadataOptions.Inherits)
            );

        static PeakMeterStereoScaleControl()
        {
            // Настраиваем визуальные элементы по умолчанию
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PeakMeterStereoScaleControl),
                                                          new FrameworkPropertyMetadata(typeof(PeakMeterStereoScaleControl)));

            // Adding this type as an owner of Foreground with a callback keeps the pen in step
            // with the text brush.
            ForegroundProperty.AddOwner(typeof(PeakMeterStereoScaleControl), new FrameworkPropertyMetadata(
                   OnForegroundChanged));
        }

        #endregion

        public PeakMeterStereoScaleControl() : base()
        {
            SnapsToDevicePixels = true;
            // The constructor takes whatever Foreground resolves to at that point; later changes
            // come through OnForegroundChanged.
            br = GetValue(ForegroundProperty) as Brush;
            CreatePen(br);
        }

        public static void SetLabels(UIElement element, double[] value)
        {
            element.SetValue(LabelsProperty, value);
        }

        public static double[] GetLabels(UIElement element)
        {
            return (double[])element.GetValue(LabelsProperty);
        }

        [Description("Шкала меток в dB")]
        [Category("PeakMeter Properties")]
        [TypeConverter(typeof(Converters.DoubleArrayTypeConverter))]
        public double[] Labels
        {
            get
            {
                return (double[])this.GetValue(LabelsProperty);
            }
            set
            {
                this.SetValue(LabelsProperty, value);
            }
        }

        public static void SetZeroLabeldBFS(UIElement element, double value)
        {
            element.SetValue(ZeroLabeldBFSProperty, value);
        }

        public static double GetZeroLabeldBFS(UIElement element)
        {
            return (double)element.GetValue(ZeroLabeldBFSProperty);
        }

        public double ZeroLabeldBFS
        {
            get
            {
                return (double)this.GetValue(ZeroLabeldBFSProperty);
            }
            set
            {
                this.SetValue(ZeroLabeldBFSProperty, value);
            }
        }

        public static void SetScale(UIElement element, ScaleType value)
        {
            element.SetValue(ScaleProperty, value);
        }

        public static ScaleType GetScale(UIElement element)
        {
            return (ScaleType)element.GetValue(ScaleProperty);
        }

        public ScaleType Scale
        {
            get
            {
                return (ScaleType)this.GetValue(ScaleProperty);
            }
            set
            {
                this.SetValue(ScaleProperty, value);
            }
        }

        public enum ScaleType
        {
            [EnumDisplayName("NonlinearScaleType", typeof(Properties.Resources))]
            Log,
            [EnumDisplayName("LinearScaleType", typeof(Properties.Resources))]
            Linear,
            [EnumDisplayName("CombinedScaleType", typeof(Properties.Resources))]
            Composite,
            // 039's default scale type; GetScaleCoeff has no case for it, so it draws as Log.
            Synchro
        }

        private static void OnForegroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PeakMeterStereoScaleControl owner = d as PeakMeterStereoScaleControl;
            if (owner != null)
            {
                owner.OnForegroundChanged((Brush)e.NewValue);
            }
        }

        private void OnForegroundChanged(Brush newValue)
        {
            if (newValue == null)
            {
                throw new ArgumentNullException();
            }

            this.br = newValue;
            CreatePen(br);
        }

        private void CreatePen(Brush br)
        {
            pen = new Pen(br, 1.0);
            pen.Freeze();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            double height = ActualHeight;
            double width = ActualWidth;

            // Labels are read through the attached getter, so a value inherited from an ancestor
            // applies here too.
            double[] Labels = GetLabels(this);

            // A null or empty Labels draws nothing at all, not even lines.
            if (Labels == null || Labels.Length == 0)
            {
                return;
            }

            double dbTop = PeakMeterStereoControl.GetDbTop(this);
            double dbBottom = PeakMeterStereoControl.GetDbBottom(this);

            double offset;
            double scale = PeakMeterStereoControl.GetScaleCoeff(this, dbTop, dbBottom, out offset);
            var logScale = new Calc.LogScale(new Point[2] { new Point(-dbTop, 0), new Point(-dbBottom, height) }, -offset, scale);// level 0 -> height, log scale


            List<double> sortedLabels = new List<double>(Labels);
            sortedLabels.Sort();

            // Each delta is the vertical pixel distance between neighbouring sorted labels,
            // truncated to int; after sorting, the tightest gap is tried first.
            List<int> deltas = new List<int>();
            for (int i = 1; i < sortedLabels.Count; i++)
            {
                int delta = (int)(logScale.GetY(-sortedLabels[i - 1]) - logScale.GetY(-sortedLabels[i]));
                deltas.Add(delta);
            }
            deltas.Sort();

            Size slash = new Size(4.0, 4.0);

            // With a single label there are no deltas, so the size stays at the maximum of 40; if
            // no gap fits even the minimum, the loop leaves it at 0.
            double fsize = MaxFontSize;

            // Example: gaps of 12, 30 and 60 px with the 4 px margin try heights of 8, then 26,
            // then 56. The first height that fits "-00" at 10 or more sets the size for every
            // label.
            for (int i = 0; i < deltas.Count; i++)
            {
                fsize = GetMinFontSize(width - slash.Width, deltas[i] - slash.Height);
                if (fsize > 0.0)
                {
                    break;
                }
            }

            // Starting at minus the height gives the first, highest label a large free space above
            // it.
            int lasty = (int)-height;

            for (int i = sortedLabels.Count - 1; i >= 0; i--)
            {
                int y = (int)logScale.GetY(-sortedLabels[i]);
                // Labels whose y falls above the top edge are skipped completely, with no line and
                // no update to lasty.
                if (y >= 0)
                {
                    if (fsize > 0.0)
                    {
                        double dw = width - slash.Width;
                        // The free height for a text is the distance back to the previously drawn
                        // line, minus the 4 px margin.
                        double dh = y - lasty - slash.Height;
                        if (dw > 0 && dh > 0)
                        {
                            Size textSize = new Size(dw, dh);
                            // The point is the line's centre, and DrawText lifts the text above
                            // the line.
                            Point point = new Point(width * 0.5, y);
                            DrawText(drawingContext, point, sortedLabels[i], br, fsize, textSize);
                        }
                    }

                    Point[] pts = new Point[] { 
                        new Point(0, y),
                        new Point(width, y)
                    };

                    // The line is drawn even when the text was skipped for lack of room.
                    DrawPolyLines(drawingContext, pts, pen);
                    lasty = y;
                }
            }
        }

        /// <summary>
        /// The search goes downward from 40 to 10 in steps of 0.5, so it returns the largest size
        /// at which "-00" fits, or 0 if none does.
        /// </summary>
        private double GetMinFontSize(double w, double h)
        {
            if (w < 0 || h < 0)
            {
                return 0.0;
            }

            for (double size = MaxFontSize; size >= MinFontSize; size -= 0.5)
            {
                var ft = GetFormattedText("-00", br, size);
                if (ft.Height <= h && ft.Width <= w)
                {
                    return size;
                }
            }

            return 0.0;
        }

        /// <summary>
        /// Builds an open, stroke-only path through the points; with the two points used here it is
        /// one horizontal line.
        /// </summary>
        private void DrawPolyLines(DrawingContext drawingContext, Point[] points, Pen pen)
        {
            PathFigure figure = new PathFigure();

            figure.StartPoint = points[0];

            figure.Segments.Add(new PolyLineSegment(points, true));

            PathGeometry geometry = new PathGeometry();
            geometry.Figures.Add(figure);

            drawingContext.DrawGeometry(null, pen, geometry);

        }

        /// <summary>
        /// OnRender and GetMinFontSize keep every text size within these limits.
        /// </summary>
        private const double MaxFontSize = 40.0;
        private const double MinFontSize = 10.0;

        private void DrawText(DrawingContext drawingContext, Point point, double labelDb, Brush br, double fs, Size sz)
        {
            string txt = labelDb.ToString();
            if (fs == 0.0)
            {
                fs = MinFontSize;
            }
            var ft = GetFormattedText(txt, br, fs);

            ft.TextAlignment = TextAlignment.Center;

            double fh = ft.Height;
            double fw = ft.Width;

            // This is checked again with the real label text, because a label such as "-100" can
            // be wider than the "-00" sample.
            if (sz.Width >= fw && sz.Height >= fh)
            {
                // Moving up by the baseline plus 4 puts the text's baseline 4 px above the line.
                point.Offset(0.0, -ft.Baseline - 4); //hardcode
                drawingContext.DrawText(ft, point);
            }
        }

        private FormattedText GetFormattedText(string Text, Brush br, double fs)
        {
            // Only the family's Source name is used; if FontFamily does not resolve, "Verdana" is
            // used.
            FontFamily ff = GetValue(FontFamilyProperty) as FontFamily;
            string fontname = "Verdana";
            if (ff != null)
            {
                fontname = ff.Source;
            }
            Typeface typeface = new Typeface(fontname);

            // The current DPI is passed so that the measured sizes match device pixels.
            return new FormattedText(Text, System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, typeface, fs, br, VisualTreeHelper.GetDpi(this).PixelsPerDip);
        }

    }
}
