/*
 * Displays signal levels and overload indication for two channels as a templated WPF control, and
 * holds the shared display settings as attached properties that descendants inherit.
 * OnApplyTemplate finds four template parts. SetLevel can be called from any thread: it posts each
 * reading to the control's dispatcher and routes channel 0 to the left parts and channel 1 to the
 * right parts. Each reading clears LevelNotDefined and re-arms a one-shot timer. If no reading
 * arrives within LevelNotDefinedTimeout, the timer posts back to the dispatcher and sets
 * LevelNotDefined to true. Static Get/Set pairs and instance wrappers expose the settings, and
 * GetScaleCoeff turns an element's scale type into a coefficient and a start ordinate.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using Peakmeter.Converters;

namespace Peakmeter
{
    /// <summary>
    /// Класс, реализующий отображение уровней сигнала и индикацию перегрузки для 2 каналов
    /// Предназначен для использования в WPF
    /// 
    /// Устанавливаемые свойства
    /// 	Labels 	- Массив численных значений уровней, которые будут подписаны на шкале измерителя
    /// 			Указывать в порядке возрастания положительных значений
    /// 			В метках должно присутствовать значение ноль. Положительные метки отображаются вверх, отрицательные - вниз, относительно ноля
    /// 	Scale	- {Linear|Log|Composite}. Тип шкалы
    /// 	DbTop	- Уровень в dB, соответствующий верхней границе индикатора
    /// 	DbBottom - Уровень в dB, соответствующий нижней границе индикатора
    /// 	PeakHeight- Толщина маркера пикового значения уровня
    /// 	SetIsSimpleGradient(),SetDbTop(),SetDbBottom(),SetTopZone(),SetMidZone(),SetGradientArea(),
    /// 	SetTopColor(),SetMidColor(),SetBotColor(),SetOverloadHoldTime(),SetLevelNotDefinedBrush(),SetLevelNotDefinedTimeout()
    /// 	LevelNotDefinedBrush	- Цвет индикатора в случае отсутствия входного сигнала
    /// 	LevelNotDefinedTimeout	- Время отсутствия обновления данных
    /// 	ZeroLabeldBFS			- Соотношение между меткой 0 на шкале индикатора и уровнем в dBFS
    /// 	IsSimpleGradient		- {True|False} Использование трехцветного непрерывного градиента уровня
    /// 							или отображение зон. false- default 
    /// 							
    /// 	TopZone					- Размер красной зоны в верхней части индикатора (dB)
    /// 	MidZone					- Размер желтой зоны в средней части индикатора (dB)
    /// 	LevelNotDefined			- Признак отсутствия входного сигнала (только чтение)
    /// 
    /// Используемые вызовы:
    /// 	SetLevel(int ch_index, double level, double peak_level)
    /// 	SetLevelNotDefinedBrush()
    /// 	SetLevelNotDefinedTimeout()
    /// </summary>
    [TemplatePart(Name = PART_LeftOverloadCtrl, Type = typeof(PeakMeterOverloadControl))]
    [TemplatePart(Name = PART_RightOverloadCtrl, Type = typeof(PeakMeterOverloadControl))]
    [TemplatePart(Name = PART_LeftIndicatorCtrl, Type = typeof(PeakMeterIndicatorControl))]
    [TemplatePart(Name = PART_RightIndicatorCtrl, Type = typeof(PeakMeterIndicatorControl))]
    public class PeakMeterStereoControl : Control
    {
        #region TemplatePart constants
        /// <summary>
        /// These names must match the x:Name values of the elements in the control template,
        /// because OnApplyTemplate looks the parts up by these strings.
        /// </summary>
        private const string PART_LeftOverloadCtrl = "PART_LeftOverloadCtrl";
        private const string PART_RightOverloadCtrl = "PART_RightOverloadCtrl";
        private const string PART_LeftIndicatorCtrl = "PART_LeftIndicatorCtrl";
        private const string PART_RightIndicatorCtrl = "PART_RightIndicatorCtrl";
        #endregion
        #region TemplatePart members
        /// <summary>
        /// These references stay null until OnApplyTemplate runs, and also when the template lacks
        /// a part or the part has another type. SetLevel checks each one for null before using it.
        /// </summary>
        private PeakMeterOverloadControl LeftOverloadCtrl;
        private PeakMeterOverloadControl RightOverloadCtrl;
        private PeakMeterIndicatorControl LeftIndicatorCtrl;
        private PeakMeterIndicatorControl RightIndicatorCtrl;
        #endregion

        #region Default values
        // Default display duration of overload
        static TimeSpan OverloadHoldTimeDefault = TimeSpan.FromSeconds(3);
        /// <summary>
        /// This is a one-shot watchdog for missing input. It is created disarmed, and each SetLevel
        /// re-arms it. It stays null in design mode, so in the designer the watchdog never runs.
        /// </summary>
        private Timer LevelNotDefinedTimer;
        #endregion

        /// <summary>
        /// Groups the instance properties below under one heading in designer property grids
        /// through their Category attributes.
        /// </summary>
        public const string MetadataCategoryName = "PeakMeter Properties";

        /// <summary>
        /// Shared by the properties below. AffectsRender makes WPF re-render when a value changes.
        /// Inherits lets a value set on this control flow down to the elements in its tree, so the
        /// template parts can read it through the static getters.
        /// </summary>
        internal const FrameworkPropertyMetadataOptions opt = FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits;

        // IsSimpleGradient
        public readonly static DependencyProperty IsSimpleGradientProperty =
            DependencyProperty.RegisterAttached("IsSimpleGradient", typeof(Boolean), typeof(PeakMeterStereoControl),
            new FrameworkPropertyMetadata(false, opt));
        // DbTop
        public readonly static DependencyProperty DbTopProperty =
            DependencyProperty.RegisterAttached("DbTop", typeof(double), typeof(PeakMeterStereoControl),
            new FrameworkPropertyMetadata(0.0, opt));
        // DbBottom
        public readonly static DependencyProperty DbBottomProperty =
            DependencyProperty.RegisterAttached("DbBottom", typeof(double), typeof(PeakMeterStereoControl),
            new FrameworkPropertyMetadata(-60.0, opt));
        // TopZone
        public readonly static DependencyProperty TopZoneProperty =
            DependencyProperty.RegisterAttached("TopZone", typeof(double), typeof(PeakMeterStereoControl),
            new FrameworkPropertyMetadata(6.0, opt));
        // MidZone
        public readonly static DependencyProperty MidZoneProperty =
            DependencyProperty.RegisterAttached("MidZone", typeof(double), typeof(PeakMeterStereoControl),
            new FrameworkPropertyMetadata(6.0, opt));
        // GradientArea
        public readonly static DependencyProperty GradientAreaProperty =
            DependencyProperty.RegisterAttached("GradientArea", typeof(double), typeof(PeakMeterStereoControl),
            new FrameworkPropertyMetadata((double)2, opt));
        // TopColor
        public readonly static DependencyProperty TopColorProperty =
            DependencyProperty.RegisterAttached("TopColor", typeof(Color), typeof(PeakMeterStereoControl),
            new FrameworkPropertyMetadata((Color)Color.FromRgb(255, 0, 0), opt));
        // MidColor
        public readonly static DependencyProperty MidColorProperty =
            DependencyProperty.RegisterAttached("MidColor", typeof(Color), typeof(PeakMeterStereoControl),
            new FrameworkPropertyMetadata((Color)Color.FromRgb(255, 255, 0), opt));
        // BotColor
        public readonly static DependencyProperty BotColorProperty =
            DependencyProperty.RegisterAttached("BotColor", typeof(Color), typeof(PeakMeterStereoControl),
            new FrameworkPropertyMetadata((Color)Color.FromRgb(0, 255, 0), opt));
        // OverloadHoldTime
        public readonly static DependencyProperty OverloadHoldTimeProperty =
            DependencyProperty.RegisterAttached("OverloadHoldTime", typeof(TimeSpan), typeof(PeakMeterStereoControl),
            new FrameworkPropertyMetadata((TimeSpan)OverloadHoldTimeDefault, opt));
        // LevelNotDefinedBrush
        private static Brush LevelNotDefinedBrushDefault = Brushes.Gray;
        /// <summary>
        /// The default is a shared gray brush. Brushes.Gray is frozen, so all instances can share
        /// it across threads.
        /// </summary>
        public readonly static DependencyProperty LevelNotDefinedBrushProperty =
            DependencyProperty.RegisterAttached("LevelNotDefinedBrush", typeof(Brush), typeof(PeakMeterStereoControl),
            new FrameworkPropertyMetadata(LevelNotDefinedBrushDefault, opt));
        // LevelNotDefinedTimeout
        public readonly static DependencyProperty LevelNotDefinedTimeoutProperty =
            DependencyProperty.RegisterAttached("LevelNotDefinedTimeout", typeof(TimeSpan), typeof(PeakMeterStereoControl),
            new FrameworkPropertyMetadata((TimeSpan)TimeSpan.FromSeconds(10), opt));
        // LevelNotDefined
        internal static readonly DependencyPropertyKey LevelNotDefinedPropertyKey =
             DependencyProperty.RegisterAttachedReadOnly("LevelNotDefined", typeof(bool), typeof(PeakMeterIndicatorControl),
            new FrameworkPropertyMetadata(true, opt));
        /// <summary>
        /// This is the public, read-only identifier for reading and binding. Writes must go through
        /// LevelNotDefinedPropertyKey, which only this assembly and derived setters use. The
        /// metadata default is true, so the control shows the no-signal state until the first
        /// reading arrives.
        /// </summary>
        public readonly static DependencyProperty LevelNotDefinedProperty = LevelNotDefinedPropertyKey.DependencyProperty;
        // Orientation
        public readonly static DependencyProperty OrientationProperty =
            DependencyProperty.RegisterAttached("Orientation", typeof(Orientation), typeof(PeakMeterStereoControl),
            new FrameworkPropertyMetadata(Orientation.Vertical, opt));
        // IndicatorBackground
        private static Brush IndicatorBackgroundDefault = Brushes.Gray;
        /// <summary>
        /// The indicator background defaults to a shared gray brush. It is exposed to the template
        /// through inheritance like the other settings.
        /// </summary>
        public readonly static DependencyProperty IndicatorBackgroundProperty =
            DependencyProperty.RegisterAttached("IndicatorBackground", typeof(Brush), typeof(PeakMeterStereoControl),
            new FrameworkPropertyMetadata(IndicatorBackgroundDefault, opt));

        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look up the default style, and so the template with
        /// the four parts, by this control's type rather than by the base Control type.
        /// </summary>
        static PeakMeterStereoControl()
        {

            DefaultStyleKeyProperty.OverrideMetadata(typeof(PeakMeterStereoControl),
                new FrameworkPropertyMetadata(typeof(PeakMeterStereoControl)));
        }

        /// <summary>
        /// Sets pixel snapping and arms the no-signal logic. In design mode it returns before
        /// creating the timer.
        /// </summary>
        public PeakMeterStereoControl()
        {
            // Layout rounding and device-pixel snapping keep the bar edges and peak marks on whole
            // pixels, so they do not blur.
            UseLayoutRounding = true;
            SnapsToDevicePixels = true;

            // In the designer there is no live input. Clearing LevelNotDefined here shows the
            // normal colors instead of the no-signal brush.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                LevelNotDefined = false;
                return;
            }
            // The Timer(callback) constructor leaves the timer disarmed, so nothing fires until
            // SetLevel calls Change. This means LevelNotDefined stays at its default true until
            // the first reading.
            LevelNotDefinedTimer = new Timer(LevelNotDefined_TimerProc);
        }

        #region OnApplyTemplate
        ///<summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate.
        /// In simplest terms, this means the method is called just before a UI element displays in an application.
        /// For more information, see Remarks.
        ///</summary>
        public override void OnApplyTemplate()
        {

            // Lets the base class finish applying the template before the parts are looked up, so
            // GetTemplateChild sees the new visual tree.
            base.OnApplyTemplate();

            // The 'as' cast yields null when a part is missing or has another type, instead of
            // throwing. Each new template replaces all four references.
            LeftOverloadCtrl = GetTemplateChild(PART_LeftOverloadCtrl) as PeakMeterOverloadControl;
            RightOverloadCtrl = GetTemplateChild(PART_RightOverloadCtrl) as PeakMeterOverloadControl;
            LeftIndicatorCtrl = GetTemplateChild(PART_LeftIndicatorCtrl) as PeakMeterIndicatorControl;
            RightIndicatorCtrl = GetTemplateChild(PART_RightIndicatorCtrl) as PeakMeterIndicatorControl;
        }
        #endregion

        /// <summary>
        /// Runs on a thread-pool thread when the timeout expires. Dependency properties may only be
        /// set on the control's own thread, so the work is posted to the Dispatcher instead of
        /// being done here.
        /// </summary>
        private void LevelNotDefined_TimerProc(object state)
        {
            // BeginInvoke queues the callback and returns at once, so the timer thread never
            // blocks on the UI thread.
            Dispatcher.BeginInvoke(new Action(LevelNotDefinedCallback));
        }

        /// <summary>
        /// Runs on the UI thread and switches the control into no-signal mode. It fires only when
        /// no SetLevel call re-armed the timer within the timeout.
        /// </summary>
        private void LevelNotDefinedCallback()
        {
                // The next SetLevel call sets the flag back to false.
                LevelNotDefined = true;
        }

        /// <summary>
        /// Отобразить уровень и перегрузку по пиковому значению
        /// </summary>
        /// <param name="ch_index"></param>
        /// <param name="level"></param>
        /// <param name="peak_level"></param>
        public void SetLevel(int ch_index, double level, double peak_level)
        {
            // Any thread may call SetLevel. The whole update is queued on the dispatcher, and the
            // lambda captures ch_index, level and peak_level by value as parameters. Readings are
            // applied in the order they were posted at Normal priority.
            Dispatcher.BeginInvoke((Action)delegate()
            {
                // Any call clears the flag, even one with an unknown channel index, because this
                // line runs before the switch.
                LevelNotDefined = false;

                // Index 0 is the left channel and 1 is the right channel. Any other index updates
                // no part, but it still clears LevelNotDefined and re-arms the timer.
                switch (ch_index)
                {
                    case 0:
                        // Before OnApplyTemplate, or with a template that lacks this part, the
                        // reading for this indicator is dropped without an error.
                        if (this.LeftIndicatorCtrl != null)
                        {
                           LeftIndicatorCtrl.SetLevel(level, peak_level);
                        }
                        if (LeftOverloadCtrl != null)
                        {
                            // The overload part gets the larger of the two inputs, so it still
                            // reacts when only one of them is high. For example, level -3 and
                            // peak_level -1 give Peak = -1.
                            LeftOverloadCtrl.Peak = Math.Max(level, peak_level);
                        }
                        break;
                    case 1:
                        // Mirrors channel 0, using the right-hand parts.
                        if (this.RightIndicatorCtrl != null)
                        {
                            RightIndicatorCtrl.SetLevel(level, peak_level);
                        }
                        if (RightOverloadCtrl != null)
                        {
                            // Same maximum rule as the left channel. For example, level 0.5 and
                            // peak_level -2 give Peak = 0.5.
                            RightOverloadCtrl.Peak = Math.Max(level, peak_level);
                        }
                        break;
                    default:
                        break;
                }
                // The timer is null in design mode, so re-arming is skipped there.
                if (LevelNotDefinedTimer != null)
                {
                    // Each call pushes the deadline forward by the full timeout and disables
                    // periodic firing. The timer therefore fires only after a full timeout with no
                    // readings. With the default of 10 seconds the due time is 10000 ms. The cast
                    // truncates fractional milliseconds.
                    LevelNotDefinedTimer.Change((int)LevelNotDefinedTimeout.TotalMilliseconds, Timeout.Infinite);
                }
 
            }, System.Windows.Threading.DispatcherPriority.Normal);
        }

        /// <summary>
        /// Функция определяет коэффициент для scale и значение ординаты шкалы, начиная с которой применяется логарифмичный масштаб
        /// Для тек. элемента
        /// </summary>
        /// <param name="y0"></param>
        /// <param name="yk"></param>
        /// <param name="y1"></param>
        /// <returns>
        /// Число, коэффициент, который необходимо использовать для шкалы
        /// </returns>
        public static double GetScaleCoeff(UIElement element,double y0, double yk, out double y1)
        {
            // Any ScaleType value not handled below falls through with a coefficient of 0 and y1
            // of 0.
            double coef = 0;
            // The out parameter must be assigned on every path. Only the Composite case changes it
            // from 0.
            y1 = 0;

            // Reads the Scale attached property from the given element rather than from this
            // control, so the result follows that element's own or inherited setting.
            switch (PeakMeterStereoScaleControl.GetScale(element))
            {
                case PeakMeterStereoScaleControl.ScaleType.Linear:
                    coef = 1; // linear
                    break;
                case PeakMeterStereoScaleControl.ScaleType.Log:
                    coef = 0;// log10
                    break;
                // Composite returns 0.5 and puts y1 a quarter of the way from y0 to yk. For
                // example, y0 = 0 and yk = 200 give y1 = 0 + 200 * 0.25 = 50. With y0 = 100 and yk
                // = 20, the same formula gives y1 = 80.
                case PeakMeterStereoScaleControl.ScaleType.Composite:
                    coef = 0.5;// sqr
                    y1 = y0 + (yk - y0) * 0.25;
                    break;
                default:
                    break;
            }
            return coef;
        }

        #region Set/Get accessors for attached properties
        // PeakHeight
        [Description("Толщина, в пикселях, риски пикового уровня")]
        [Category(MetadataCategoryName)]
        public int PeakHeight
        {
            // PeakHeightProperty is registered on PeakMeterIndicatorControl, but this wrapper
            // stores the value on the stereo control itself.
            get => (int)GetValue(PeakMeterIndicatorControl.PeakHeightProperty);
            set => SetValue(PeakMeterIndicatorControl.PeakHeightProperty, value);
        }
        // IsSimpleGradient
        public static void SetIsSimpleGradient(UIElement element, Boolean value)
        {
            // Like the other static setters below, this sets a local value on the given element.
            // Through the Inherits flag in opt, that value then reaches the element's descendants.
            element.SetValue(IsSimpleGradientProperty, value);
        }
        public static Boolean GetIsSimpleGradient(UIElement element)
        {
            return (Boolean)element.GetValue(IsSimpleGradientProperty);
        }
        [Description("Использование трехцветного непрерывного градиента уровня или отображение зон")]
        [Category(MetadataCategoryName)]
        public bool IsSimpleGradient
        {
            get => (Boolean)GetValue(IsSimpleGradientProperty);
            set => SetValue(IsSimpleGradientProperty, value);
        }
        // DbTop
        public static void SetDbTop(UIElement element, double value)
        {
            // DbTop and DbBottom are stored without checks. Nothing here keeps DbTop above
            // DbBottom.
            element.SetValue(DbTopProperty, value);
        }
        public static double GetDbTop(UIElement element)
        {
            return (double)element.GetValue(DbTopProperty);
        }
        [Description("Уровень, соответствующий самому верху шкалы, dB")]
        [Category(MetadataCategoryName)]
        public double DbTop
        {
            get => (double)GetValue(DbTopProperty);
            set => SetValue(DbTopProperty, value);
        }
        // DbBottom
        public static void SetDbBottom(UIElement element, double value)
        {
            element.SetValue(DbBottomProperty, value);
        }
        public static double GetDbBottom(UIElement element)
        {
           // The static getter clamps the result from below at -90, so a stored value of -120
           // reads as -90 and -60 reads unchanged. The instance DbBottom property returns the
           // stored value without the clamp.
           double value= (double)element.GetValue(DbBottomProperty);
            return Math.Max(-90, value);

        }
        [Description("Уровень, соответствующий самому низу шкалы, dB")]
        [Category(MetadataCategoryName)]
        public double DbBottom
        {
            get => (double)GetValue(DbBottomProperty);
            set => SetValue(DbBottomProperty, value);
        }

        // Labels
        [Description("Шкала меток в dB")]
        [Category(MetadataCategoryName)]
        [TypeConverter(typeof(DoubleArrayTypeConverter))]
        public double[] Labels
        {
            // LabelsProperty belongs to PeakMeterStereoScaleControl. The DoubleArrayTypeConverter
            // on this property converts a XAML string into the array.
            get => (double[])GetValue(PeakMeterStereoScaleControl.LabelsProperty);
            set => SetValue(PeakMeterStereoScaleControl.LabelsProperty, value);
        }
       // TopZone
        public static void SetTopZone(UIElement element, double value)
        {
            // TopZone, MidZone and GradientArea are sizes in dB. They default to 6, 6 and 2 and
            // are stored unvalidated.
            element.SetValue(TopZoneProperty, value);
        }
        public static double GetTopZone(UIElement element)
        {
            return (double)element.GetValue(TopZoneProperty);
        }
        [Description("Размер красной зоны в верхней части,dB")]
        [Category(MetadataCategoryName)]
        public double TopZone
        {
            get => (double)GetValue(TopZoneProperty);
            set => SetValue(TopZoneProperty, value);
        }
        // MidZone
        public static void SetMidZone(UIElement element, double value)
        {
            element.SetValue(MidZoneProperty, value);
        }
        public static double GetMidZone(UIElement element)
        {
            return (double)element.GetValue(MidZoneProperty);
        }
        [Description("Размер желтой зоны в средней части,dB")]
        [Category(MetadataCategoryName)]
        public double MidZone
        {
            get => (double)GetValue(MidZoneProperty);
            set => SetValue(MidZoneProperty, value);
        }
        // GradientArea
        public static void SetGradientArea(UIElement element, double value)
        {
            element.SetValue(GradientAreaProperty, value);
        }
        public static double GetGradientArea(UIElement element)
        {
            return (double)element.GetValue(GradientAreaProperty);
        }
        [Description("Величина зоны размытия цветов на границе,dB")]
        [Category(MetadataCategoryName)]
        public double GradientArea
        {
            get => (double)GetValue(GradientAreaProperty);
            set => SetValue(GradientAreaProperty, value);
        }
        // TopColor
        public static void SetTopColor(UIElement element, Color value)
        {
            // The three colors default to pure red, yellow and green and are stored as Color
            // structs, not brushes.
            element.SetValue(TopColorProperty, value);
        }
        public static Color GetTopColor(UIElement element)
        {
            return (Color)element.GetValue(TopColorProperty);
        }
        [Description("Цвет верхней части шкалы (красный)")]
        [Category(MetadataCategoryName)]
        public Color TopColor
        {
            get => (Color)GetValue(TopColorProperty);
            set => SetValue(TopColorProperty, value);
        }
        // MidColor
        public static void SetMidColor(UIElement element, Color value)
        {
            element.SetValue(MidColorProperty, value);
        }
        public static Color GetMidColor(UIElement element)
        {
            return (Color)element.GetValue(MidColorProperty);
        }

        [Description("Цвет средней части шкалы (желтый)")]
        [Category(MetadataCategoryName)]
        public Color MidColor
        {
            get => (Color)GetValue(MidColorProperty);
            set => SetValue(MidColorProperty, value);
        }
        // BotColor
        public static void SetBotColor(UIElement element, Color value)
        {
            element.SetValue(BotColorProperty, value);
        }
        public static Color GetBotColor(UIElement element)
        {
            return (Color)element.GetValue(BotColorProperty);
        }
        [Description("Цвет нижней части шкалы (зеленый)")]
        [Category(MetadataCategoryName)]
        public Color BotColor
        {
            get => (Color)GetValue(BotColorProperty);
            set => SetValue(BotColorProperty, value);
        }
        // OverloadHoldTime
        public static void SetOverloadHoldTime(UIElement element, TimeSpan value)
        {
            // OverloadHoldTime defaults to the static three-second value. This control only stores
            // it and passes it down by inheritance; it does not read it itself.
            element.SetValue(OverloadHoldTimeProperty, value);
        }
        public static TimeSpan GetOverloadHoldTime(UIElement element)
        {
            return (TimeSpan)element.GetValue(OverloadHoldTimeProperty);
        }
        [Description("Время удержания сигнала перегрузки после ее исчезновения")]
        [Category(MetadataCategoryName)]
        public TimeSpan OverloadHoldTime
        {
            get => (TimeSpan)GetValue(OverloadHoldTimeProperty);
            set => SetValue(OverloadHoldTimeProperty, value);
        }
        // LevelNotDefinedBrush
        public static void SetLevelNotDefinedBrush(UIElement element, Brush value)
        {
            // Accepts any Brush, including null, since the property is registered as type Brush
            // with no validation.
            element.SetValue(LevelNotDefinedBrushProperty, value);
        }
        public static Brush GetLevelNotDefinedBrush(UIElement element)
        {
            return (Brush)element.GetValue(LevelNotDefinedBrushProperty);
        }
        [Description("Кисть для закраски индикатора в режиме отсутствия входного сигнала")]
        [Category(MetadataCategoryName)]
        public Brush LevelNotDefinedBrush
        {
            get => (Brush)GetValue(LevelNotDefinedBrushProperty);
            set => SetValue(LevelNotDefinedBrushProperty, value);
        }
        // LevelNotDefinedTimeout
        public static void SetLevelNotDefinedTimeout(UIElement element, TimeSpan value)
        {
            // Takes effect at the next SetLevel, because the timeout is read only when the timer
            // is re-armed. A timer that is already running keeps its old deadline.
            element.SetValue(LevelNotDefinedTimeoutProperty, value);
        }
        public static TimeSpan GetLevelNotDefinedTimeout(UIElement element)
        {
            return (TimeSpan)element.GetValue(LevelNotDefinedTimeoutProperty);
        }
        [Description("Время перехода в режим отсутствия входного сигнала")]
        [Category(MetadataCategoryName)]
        public TimeSpan LevelNotDefinedTimeout
        {
            get => (TimeSpan)GetValue(LevelNotDefinedTimeoutProperty);
            set => SetValue(LevelNotDefinedTimeoutProperty, value);
        }
        // LevelNotDefined
        protected static void SetLevelNotDefined(UIElement element, bool value)
        {
            // The value can only be set with the internal key, because the property is registered
            // read-only. Only derived classes can call this setter.
            element.SetValue(LevelNotDefinedPropertyKey, value);
        }
        public static bool GetLevelNotDefined(UIElement element)
        {
            // Reads through the public read-only identifier, which returns the same value that the
            // key writes.
            return (bool)element.GetValue(LevelNotDefinedProperty);
        }
        [Description("Индикатор режима отсутствия входного сигнала")]
        [Category(MetadataCategoryName)]
        public bool LevelNotDefined
        {
            get => (bool)GetValue(LevelNotDefinedProperty);
            // Setting a read-only dependency property requires the key. The public identifier
            // would throw here. This is why the setter is protected and uses
            // LevelNotDefinedPropertyKey.
            protected set => SetValue(LevelNotDefinedPropertyKey, value);
        }
        // ZeroLabel
        [Description("Какому уровню dBFS соответствует риска 0 на шкале, dBFS")]
        [Category(MetadataCategoryName)]
        public double ZeroLabeldBFS
        {
            // ZeroLabeldBFSProperty belongs to PeakMeterStereoScaleControl. This wrapper stores
            // the value on the stereo control.
            get => (double)GetValue(PeakMeterStereoScaleControl.ZeroLabeldBFSProperty);
            set => SetValue(PeakMeterStereoScaleControl.ZeroLabeldBFSProperty, value);
        }

        // Orientation
        public static void SetOrientation(UIElement element, Orientation value)
        {
            // Orientation defaults to Vertical and flows down to the template parts by
            // inheritance.
            element.SetValue(OrientationProperty, value);
        }
        public static Orientation GetOrientation(UIElement element)
        {
            return (Orientation)(element.GetValue(OrientationProperty));
        }
        [Description("Размер красной зоны в верхней части,dB")]
        [Category(MetadataCategoryName)]
        public Orientation Orientation
        {
            get => (Orientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }
        // IndicatorBackground
        public static void SetIndicatorBackground(UIElement element, Brush value)
        {
            element.SetValue(IndicatorBackgroundProperty, value);
        }
        public static Brush GetIndicatorBackground(UIElement element)
        {
            // The indicator background is a separate brush from the control's own Background
            // property, and it defaults to the shared gray brush.
            return (Brush)element.GetValue(IndicatorBackgroundProperty);
        }
        [Description("Кисть для закраски фона индикатора")]
        [Category(MetadataCategoryName)]
        public Brush IndicatorBackground
        {
            get => (Brush)GetValue(IndicatorBackgroundProperty);
            set => SetValue(IndicatorBackgroundProperty, value);
        }
        [Description("Тип шкалы")]
        [Category(MetadataCategoryName)]
        [TypeConverter(typeof(EnumTypeConverter))]
        public PeakMeterStereoScaleControl.ScaleType Scale
        {
            // ScaleProperty belongs to PeakMeterStereoScaleControl, and GetScaleCoeff reads the
            // same property from an element. EnumTypeConverter converts the text form of the value
            // to the enum.
            get => (PeakMeterStereoScaleControl.ScaleType)GetValue(PeakMeterStereoScaleControl.ScaleProperty);
            set => SetValue(PeakMeterStereoScaleControl.ScaleProperty, value);
        }
        #endregion
    }

}
