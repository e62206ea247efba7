/*
 * Draws one meter bar from a level and a peak in dB. SetLevel clips the template's indicator
 * Border so that only a rectangle from the level's y down to the bottom shows, plus a thin strip
 * for the peak. UpdateZone sizes and colours the zone Borders behind it. SetLevel stores its
 * arguments so that OnRender can replay them after any size or property change, and OnRender then
 * refreshes the zones. The range, zones, colours and zero offset are read as attached, inherited
 * values of PeakMeterStereoControl and PeakMeterStereoScaleControl. A true LevelNotDefined drives
 * the bar to the top value and swaps in the not-defined brush.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Peakmeter
{
    /// <summary>
    /// The template is expected to supply these six Borders; each one that is absent leaves its
    /// field null, and the code that uses each field checks for null first.
    /// </summary>
    [TemplatePart(Name = PART_INDICATOR, Type = typeof(Border))]
    [TemplatePart(Name = PART_TopZone, Type = typeof(Border))]
    [TemplatePart(Name = PART_MidZone, Type = typeof(Border))]
    [TemplatePart(Name = PART_BotZone, Type = typeof(Border))]
    [TemplatePart(Name = PART_TopMidGradZone, Type = typeof(Border))]
    [TemplatePart(Name = PART_MidBotGradZone, Type = typeof(Border))]
    public class PeakMeterIndicatorControl : Control
    {
        private const string PART_INDICATOR = "PART_INDICATOR";
        private const string PART_TopZone = "PART_TopZone";
        private const string PART_MidZone = "PART_MidZone";
        private const string PART_BotZone = "PART_BotZone";
        private const string PART_TopMidGradZone = "PART_TopMidGradZone";
        private const string PART_MidBotGradZone = "PART_MidBotGradZone";

        /// <summary>
        /// These are filled by OnApplyTemplate and stay null until a template has been applied, so
        /// SetLevel and UpdateZone do nothing to them before then.
        /// </summary>
        private Border IndicatorBorder;
        private Border TopZoneBorder;
        private Border MidZoneBorder;
        private Border BotZoneBorder;
        private Border TopMidGradZoneBorder;
        private Border MidBotGradZoneBorder;

        /// <summary>
        /// The value is attached and inherited with a default of 4, so a parent can set one
        /// peak-strip height for all bars; AffectsRender makes a change re-run OnRender and thus
        /// SetLevel.
        /// </summary>
        public static readonly DependencyProperty PeakHeightProperty;

        /// <summary>
        /// These brushes are created once and only their Color is reassigned in UpdateZone, so each
        /// render reuses the same three instances.
        /// </summary>
        private SolidColorBrush TopZoneBrush = new SolidColorBrush();
        private SolidColorBrush MidZoneBrush = new SolidColorBrush();
        private SolidColorBrush BotZoneBrush = new SolidColorBrush();

        public PeakMeterIndicatorControl()
        {
            // The peak strip and bar rectangles are built from ActualWidth and ActualHeight, and
            // anything that would draw outside the control is clipped.
            ClipToBounds = true;
            UseLayoutRounding = false;
        }

        static PeakMeterIndicatorControl()
        {
            // The registration uses this class as owner but int as type, so values set through
            // SetPeakHeight must be Int32; the getter casts straight to Int32.
            PeakHeightProperty = DependencyProperty.RegisterAttached("PeakHeight",
                typeof(Int32),
                typeof(PeakMeterIndicatorControl),
                new FrameworkPropertyMetadata(4, 
                    FrameworkPropertyMetadataOptions.AffectsRender 
                    | FrameworkPropertyMetadataOptions.Inherits)
                );

            // Настраиваем визуальные элементы по умолчанию
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PeakMeterIndicatorControl),
                                                          new FrameworkPropertyMetadata(typeof(PeakMeterIndicatorControl)));
            // Overriding metadata through the key gives this type a change callback on the
            // read-only LevelNotDefined property without being able to set it.
            PeakMeterStereoControl.LevelNotDefinedPropertyKey.OverrideMetadata(typeof(PeakMeterIndicatorControl),
                new FrameworkPropertyMetadata(
                    OnLevelNotDefinedChanged));
        }

        /// <summary>
        /// This property is read-only here; its value comes from whatever holds
        /// LevelNotDefinedPropertyKey, or by inheritance.
        /// </summary>
        public bool LevelNotDefined
        {
            get
            {
                return (bool)this.GetValue(PeakMeterStereoControl.LevelNotDefinedProperty);
            }
        }

        private static void OnLevelNotDefinedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PeakMeterIndicatorControl owner = d as PeakMeterIndicatorControl;
            if (owner != null)
            {
                owner.OnLevelNotDefinedChanged((bool)e.NewValue);
            }
        }

        /// <summary>
        /// Only the switch to true acts here; on the switch back to false the bar keeps showing the
        /// top value until the next SetLevel call.
        /// </summary>
        private void OnLevelNotDefinedChanged(bool newValue)
        {
            if (newValue)
            {
                //set peakmeter to zero level
                var db = PeakMeterStereoControl.GetDbTop(this);
                // Passing the top value as both level and peak makes the clip cover the full bar
                // height, while UpdateZone (via OnRender) paints it with the not-defined brush.
                SetLevel(db, db);
            }
        }

        public static void SetPeakHeight(UIElement element, Int32 value)
        {
            element.SetValue(PeakHeightProperty, value);
        }

        public static Int32 GetPeakHeight(UIElement element)
        {
            return (Int32)element.GetValue(PeakHeightProperty);
        }

        /// <summary>
        /// There is no setter; set the value with SetPeakHeight on this element or on an ancestor
        /// so it inherits down.
        /// </summary>
        public Int32 PeakHeight
        {
            get
            {
                return (Int32)GetValue(PeakHeightProperty);
            }
        }

        /// <summary>
        /// Parts are fetched by name with as-casts, so a missing part, or a part of another type,
        /// yields null rather than an exception.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Retrieve various children
            IndicatorBorder = GetTemplateChild(PART_INDICATOR) as Border;

            TopZoneBorder = GetTemplateChild(PART_TopZone) as Border;
            MidZoneBorder = GetTemplateChild(PART_MidZone) as Border;
            BotZoneBorder = GetTemplateChild(PART_BotZone) as Border;
            TopMidGradZoneBorder = GetTemplateChild(PART_TopMidGradZone) as Border;
            MidBotGradZoneBorder = GetTemplateChild(PART_MidBotGradZone) as Border;
        }


        /// <summary>
        /// SetLevel is replayed with the stored values because the clip depends on ActualHeight and
        /// the inherited settings, both of which can change between level updates.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            SetLevel(Level, Peak_level);
            UpdateZone();
        }

        /// <summary>
        /// These hold the raw inputs of the last SetLevel call, before the zero offset is added, so
        /// that replaying them from OnRender adds the offset only once.
        /// </summary>
        private double Level;
        private double Peak_level;

        /// <summary>
        /// In design mode nothing is stored or clipped. Example with dbTop 0, dbBottom -60, zero
        /// offset 0, PeakHeight 4, level -10 and peak -3: the level stays -10 and the peak stays
        /// -3, and y is the scale's y for 10. If that lies more than 4 px below the y for 3, the
        /// strip is centred on the peak's y; then the bar rectangle runs from y to the bottom and
        /// the strip is united with it.
        /// </summary>
        public void SetLevel(double level, double peak_level)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            Level = level;
            Peak_level = peak_level;

            //add zero delta
            double zeroLabeldBFS = -PeakMeterStereoScaleControl.GetZeroLabeldBFS(this);
            level += zeroLabeldBFS;
            peak_level += zeroLabeldBFS;

            double dbTop = PeakMeterStereoControl.GetDbTop(this);
            double dbBottom = PeakMeterStereoControl.GetDbBottom(this);
            // Math.Abs makes a negative PeakHeight behave like its positive size.
            int peakHeight = Math.Abs(PeakHeight);

            // Only the level is capped at dbTop; the peak may go above it, and the test further
            // down then omits the strip.
            level = Math.Min(dbTop, level);

            // This keeps the peak at or above the level, so the peak's y is never below the bar's
            // top edge.
            peak_level = Math.Max(level, peak_level);

            double width = ActualWidth;
            double heigth = ActualHeight;

            double offset;
            double scale = PeakMeterStereoControl.GetScaleCoeff(this, dbTop, dbBottom, out offset);
            var logScale = new Calc.LogScale(new Point[2] { new Point(-dbTop, 0), new Point(-dbBottom, heigth) }, -offset, scale);// level 0 -> height, log scale

            // The scale is built with -dbTop at y 0 and -dbBottom at the control's height, so the
            // values are negated before mapping.
            double y = logScale.GetY(-level);
            double y2 = logScale.GetY(-peak_level);
            // When the gap is larger than the strip, moving the strip up by half its height
            // centres it on the peak's y; otherwise it starts at the peak's y and overlaps the
            // bar.
            if ((y - y2) > peakHeight)
            {
                y2 = logScale.GetY(-peak_level) - peakHeight * 0.5;
            }

            // A peak that maps above the control is pinned to the top edge, so the strip stays
            // visible there.
            if (y2 < 0)
            {
                y2 = 0;
            }

            // The bar rectangle spans the full width from the level's y to the bottom; the strip
            // has the full width and PeakHeight pixels.
            Rect r = new Rect(new Point(0, y), new Point(width, heigth));
            Rect r2 = new Rect(new Point(0, y2), new System.Windows.Size(width, peakHeight));

            Geometry rect = new RectangleGeometry(r);
            // A CombinedGeometry built without a mode is a union; a peak above dbTop shows no
            // strip.
            if (peak_level <= dbTop)
            {
                rect = new CombinedGeometry(rect, new RectangleGeometry(r2));
            }

            // The combined result is wrapped in a PathGeometry, which is assigned as the
            // indicator's clip.
            PathGeometry geom = new PathGeometry();
            geom.AddGeometry(rect);

            if (IndicatorBorder != null)
            {
                IndicatorBorder.Clip = geom;
            }
        }

        /// <summary>
        /// Clearing the local Background lets each zone Border fall back to whatever its style or
        /// template sets; the two early returns in UpdateZone use this.
        /// </summary>
        private void ClearBackgrounds()
        {
            foreach (var b in new Border[] { TopZoneBorder, MidZoneBorder, BotZoneBorder, TopMidGradZoneBorder,
             MidBotGradZoneBorder})
            {
                if (b != null)
                {
                    b.ClearValue(BackgroundProperty);
                }
            }
        }

        /// <summary>
        /// Chooses one of three paint modes: the not-defined brush on the indicator; one three-stop
        /// gradient on the indicator; or separate sized zone Borders with gradient bands between
        /// them.
        /// </summary>
        private void UpdateZone()
        {
            // In this mode the zone Borders are cleared, so only the indicator's brush shows.
            if (LevelNotDefined)
            {
                var brush = PeakMeterStereoControl.GetLevelNotDefinedBrush(this);
                if (IndicatorBorder != null)
                {
                    IndicatorBorder.Background = brush;
                }
                ClearBackgrounds();
                return;
            }

            double heigth = ActualHeight;

            double dbTop = PeakMeterStereoControl.GetDbTop(this);
            double dbBottom = PeakMeterStereoControl.GetDbBottom(this);

            double offset;
            double scale = PeakMeterStereoControl.GetScaleCoeff(this, dbTop, dbBottom, out offset);
            var logScale = new Calc.LogScale(new Point[2] { new Point(-dbTop, 0), new Point(-dbBottom, heigth) }, -offset, scale);// level 0 -> height, log scale

            var topZone = Math.Abs(PeakMeterStereoControl.GetTopZone(this));
            var midZone = Math.Abs(PeakMeterStereoControl.GetMidZone(this));
            double gradientArea = Math.Abs(PeakMeterStereoControl.GetGradientArea(this));

            Color topColor = PeakMeterStereoControl.GetTopColor(this);
            Color midColor = PeakMeterStereoControl.GetMidColor(this);
            Color botColor = PeakMeterStereoControl.GetBotColor(this);

            // The middle stop sits at the middle of the mid zone, measured from the top. For
            // example, with dbTop 0, top zone 6 and mid zone 12, it is placed at the scale's y for
            // 12 divided by the height.
            if (PeakMeterStereoControl.GetIsSimpleGradient(this))
            {
                // пропорция для расчета среднего цвета градиента
                var proportion = logScale.GetY(topZone + midZone / 2.0 - dbTop) / heigth;

                var gGrad = new GradientStopCollection()
				{
					new GradientStop( topColor, 0.0),
					new GradientStop( midColor, proportion),
					new GradientStop( botColor, 1.0)
				};
                // An angle of 90 degrees runs the gradient from top to bottom, matching the stop
                // order of top, mid and bottom.
                var grad = new LinearGradientBrush(gGrad, 90.0);
                if (IndicatorBorder != null)
                {
                    IndicatorBorder.Background = grad;
                }
                ClearBackgrounds();
                return;
            }

            // попробуем вычислить реальное градиентное перекрытие;
            if (gradientArea > 0)
            {
                // The blend width is limited so that half of it fits in the top zone and it is no
                // wider than the mid zone. For example, top 3, mid 12 and area 10 give min(10, 6)
                // = 6, and min(6, 12) = 6, so half is 3.
                gradientArea = Math.Min(gradientArea, topZone * 2.0);
                gradientArea = Math.Min(gradientArea, midZone);
            }

            double half = gradientArea / 2.0;

            var topZoneHeigth = 0.0;

            // Heights are cumulative offsets: each zone height is its boundary's y minus the sum
            // so far. With dbTop 0, top 6, mid 12 and half 2, the boundaries are at 4, 8, 16 and
            // 20 dB below the top.
            var heigthTop = logScale.GetY(topZone - half - dbTop);
            topZoneHeigth += heigthTop;

            var heightTopMid = logScale.GetY(topZone + half - dbTop) - topZoneHeigth;
            topZoneHeigth += heightTopMid;

            var heightMid = logScale.GetY(topZone + midZone - half - dbTop) - topZoneHeigth;
            topZoneHeigth += heightMid;

            // The bottom zone gets no height and only receives a colour, so its size is left to
            // the template.
            var heightMidBot = logScale.GetY(topZone + midZone + half - dbTop) - topZoneHeigth;

            //little trick
            if (heigthTop < 0) heigthTop = 0;
            // Height does not accept negative values, so zones whose boundaries fall outside the
            // range are collapsed to zero instead.
            if (heightTopMid < 0) heightTopMid = 0;
            if (heightMid < 0) heightMid = 0;
            if (heightMidBot < 0) heightMidBot = 0;

            // Each zone's solid colour is written into its reused brush, and the brush is then set
            // as that zone's local Background.
            if (TopZoneBorder != null)
            {
                TopZoneBorder.Height = heigthTop;
                TopZoneBrush.Color = topColor;
                TopZoneBorder.Background = TopZoneBrush;
            }
            if (MidZoneBorder != null)
            {
                MidZoneBorder.Height = heightMid;
                MidZoneBrush.Color = midColor;
                MidZoneBorder.Background = MidZoneBrush;
            }

            if (BotZoneBorder != null)
            {
                BotZoneBrush.Color = botColor;
                BotZoneBorder.Background = BotZoneBrush;
            }

            if (TopMidGradZoneBorder != null)
            {
                TopMidGradZoneBorder.Height = heightTopMid;
                // The gradient bands get new frozen brushes on every call, blending the colours of
                // the zones they join from top to bottom.
                var br = new LinearGradientBrush(topColor, midColor, 90.0);
                br.Freeze();
                TopMidGradZoneBorder.Background = br;
            }

            if (MidBotGradZoneBorder != null)
            {
                MidBotGradZoneBorder.Height = heightMidBot;
                var br = new LinearGradientBrush(midColor, botColor, 90.0);
                br.Freeze();
                MidBotGradZoneBorder.Background = br;
            }
        }
    }

}
