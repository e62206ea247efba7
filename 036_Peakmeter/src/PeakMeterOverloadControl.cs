/*
 * Lights an overload indicator when the incoming peak, shifted by ZeroLabeldBFS, exceeds dbTop. It
 * paints PART_PEAK red and shows the overshoot in PART_Text. While the peak stays over, a one-shot
 * System.Threading.Timer is kept stopped; the first value back under starts it for the overload
 * hold time. The timer's callback then runs Clear on the dispatcher. Changes to ZeroLabeldBFS or
 * DbTop clear the indicator at once, and LevelNotDefined replaces the display with the not-defined
 * brush.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Peakmeter
{
    public class PeakMeterOverloadControl : Control
    {
        private const String PART_PEAK = "PART_PEAK";
        private const String PART_Text = "PART_Text";

        private Border PeakBorder;
        private TextBlock PeakTextBlock;

        /// <summary>
        /// The timer is created only outside design mode, so every use checks it for null.
        /// </summary>
        private Timer OverTimer;
        /// <summary>
        /// The hold time is kept in milliseconds and refreshed by OnOverloadHoldTimeChanged; it is
        /// passed to Timer.Change as the due time.
        /// </summary>
        private long OverTimeoutMs;

        public PeakMeterOverloadControl()
        {
            OverTimeoutMs = (long)PeakMeterStereoControl.GetOverloadHoldTime(this).TotalMilliseconds;
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                // Setting Peak here runs OnPeakChanged before any template parts exist; the value
                // is shown later when OnApplyTemplate replays Peak.
                Peak = 1; //otherwise peakmeter will be blank in designer
                return;
            }
            // This constructor gives an infinite due time, so the callback never fires until
            // Change arms it.
            OverTimer = new Timer(TimerProc);
        }

        /// <summary>
        /// The value is in dB before the zero offset is applied; each change goes straight through
        /// OnPeakChanged.
        /// </summary>
        public static readonly DependencyProperty PeakProperty = DependencyProperty.Register("Peak",
            typeof(Double), typeof(PeakMeterOverloadControl), new UIPropertyMetadata(0.0, OnPeakChanged));

        public Double Peak
        {
            get
            {
                return (Double)GetValue(PeakProperty);
            }
            set
            {
                SetValue(PeakProperty, value);
            }
        }

        private static void OnPeakChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PeakMeterOverloadControl owner = d as PeakMeterOverloadControl;
            if (owner != null)
            {
                owner.OnPeakChanged((Double)e.NewValue);
            }
        }

        static PeakMeterOverloadControl()
        {
            // Настраиваем визуальные элементы по умолчанию
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PeakMeterOverloadControl),
                                                          new FrameworkPropertyMetadata(typeof(PeakMeterOverloadControl)));

            // These overrides give this type change callbacks on properties owned elsewhere.
            PeakMeterStereoControl.OverloadHoldTimeProperty.OverrideMetadata(typeof(PeakMeterOverloadControl), new
                FrameworkPropertyMetadata(OnOverloadHoldTimeChanged));
            PeakMeterStereoControl.LevelNotDefinedPropertyKey.OverrideMetadata(typeof(PeakMeterOverloadControl), new
                FrameworkPropertyMetadata(OnLevelNotDefinedChanged));
            // A new zero offset or top value turns off any shown overload, because the old
            // overshoot was measured against the previous range.
            PeakMeterStereoScaleControl.ZeroLabeldBFSProperty.OverrideMetadata(typeof(PeakMeterOverloadControl), new
                FrameworkPropertyMetadata(OnClear));
            PeakMeterStereoControl.DbTopProperty.OverrideMetadata(typeof(PeakMeterOverloadControl), new
                FrameworkPropertyMetadata(OnClear));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Retrieve various children
            PeakBorder = GetTemplateChild(PART_PEAK) as Border;
            PeakTextBlock = GetTemplateChild(PART_Text) as TextBlock;

            // Peak changes made before the template existed had no parts to paint, so the current
            // value is applied once the parts are found.
            OnPeakChanged(Peak);

            // This re-applies a not-defined state that was already set before the template was
            // applied.
            if (PeakMeterStereoControl.GetLevelNotDefined(this))
            {
                SetLevelNotDefined();
            }
        }

        private static void OnLevelNotDefinedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PeakMeterOverloadControl owner = d as PeakMeterOverloadControl;
            if (owner != null)
            {
                // True shows the not-defined brush; false only clears, and the next Peak change or
                // render re-evaluates the overload.
                if ((bool)e.NewValue)
                {
                    owner.SetLevelNotDefined();
                }
                else
                {
                    owner.Clear();
                }
            }
        }

        /// <summary>
        /// Clear runs first so that the timer stops and the text empties before the border gets the
        /// not-defined brush.
        /// </summary>
        private void SetLevelNotDefined()
        {
            Clear();
            if (PeakBorder != null)
            {
                var brush = PeakMeterStereoControl.GetLevelNotDefinedBrush(this);
                PeakBorder.Background = brush;
            }
        }

        private static void OnOverloadHoldTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PeakMeterOverloadControl owner = d as PeakMeterOverloadControl;
            if (owner != null)
            {
                owner.OnOverloadHoldTimeChanged((TimeSpan)e.NewValue);
            }
        }

        private void OnOverloadHoldTimeChanged(TimeSpan newValue)
        {
            OverTimeoutMs = (long)newValue.TotalMilliseconds;
            if (IsOver && OverTimer != null)
            {
                OverTimer.Change(OverTimeoutMs, -1);
            }
        }

        /// <summary>
        /// The callback runs on a thread-pool thread, so Clear is posted to the control's
        /// dispatcher rather than called directly.
        /// </summary>
        private void TimerProc(object state)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // The timer callback is executing on the thread pool, so we need to be
                // sure to schedule against the dispatcher.
                Clear();
            }));
        }

        /// <summary>
        /// This flag is true while the latest value was over dbTop and is reset on the first value
        /// back under; the red state stays until Clear.
        /// </summary>
        private bool IsOver;

        private static void OnClear(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PeakMeterOverloadControl owner = d as PeakMeterOverloadControl;
            if (owner != null)
            {
                owner.Clear();
            }
        }

        /// <summary>
        /// Removes the local Background and Text so that template values show again, and disables
        /// the timer.
        /// </summary>
        private void Clear()
        {
            if (PeakBorder != null)
            {
                PeakBorder.ClearValue(BackgroundProperty);
            }
            if (PeakTextBlock != null)
            {
                PeakTextBlock.ClearValue(TextBlock.TextProperty);
            }
            IsOver = false;

            if (OverTimer != null)
            {
                // A due time and period of -1 (Timeout.Infinite) disable the timer.
                OverTimer.Change(-1, -1); // stop
            }
        }

        /// <summary>
        /// Example with a zero offset of 0 and dbTop 0: a Peak of 2.4 shows "2" because the cast
        /// truncates; 0.7 shows "0.7"; 1.96 formats with "#0.#" as "2". The decimal separator
        /// follows the current culture.
        /// </summary>
        private void OnPeakChanged(Double newValue)
        {
            //add zero delta
            double zeroLabeldBFS = -PeakMeterStereoScaleControl.GetZeroLabeldBFS(this);
            // The stored ZeroLabeldBFS is negated and added, the same shift that the indicator bar
            // applies to its level.
            newValue += zeroLabeldBFS;

            double dbTop = PeakMeterStereoControl.GetDbTop(this);
            // The comparison is strict, so a peak exactly at dbTop does not count as an overload.
            if (newValue > dbTop)
            { //overload
                if (PeakBorder != null)
                {
                    PeakBorder.SetValue(BackgroundProperty, Brushes.Red);
                }

                if (PeakTextBlock != null)
                {
                    double ovl = newValue - dbTop;
                    string txt = ((Int32)ovl).ToString();
                    // Only overshoots between 0 and 2 get one decimal place; larger ones show the
                    // whole number from the cast.
                    if (ovl > 0 && ovl < 2)
                    {
                        txt = ovl.ToString("#0.#");
                    }
                    PeakTextBlock.SetValue(TextBlock.TextProperty, txt);
                }

                // The timer is stopped on every value over the limit, so the hold time counts only
                // from when the peak drops back.
                IsOver = true;
                if (OverTimer != null)
                {
                    OverTimer.Change(-1, -1); // Стопим таймер
                }
            }
            else
            {
                // Only the first value under the limit after an overload starts the countdown;
                // later values under the limit do not restart it.
                if (IsOver)
                {
                    IsOver = false;
                    if (OverTimer != null)
                    {
                        OverTimer.Change(OverTimeoutMs, -1);
                    }
                }
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Render passes re-evaluate the current Peak against the current offset and top.
            OnPeakChanged(Peak);
        }

    }

}
