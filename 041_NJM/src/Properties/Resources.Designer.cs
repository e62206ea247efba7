//------------------------------------------------------------------------------
// Strongly-typed resource class of NJM, in the shape StronglyTypedResourceBuilder writes: the display
// texts of the layout editor and of the model's enums (keys the part's files name).
//------------------------------------------------------------------------------

namespace NJM.Properties {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NJM.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fixed interval of days.
        /// </summary>
        internal static string ActivityIntervalType_FixedIntervalOfDays {
            get {
                return ResourceManager.GetString("ActivityIntervalType_FixedIntervalOfDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interval of days.
        /// </summary>
        internal static string ActivityIntervalType_IntervalOfDays {
            get {
                return ResourceManager.GetString("ActivityIntervalType_IntervalOfDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repeating days of week.
        /// </summary>
        internal static string ActivityIntervalType_RepeatingDaysOfWeek {
            get {
                return ResourceManager.GetString("ActivityIntervalType_RepeatingDaysOfWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Weekly interval.
        /// </summary>
        internal static string ActivityIntervalType_WeeklyInterval {
            get {
                return ResourceManager.GetString("ActivityIntervalType_WeeklyInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Eighth.
        /// </summary>
        internal static string AllowedBeatsEnum_Eighth {
            get {
                return ResourceManager.GetString("AllowedBeatsEnum_Eighth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full.
        /// </summary>
        internal static string AllowedBeatsEnum_Full {
            get {
                return ResourceManager.GetString("AllowedBeatsEnum_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Half.
        /// </summary>
        internal static string AllowedBeatsEnum_Half {
            get {
                return ResourceManager.GetString("AllowedBeatsEnum_Half", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string AllowedBeatsEnum_None {
            get {
                return ResourceManager.GetString("AllowedBeatsEnum_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quarter.
        /// </summary>
        internal static string AllowedBeatsEnum_Quarter {
            get {
                return ResourceManager.GetString("AllowedBeatsEnum_Quarter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sixteenth.
        /// </summary>
        internal static string AllowedBeatsEnum_Sixteenth {
            get {
                return ResourceManager.GetString("AllowedBeatsEnum_Sixteenth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thirty second.
        /// </summary>
        internal static string AllowedBeatsEnum_ThirtySecond {
            get {
                return ResourceManager.GetString("AllowedBeatsEnum_ThirtySecond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button second press action none.
        /// </summary>
        internal static string BUTTON_SECOND_PRESS_ACTION_NONE {
            get {
                return ResourceManager.GetString("BUTTON_SECOND_PRESS_ACTION_NONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button second press action restart.
        /// </summary>
        internal static string BUTTON_SECOND_PRESS_ACTION_RESTART {
            get {
                return ResourceManager.GetString("BUTTON_SECOND_PRESS_ACTION_RESTART", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button second press action stop.
        /// </summary>
        internal static string BUTTON_SECOND_PRESS_ACTION_STOP {
            get {
                return ResourceManager.GetString("BUTTON_SECOND_PRESS_ACTION_STOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Balance db sec.
        /// </summary>
        internal static string BalanceDbSec {
            get {
                return ResourceManager.GetString("BalanceDbSec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beat player channel.
        /// </summary>
        internal static string BeatPlayerChannel {
            get {
                return ResourceManager.GetString("BeatPlayerChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beat player channel a.
        /// </summary>
        internal static string BeatPlayerChannelA {
            get {
                return ResourceManager.GetString("BeatPlayerChannelA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beat player channel b.
        /// </summary>
        internal static string BeatPlayerChannelB {
            get {
                return ResourceManager.GetString("BeatPlayerChannelB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beat player channel c.
        /// </summary>
        internal static string BeatPlayerChannelC {
            get {
                return ResourceManager.GetString("BeatPlayerChannelC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beat player channel d.
        /// </summary>
        internal static string BeatPlayerChannelD {
            get {
                return ResourceManager.GetString("BeatPlayerChannelD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beat player channel default.
        /// </summary>
        internal static string BeatPlayerChannelDefault {
            get {
                return ResourceManager.GetString("BeatPlayerChannelDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button allowed beats.
        /// </summary>
        internal static string ButtonAllowedBeats {
            get {
                return ResourceManager.GetString("ButtonAllowedBeats", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button back color.
        /// </summary>
        internal static string ButtonBackColor {
            get {
                return ResourceManager.GetString("ButtonBackColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button bpm.
        /// </summary>
        internal static string ButtonBpm {
            get {
                return ResourceManager.GetString("ButtonBpm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button figure parameter.
        /// </summary>
        internal static string ButtonFigureParameter {
            get {
                return ResourceManager.GetString("ButtonFigureParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button figure type.
        /// </summary>
        internal static string ButtonFigureType {
            get {
                return ResourceManager.GetString("ButtonFigureType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button height.
        /// </summary>
        internal static string ButtonHeight {
            get {
                return ResourceManager.GetString("ButtonHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button icon horizontal alignment.
        /// </summary>
        internal static string ButtonIconHorizontalAlignment {
            get {
                return ResourceManager.GetString("ButtonIconHorizontalAlignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button icon path.
        /// </summary>
        internal static string ButtonIconPath {
            get {
                return ResourceManager.GetString("ButtonIconPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button icon stretch.
        /// </summary>
        internal static string ButtonIconStretch {
            get {
                return ResourceManager.GetString("ButtonIconStretch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button icon title position.
        /// </summary>
        internal static string ButtonIconTitlePosition {
            get {
                return ResourceManager.GetString("ButtonIconTitlePosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Icon above title.
        /// </summary>
        internal static string ButtonIconTitlePositionEnum_IconAboveTitle {
            get {
                return ResourceManager.GetString("ButtonIconTitlePositionEnum_IconAboveTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Title above icon.
        /// </summary>
        internal static string ButtonIconTitlePositionEnum_TitleAboveIcon {
            get {
                return ResourceManager.GetString("ButtonIconTitlePositionEnum_TitleAboveIcon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button icon vertical alignment.
        /// </summary>
        internal static string ButtonIconVerticalAlignment {
            get {
                return ResourceManager.GetString("ButtonIconVerticalAlignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button location x.
        /// </summary>
        internal static string ButtonLocationX {
            get {
                return ResourceManager.GetString("ButtonLocationX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button location y.
        /// </summary>
        internal static string ButtonLocationY {
            get {
                return ResourceManager.GetString("ButtonLocationY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button loop.
        /// </summary>
        internal static string ButtonLoop {
            get {
                return ResourceManager.GetString("ButtonLoop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button start type.
        /// </summary>
        internal static string ButtonStartType {
            get {
                return ResourceManager.GetString("ButtonStartType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button time stretch.
        /// </summary>
        internal static string ButtonTimeStretch {
            get {
                return ResourceManager.GetString("ButtonTimeStretch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button title horizontal alignment.
        /// </summary>
        internal static string ButtonTitleHorizontalAlignment {
            get {
                return ResourceManager.GetString("ButtonTitleHorizontalAlignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button type.
        /// </summary>
        internal static string ButtonType {
            get {
                return ResourceManager.GetString("ButtonType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button width.
        /// </summary>
        internal static string ButtonWidth {
            get {
                return ResourceManager.GetString("ButtonWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By stop.
        /// </summary>
        internal static string ByStop {
            get {
                return ResourceManager.GetString("ByStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cmd id.
        /// </summary>
        internal static string CmdId {
            get {
                return ResourceManager.GetString("CmdId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Content positioning mode.
        /// </summary>
        internal static string ContentPositioningMode {
            get {
                return ResourceManager.GetString("ContentPositioningMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatic.
        /// </summary>
        internal static string ContentPositioningModeEnum_Automatic {
            get {
                return ResourceManager.GetString("ContentPositioningModeEnum_Automatic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual.
        /// </summary>
        internal static string ContentPositioningModeEnum_Manual {
            get {
                return ResourceManager.GetString("ContentPositioningModeEnum_Manual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Friday.
        /// </summary>
        internal static string DayOfWeekFlags_Friday {
            get {
                return ResourceManager.GetString("DayOfWeekFlags_Friday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Monday.
        /// </summary>
        internal static string DayOfWeekFlags_Monday {
            get {
                return ResourceManager.GetString("DayOfWeekFlags_Monday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saturday.
        /// </summary>
        internal static string DayOfWeekFlags_Saturday {
            get {
                return ResourceManager.GetString("DayOfWeekFlags_Saturday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sunday.
        /// </summary>
        internal static string DayOfWeekFlags_Sunday {
            get {
                return ResourceManager.GetString("DayOfWeekFlags_Sunday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thursday.
        /// </summary>
        internal static string DayOfWeekFlags_Thursday {
            get {
                return ResourceManager.GetString("DayOfWeekFlags_Thursday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tuesday.
        /// </summary>
        internal static string DayOfWeekFlags_Tuesday {
            get {
                return ResourceManager.GetString("DayOfWeekFlags_Tuesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wednesday.
        /// </summary>
        internal static string DayOfWeekFlags_Wednesday {
            get {
                return ResourceManager.GetString("DayOfWeekFlags_Wednesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default.
        /// </summary>
        internal static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fade out ms.
        /// </summary>
        internal static string FadeOutMs {
            get {
                return ResourceManager.GetString("FadeOutMs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fade out next ms.
        /// </summary>
        internal static string FadeOutNextMs {
            get {
                return ResourceManager.GetString("FadeOutNextMs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arrow bottom.
        /// </summary>
        internal static string Figures_ArrowBottom {
            get {
                return ResourceManager.GetString("Figures_ArrowBottom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arrow left.
        /// </summary>
        internal static string Figures_ArrowLeft {
            get {
                return ResourceManager.GetString("Figures_ArrowLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arrow right.
        /// </summary>
        internal static string Figures_ArrowRight {
            get {
                return ResourceManager.GetString("Figures_ArrowRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arrow top.
        /// </summary>
        internal static string Figures_ArrowTop {
            get {
                return ResourceManager.GetString("Figures_ArrowTop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Circle.
        /// </summary>
        internal static string Figures_Circle {
            get {
                return ResourceManager.GetString("Figures_Circle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rectangle.
        /// </summary>
        internal static string Figures_Rectangle {
            get {
                return ResourceManager.GetString("Figures_Rectangle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trapecia left.
        /// </summary>
        internal static string Figures_TrapeciaLeft {
            get {
                return ResourceManager.GetString("Figures_TrapeciaLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trapecia right.
        /// </summary>
        internal static string Figures_TrapeciaRight {
            get {
                return ResourceManager.GetString("Figures_TrapeciaRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Triangle left.
        /// </summary>
        internal static string Figures_TriangleLeft {
            get {
                return ResourceManager.GetString("Figures_TriangleLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Triangle right.
        /// </summary>
        internal static string Figures_TriangleRight {
            get {
                return ResourceManager.GetString("Figures_TriangleRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Font size.
        /// </summary>
        internal static string FontSize {
            get {
                return ResourceManager.GetString("FontSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Center.
        /// </summary>
        internal static string HorizontalAlignmentEnum_Center {
            get {
                return ResourceManager.GetString("HorizontalAlignmentEnum_Center", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left.
        /// </summary>
        internal static string HorizontalAlignmentEnum_Left {
            get {
                return ResourceManager.GetString("HorizontalAlignmentEnum_Left", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right.
        /// </summary>
        internal static string HorizontalAlignmentEnum_Right {
            get {
                return ResourceManager.GetString("HorizontalAlignmentEnum_Right", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stretch.
        /// </summary>
        internal static string HorizontalAlignmentEnum_Stretch {
            get {
                return ResourceManager.GetString("HorizontalAlignmentEnum_Stretch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Icon color.
        /// </summary>
        internal static string IconColor {
            get {
                return ResourceManager.GetString("IconColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ind id.
        /// </summary>
        internal static string IndId {
            get {
                return ResourceManager.GetString("IndId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loop all.
        /// </summary>
        internal static string LoopEnum_LoopAll {
            get {
                return ResourceManager.GetString("LoopEnum_LoopAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loop outro.
        /// </summary>
        internal static string LoopEnum_LoopOutro {
            get {
                return ResourceManager.GetString("LoopEnum_LoopOutro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string LoopEnum_None {
            get {
                return ResourceManager.GetString("LoopEnum_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bottom.
        /// </summary>
        internal static string VerticalAlignmentEnum_Bottom {
            get {
                return ResourceManager.GetString("VerticalAlignmentEnum_Bottom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Center.
        /// </summary>
        internal static string VerticalAlignmentEnum_Center {
            get {
                return ResourceManager.GetString("VerticalAlignmentEnum_Center", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top.
        /// </summary>
        internal static string VerticalAlignmentEnum_Top {
            get {
                return ResourceManager.GetString("VerticalAlignmentEnum_Top", resourceCulture);
            }
        }
            }
}
