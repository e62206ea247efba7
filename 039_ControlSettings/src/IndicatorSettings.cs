/*
 * Holds indicator display settings (scale range, zones, colors, timers) as a serializable
 * BaseSettings subclass, grouped into Other, Scale, Colors and Timers regions. Each property
 * carries localized display-name, description and category keys that all pass the key
 * IndicatorSettings, which the parameterless constructor binds to this project's resource manager.
 * Numeric properties with MinimumValue/MaximumValue attributes use the MinMax type converters,
 * which clamp text entered for them into range. Defaults come from DefaultValue attributes built
 * on the private constants, with colors and times given as strings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using Peakmeter;
using ControlSettings.Attributes;
using ControlSettings.Helpers;
using ControlSettings.TypeConverters;
using D3API.Common.Serializable;
using D3API.PropertyGrid;
using NetHelpers.Localized;

namespace ControlSettings
{
    /// <summary>
    /// KnownType lists Color, TimeSpan and the scale enum so a data contract serializer can handle
    /// these property types when it meets them.
    /// </summary>
    [Serializable]
    [KnownType(typeof(Color))]
    [KnownType(typeof(TimeSpan))]
    [KnownType(typeof(PeakMeterStereoScaleControl.ScaleType))]
    public class IndicatorSettings : BaseSettings, ICloneable
    {
        private const string VersionDefault = "1.0";

        /// <summary>
        /// Attribute arguments must be compile-time constants, so the defaults used by the
        /// DefaultValue attributes below are const fields rather than static values.
        /// </summary>
        private const int PeakHeightDefault = 4;
        private const bool IsSimpleGradientDefault = false;

        private const double DbTopDefault = 0;
        private const double DbBottomDefault = -60;
        /// <summary>
        /// Default labels as one string of eight values from 0 down to -60, separated by a comma
        /// and a space, stored verbatim in Labels.
        /// </summary>
        private const string LabelsDefault = "0, -6, -12, -20, -30, -40, -50, -60";

        private const double TopZoneDefault = 6;
        private const double MidZoneDefault = 6;
        private const double GradientAreaDefault = 2;
        private const double ScaleTransitionPointDbDefault = -12;
        private const double ScaleTransitionCoeffDefault = 0.5;

        private const double PaddingDefault = 0;
        private const double BorderThicknessDefault = 0;

        /// <summary>
        /// Color defaults are text: nameof yields the bare member name, e.g. nameof(Color.Red) is
        /// "Red"; the background default uses a hex string instead.
        /// </summary>
        private const string TopColorStringDefault = nameof(Color.Red);
        private const string MidColorStringDefault = nameof(Color.Yellow);
        private const string BotColorStringDefault = nameof(Color.Green);
        private const string LevelNotDefinedColorStringDefault = nameof(Color.Black);
        private const string BackgroundColorStringDefault = "#F0F0F0";
        private const string ForegroundColorStringDefault = nameof(Color.Black);
        private const string BorderColorStringDefault = nameof(Color.Black);
        private const string IndicatorBackgroundColorStringDefault = nameof(Color.Gray);

        /// <summary>
        /// Time defaults are text in hours:minutes:seconds form, so "0:0:3" is three seconds and
        /// "0:0:10" is ten seconds.
        /// </summary>
        private const string OverloadHoldTimeStringDefault = "0:0:3";
        private const string LevelNotDefinedTimeoutStringDefault = "0:0:10";

        private const double ZeroLabeldBFSDefault = 0;
        private const PeakMeterStereoScaleControl.ScaleType ScaleDefault = PeakMeterStereoScaleControl.ScaleType.Synchro;

        /// <summary>
        /// Serialization constructor: it adds nothing beyond the base constructor and does not
        /// register the resource managers.
        /// </summary>
        protected IndicatorSettings(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Clone goes through the copy constructor, whose body is empty, so what gets copied is
        /// decided by BaseSettings(obj).
        /// </summary>
        public object Clone()
        {
            return new IndicatorSettings(this);
        }

        /// <summary>
        /// Registers this assembly's resource manager under the key "IndicatorSettings" for the
        /// display-name, description and category attributes; that is the same key every property
        /// below passes to them. The copy and serialization constructors do not perform this
        /// registration.
        /// </summary>
        public IndicatorSettings()
        {
            LocalizedDisplayNameAttribute.SetResourceManager(nameof(IndicatorSettings), Properties.Resources.ResourceManager);
            LocalizedDescriptionAttribute.SetResourceManager(nameof(IndicatorSettings), Properties.Resources.ResourceManager);
            LocalizedCategoryAttribute.SetResourceManager(nameof(IndicatorSettings), Properties.Resources.ResourceManager);
        }
        public IndicatorSettings(IndicatorSettings obj) : base(obj)
        {
        }

        /// <summary>
        /// Overrides the base hook to set Version to "1.1".
        /// </summary>
        protected override void OverrideDefaultValues()
        {
            Version = "1.1";
        }


        #region Other

        /// <summary>
        /// MinMaxInt32TypeConverter reads the bounds from these attributes, so text entered outside
        /// 0..10 is clamped, e.g. "15" becomes 10 and "-2" becomes 0; values assigned from code go
        /// straight into the auto-property unclamped.
        /// </summary>
        [LocalizedDisplayName("Indicator_ThicknessPeaks", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_ThicknessPeaks_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryOther", nameof(IndicatorSettings))]
        [DefaultValue(PeakHeightDefault)]
        [MinimumValue(0)]
        [MaximumValue(10)]
        [TypeConverter(typeof(MinMaxInt32TypeConverter))]
        public int PeakHeight { get; set; }

        [LocalizedDisplayName("Indicator_SimpleGradient", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_SimpleGradient_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryOther", nameof(IndicatorSettings))]
        [DefaultValue(IsSimpleGradientDefault)]
        public bool IsSimpleGradient { get; set; }

        /// <summary>
        /// Shown under the key Indicator_Margin; only a lower bound of 0 applies, so non-negative
        /// text passes unchanged and negatives become 0.
        /// </summary>
        [LocalizedDisplayName("Indicator_Margin", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_Margin_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryOther", nameof(IndicatorSettings))]
        [MinimumValue(0)]
        [TypeConverter(typeof(MinMaxDoubleTypeConverter))]
        [DefaultValue(PaddingDefault)]
        public double Padding { get; set; }

        /// <summary>
        /// Same lower-only clamp as Padding: "-1" becomes 0, and there is no upper limit.
        /// </summary>
        [LocalizedDisplayName("Indicator_ThicknessBorder", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_ThicknessBorder_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryOther", nameof(IndicatorSettings))]
        [MinimumValue(0)]
        [TypeConverter(typeof(MinMaxDoubleTypeConverter))]
        [DefaultValue(BorderThicknessDefault)]
        public double BorderThickness { get; set; }

        #endregion

        #region Scale

        /// <summary>
        /// Stored as entered: no MinimumValue, MaximumValue or MinMax converter applies.
        /// </summary>
        [LocalizedDisplayName("Indicator_ZeroLabel", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_ZeroLabel_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryScale", nameof(IndicatorSettings))]
        [DefaultValue(ZeroLabeldBFSDefault)]
        public double ZeroLabeldBFS { get; set; }

        /// <summary>
        /// Grid text conversion for the enum is delegated to the Peakmeter EnumTypeConverter.
        /// </summary>
        [LocalizedDisplayName("Indicator_ScaleType", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_ScaleType_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryScale", nameof(IndicatorSettings))]
        [TypeConverter(typeof(Peakmeter.Converters.EnumTypeConverter))]
        [DefaultValue(ScaleDefault)]
        public PeakMeterStereoScaleControl.ScaleType Scale { get; set; }

        /// <summary>
        /// DbTop and DbBottom are likewise unbounded, and this class does not check that DbTop
        /// stays above DbBottom.
        /// </summary>
        [LocalizedDisplayName("Indicator_UpperLevel", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_UpperLevel_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryScale", nameof(IndicatorSettings))]
        [DefaultValue(DbTopDefault)]
        public double DbTop { get; set; }

        [LocalizedDisplayName("Indicator_BottomLevel", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_BottomLevel_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryScale", nameof(IndicatorSettings))]
        [DefaultValue(DbBottomDefault)]
        public double DbBottom { get; set; }

        /// <summary>
        /// Kept as one raw string; this class neither splits nor validates it.
        /// </summary>
        [LocalizedDisplayName("Indicator_Labels", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_Labels_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryScale", nameof(IndicatorSettings))]
        [DefaultValue(LabelsDefault)]
        public string Labels { get; set; }

        /// <summary>
        /// TopZone, MidZone and GradientArea share the 0..100 clamp through
        /// MinMaxDoubleTypeConverter, e.g. "120" becomes 100 and "-4" becomes 0.
        /// </summary>
        [LocalizedDisplayName("Indicator_TopZone", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_TopZone_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryScale", nameof(IndicatorSettings))]
        [MinimumValue(0)]
        [MaximumValue(100)]
        [TypeConverter(typeof(MinMaxDoubleTypeConverter))]
        [DefaultValue(TopZoneDefault)]
        public double TopZone { get; set; }

        [LocalizedDisplayName("Indicator_MiddleZone", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_MiddleZone_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryScale", nameof(IndicatorSettings))]
        [MinimumValue(0)]
        [MaximumValue(100)]
        [TypeConverter(typeof(MinMaxDoubleTypeConverter))]
        [DefaultValue(MidZoneDefault)]
        public double MidZone { get; set; }

        /// <summary>
        /// Shown as Indicator_TransitionalZone in the grid, under the same 0..100 clamp.
        /// </summary>
        [LocalizedDisplayName("Indicator_TransitionalZone", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_TransitionalZone_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryScale", nameof(IndicatorSettings))]
        [MinimumValue(0)]
        [MaximumValue(100)]
        [TypeConverter(typeof(MinMaxDoubleTypeConverter))]
        [DefaultValue(GradientAreaDefault)]
        public double GradientArea { get; set; }

        #endregion

        #region Colors

        /// <summary>
        /// Reuses the Indicator_TopZone display-name key of TopZone; the two are told apart by
        /// category and description key. Its default is the text "Red", not a Color value.
        /// </summary>
        [LocalizedDisplayName("Indicator_TopZone", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_TopZoneColor_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryColors", nameof(IndicatorSettings))]
        [DefaultValue(TopColorStringDefault)]
        public Color TopColor { get; set; }

        /// <summary>
        /// Shares its display-name key with MidZone.
        /// </summary>
        [LocalizedDisplayName("Indicator_MiddleZone", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_MiddleZoneColor_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryColors", nameof(IndicatorSettings))]
        [DefaultValue(MidColorStringDefault)]
        public Color MidColor { get; set; }

        [LocalizedDisplayName("Indicator_BottomZone", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_BottomZoneColor_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryColors", nameof(IndicatorSettings))]
        [DefaultValue(BotColorStringDefault)]
        public Color BotColor { get; set; }

        /// <summary>
        /// Shares the Indicator_WithoutSignal display-name key with LevelNotDefinedTimeout in the
        /// Timers category.
        /// </summary>
        [LocalizedDisplayName("Indicator_WithoutSignal", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_WithoutSignalColor_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryColors", nameof(IndicatorSettings))]
        [DefaultValue(LevelNotDefinedColorStringDefault)]
        public Color LevelNotDefinedColor { get; set; }

        /// <summary>
        /// Default is the hex string "#F0F0F0" rather than a named color.
        /// </summary>
        [LocalizedDisplayName("Indicator_Background", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_Background_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryColors", nameof(IndicatorSettings))]
        [DefaultValue(BackgroundColorStringDefault)]
        public Color BackgroundColor { get; set; }

        /// <summary>
        /// Listed in the grid under the Indicator_Scale key rather than a name matching the
        /// property.
        /// </summary>
        [LocalizedDisplayName("Indicator_Scale", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_ScaleColor_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryColors", nameof(IndicatorSettings))]
        [DefaultValue(ForegroundColorStringDefault)]
        public Color ForegroundColor { get; set; }

        [LocalizedDisplayName("Indicator_Border", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_Border_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryColors", nameof(IndicatorSettings))]
        [DefaultValue(BorderColorStringDefault)]
        public Color BorderColor { get; set; }

        /// <summary>
        /// Separate from BackgroundColor: it has its own Indicator_IndBackground keys and the
        /// default "Gray".
        /// </summary>
        [LocalizedDisplayName("Indicator_IndBackground", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_IndBackground_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryColors", nameof(IndicatorSettings))]
        [DefaultValue(IndicatorBackgroundColorStringDefault)]
        public Color IndicatorBackgroundColor { get; set; }

        #endregion

        #region Timers

        /// <summary>
        /// Default text "0:0:3", three seconds; no bounds or converter, so zero and negative spans
        /// are not rejected here.
        /// </summary>
        [LocalizedDisplayName("Indicator_Overload", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_Overload_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryTimers", nameof(IndicatorSettings))]
        [DefaultValue(OverloadHoldTimeStringDefault)]
        public TimeSpan OverloadHoldTime { get; set; }


        /// <summary>
        /// Default is ten seconds; it shares its display name with LevelNotDefinedColor but uses
        /// its own description key.
        /// </summary>
        [LocalizedDisplayName("Indicator_WithoutSignal", nameof(IndicatorSettings))]
        [LocalizedDescription("Indicator_WithoutSignal_Desc", nameof(IndicatorSettings))]
        [LocalizedCategory("Indicator_CategoryTimers", nameof(IndicatorSettings))]
        [DefaultValue(LevelNotDefinedTimeoutStringDefault)]
        public TimeSpan LevelNotDefinedTimeout { get; set; }

        #endregion

    }

}
