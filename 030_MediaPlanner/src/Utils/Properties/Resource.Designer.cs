namespace Utils.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Utils.Properties.Resource", typeof(Resource).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert spot.
        /// </summary>
        public static string Str_SCSpotInsert {
            get {
                return ResourceManager.GetString("Str_SCSpotInsert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete spot.
        /// </summary>
        public static string Str_SCSpotDelete {
            get {
                return ResourceManager.GetString("Str_SCSpotDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete spots.
        /// </summary>
        public static string Str_SCSpotsDelete {
            get {
                return ResourceManager.GetString("Str_SCSpotsDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replace spots.
        /// </summary>
        public static string Str_SCSpotReplace {
            get {
                return ResourceManager.GetString("Str_SCSpotReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Play spot.
        /// </summary>
        public static string Str_SCSpotPlay {
            get {
                return ResourceManager.GetString("Str_SCSpotPlay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mark spot as released.
        /// </summary>
        public static string Str_SCSpotAsExitState {
            get {
                return ResourceManager.GetString("Str_SCSpotAsExitState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mark spot as not released.
        /// </summary>
        public static string Str_SCSpotAsUnExitState {
            get {
                return ResourceManager.GetString("Str_SCSpotAsUnExitState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mark spot as common.
        /// </summary>
        public static string Str_SCSpotAsCommonState {
            get {
                return ResourceManager.GetString("Str_SCSpotAsCommonState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mark spot as bonus.
        /// </summary>
        public static string Str_SCSpotAsBonused {
            get {
                return ResourceManager.GetString("Str_SCSpotAsBonused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unmark spot as bonus.
        /// </summary>
        public static string Str_SCSpotAsUnBonused {
            get {
                return ResourceManager.GetString("Str_SCSpotAsUnBonused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot to all positions in the hour.
        /// </summary>
        public static string Str_SCSpotToAllPositionInHour {
            get {
                return ResourceManager.GetString("Str_SCSpotToAllPositionInHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot to all positions in the day.
        /// </summary>
        public static string Str_SCSpotToAllPositionInDay {
            get {
                return ResourceManager.GetString("Str_SCSpotToAllPositionInDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot to the first position.
        /// </summary>
        public static string Str_SCSpotToFirstPosition {
            get {
                return ResourceManager.GetString("Str_SCSpotToFirstPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot to the second position.
        /// </summary>
        public static string Str_SCSpotToSecondPosition {
            get {
                return ResourceManager.GetString("Str_SCSpotToSecondPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot to the third position.
        /// </summary>
        public static string Str_SCSpotToThirdPosition {
            get {
                return ResourceManager.GetString("Str_SCSpotToThirdPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot to the last position.
        /// </summary>
        public static string Str_SCSpotToLastPosition {
            get {
                return ResourceManager.GetString("Str_SCSpotToLastPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horizontal view 1.
        /// </summary>
        public static string Str_HorizontalViewType1 {
            get {
                return ResourceManager.GetString("Str_HorizontalViewType1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horizontal view 2.
        /// </summary>
        public static string Str_HorizontalViewType2 {
            get {
                return ResourceManager.GetString("Str_HorizontalViewType2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horizontal view 3.
        /// </summary>
        public static string Str_HorizontalViewType3 {
            get {
                return ResourceManager.GetString("Str_HorizontalViewType3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horizontal view 4.
        /// </summary>
        public static string Str_HorizontalViewType4 {
            get {
                return ResourceManager.GetString("Str_HorizontalViewType4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select all spots in the row.
        /// </summary>
        public static string Str_SelectAllHorizontalSpots {
            get {
                return ResourceManager.GetString("Str_SelectAllHorizontalSpots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show empty rows.
        /// </summary>
        public static string Str_ShowGridEmptyRows {
            get {
                return ResourceManager.GetString("Str_ShowGridEmptyRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show conflict rows.
        /// </summary>
        public static string Str_ShowGridConflictRows {
            get {
                return ResourceManager.GetString("Str_ShowGridConflictRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert spot first.
        /// </summary>
        public static string Str_InsertSpotFirst {
            get {
                return ResourceManager.GetString("Str_InsertSpotFirst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert spot second.
        /// </summary>
        public static string Str_InsertSpotSecond {
            get {
                return ResourceManager.GetString("Str_InsertSpotSecond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert spot third.
        /// </summary>
        public static string Str_InsertSpotThird {
            get {
                return ResourceManager.GetString("Str_InsertSpotThird", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert spot fourth.
        /// </summary>
        public static string Str_InsertSpotFourth {
            get {
                return ResourceManager.GetString("Str_InsertSpotFourth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert spot fifth.
        /// </summary>
        public static string Str_InsertSpotFifth {
            get {
                return ResourceManager.GetString("Str_InsertSpotFifth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste spot.
        /// </summary>
        public static string Str_SCPasteSpot {
            get {
                return ResourceManager.GetString("Str_SCPasteSpot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add spot.
        /// </summary>
        public static string Str_SCTrailerAdd {
            get {
                return ResourceManager.GetString("Str_SCTrailerAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove spot.
        /// </summary>
        public static string Str_SCTrailerRemove {
            get {
                return ResourceManager.GetString("Str_SCTrailerRemove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hold spot.
        /// </summary>
        public static string Str_SCSpotHold {
            get {
                return ResourceManager.GetString("Str_SCSpotHold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Theme song.
        /// </summary>
        public static string Str_SCSpotThemeSong {
            get {
                return ResourceManager.GetString("Str_SCSpotThemeSong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lay module.
        /// </summary>
        public static string Str_SCSpotLayModule {
            get {
                return ResourceManager.GetString("Str_SCSpotLayModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to National and global.
        /// </summary>
        public static string Str_SCSpotNationalAndGlobal {
            get {
                return ResourceManager.GetString("Str_SCSpotNationalAndGlobal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End screen supers.
        /// </summary>
        public static string Str_SCSpotEndScreenSupers {
            get {
                return ResourceManager.GetString("Str_SCSpotEndScreenSupers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outscreen supers.
        /// </summary>
        public static string Str_SCSpotOutscreenSupers {
            get {
                return ResourceManager.GetString("Str_SCSpotOutscreenSupers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other category.
        /// </summary>
        public static string Str_SCSpotOtherCategory {
            get {
                return ResourceManager.GetString("Str_SCSpotOtherCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to National category.
        /// </summary>
        public static string Str_SCSpotNationalCategory {
            get {
                return ResourceManager.GetString("Str_SCSpotNationalCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Global.
        /// </summary>
        public static string Str_SCSpotGlobal {
            get {
                return ResourceManager.GetString("Str_SCSpotGlobal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fixed.
        /// </summary>
        public static string Str_SCSpotFixed {
            get {
                return ResourceManager.GetString("Str_SCSpotFixed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Light.
        /// </summary>
        public static string Str_SCSpotLight {
            get {
                return ResourceManager.GetString("Str_SCSpotLight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Base.
        /// </summary>
        public static string Str_SCSpotBase {
            get {
                return ResourceManager.GetString("Str_SCSpotBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radio.
        /// </summary>
        public static string Str_SCSpotRadio {
            get {
                return ResourceManager.GetString("Str_SCSpotRadio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specific.
        /// </summary>
        public static string Str_SCSpotSpecific {
            get {
                return ResourceManager.GetString("Str_SCSpotSpecific", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spot time.
        /// </summary>
        public static string Str_SCSpotTime {
            get {
                return ResourceManager.GetString("Str_SCSpotTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spot name.
        /// </summary>
        public static string Str_SCSpotPhonogramName {
            get {
                return ResourceManager.GetString("Str_SCSpotPhonogramName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spot date.
        /// </summary>
        public static string Str_SCSpotDate {
            get {
                return ResourceManager.GetString("Str_SCSpotDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Another copies of the spot.
        /// </summary>
        public static string Str_SCSpotAnotherCopies {
            get {
                return ResourceManager.GetString("Str_SCSpotAnotherCopies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Occupation calculation.
        /// </summary>
        public static string Str_SCOccupationCalcMode {
            get {
                return ResourceManager.GetString("Str_SCOccupationCalcMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculation by free seconds.
        /// </summary>
        public static string Str_SCCalculationByFreeSeconds {
            get {
                return ResourceManager.GetString("Str_SCCalculationByFreeSeconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculation by occupied seconds.
        /// </summary>
        public static string Str_SCCalculationByOccupiedSeconds {
            get {
                return ResourceManager.GetString("Str_SCCalculationByOccupiedSeconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculation by break state.
        /// </summary>
        public static string Str_SCCalculationByPhotobreakState {
            get {
                return ResourceManager.GetString("Str_SCCalculationByPhotobreakState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select all spots.
        /// </summary>
        public static string Str_SCSelectAllSpots {
            get {
                return ResourceManager.GetString("Str_SCSelectAllSpots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add the first spot.
        /// </summary>
        public static string Str_SCRedirectFirst {
            get {
                return ResourceManager.GetString("Str_SCRedirectFirst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add the second spot.
        /// </summary>
        public static string Str_SCRedirectSecond {
            get {
                return ResourceManager.GetString("Str_SCRedirectSecond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add the third spot.
        /// </summary>
        public static string Str_SCRedirectThird {
            get {
                return ResourceManager.GetString("Str_SCRedirectThird", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add the fourth spot.
        /// </summary>
        public static string Str_SCRedirectFourth {
            get {
                return ResourceManager.GetString("Str_SCRedirectFourth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add the fifth spot.
        /// </summary>
        public static string Str_SCRedirectFifth {
            get {
                return ResourceManager.GetString("Str_SCRedirectFifth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Play spot.
        /// </summary>
        public static string Str_SCPlaySpot {
            get {
                return ResourceManager.GetString("Str_SCPlaySpot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete spot.
        /// </summary>
        public static string Str_SCDeleteTrailer {
            get {
                return ResourceManager.GetString("Str_SCDeleteTrailer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot released.
        /// </summary>
        public static string Str_SCSpotReleaseOn {
            get {
                return ResourceManager.GetString("Str_SCSpotReleaseOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot not released.
        /// </summary>
        public static string Str_SCSpotReleaseOff {
            get {
                return ResourceManager.GetString("Str_SCSpotReleaseOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset spot release.
        /// </summary>
        public static string Str_SCSpotReleaseReset {
            get {
                return ResourceManager.GetString("Str_SCSpotReleaseReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot bonus.
        /// </summary>
        public static string Str_SCSpotBonusOn {
            get {
                return ResourceManager.GetString("Str_SCSpotBonusOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unset spot bonus.
        /// </summary>
        public static string Str_SCSpotBonusOff {
            get {
                return ResourceManager.GetString("Str_SCSpotBonusOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position.
        /// </summary>
        public static string Str_SCSetBegin {
            get {
                return ResourceManager.GetString("Str_SCSetBegin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bound to clock.
        /// </summary>
        public static string Str_SCSpotPositionClockBound {
            get {
                return ResourceManager.GetString("Str_SCSpotPositionClockBound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unbound.
        /// </summary>
        public static string Str_SCSpotPositionUnbound {
            get {
                return ResourceManager.GetString("Str_SCSpotPositionUnbound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First in block.
        /// </summary>
        public static string Str_SCSpotPositionFirstInBlock {
            get {
                return ResourceManager.GetString("Str_SCSpotPositionFirstInBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Second in block.
        /// </summary>
        public static string Str_SCSpotPositionSecondInBlock {
            get {
                return ResourceManager.GetString("Str_SCSpotPositionSecondInBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Third in block.
        /// </summary>
        public static string Str_SCSpotPositionThirdInBlock {
            get {
                return ResourceManager.GetString("Str_SCSpotPositionThirdInBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last in block.
        /// </summary>
        public static string Str_SCSpotPositionLast {
            get {
                return ResourceManager.GetString("Str_SCSpotPositionLast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Free position.
        /// </summary>
        public static string Str_SCSetFree {
            get {
                return ResourceManager.GetString("Str_SCSetFree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add spot.
        /// </summary>
        public static string Str_SCAddSpot {
            get {
                return ResourceManager.GetString("Str_SCAddSpot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove spot.
        /// </summary>
        public static string Str_SCRemoveSpot {
            get {
                return ResourceManager.GetString("Str_SCRemoveSpot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No colour.
        /// </summary>
        public static string Str_SCSeparator {
            get {
                return ResourceManager.GetString("Str_SCSeparator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red.
        /// </summary>
        public static string Str_SCRed {
            get {
                return ResourceManager.GetString("Str_SCRed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Green.
        /// </summary>
        public static string Str_SCGreen {
            get {
                return ResourceManager.GetString("Str_SCGreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blue.
        /// </summary>
        public static string Str_SCBlue {
            get {
                return ResourceManager.GetString("Str_SCBlue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brown.
        /// </summary>
        public static string Str_SCBrown {
            get {
                return ResourceManager.GetString("Str_SCBrown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dark blue.
        /// </summary>
        public static string Str_SCDarkBlue {
            get {
                return ResourceManager.GetString("Str_SCDarkBlue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dark green.
        /// </summary>
        public static string Str_SCDarkGreen {
            get {
                return ResourceManager.GetString("Str_SCDarkGreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dark red.
        /// </summary>
        public static string Str_SCDarkRed {
            get {
                return ResourceManager.GetString("Str_SCDarkRed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gray.
        /// </summary>
        public static string Str_SCGray {
            get {
                return ResourceManager.GetString("Str_SCGray", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Light blue.
        /// </summary>
        public static string Str_SCLightBlue {
            get {
                return ResourceManager.GetString("Str_SCLightBlue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Light green.
        /// </summary>
        public static string Str_SCLightGreen {
            get {
                return ResourceManager.GetString("Str_SCLightGreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Purple.
        /// </summary>
        public static string Str_SCPurple {
            get {
                return ResourceManager.GetString("Str_SCPurple", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yellow.
        /// </summary>
        public static string Str_SCYellow {
            get {
                return ResourceManager.GetString("Str_SCYellow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change at selection.
        /// </summary>
        public static string Str_SCChangeTransfer {
            get {
                return ResourceManager.GetString("Str_SCChangeTransfer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Occupation calculation.
        /// </summary>
        public static string Str_SCOccupationCalc {
            get {
                return ResourceManager.GetString("Str_SCOccupationCalc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Free seconds.
        /// </summary>
        public static string Str_SCFreeSeconds {
            get {
                return ResourceManager.GetString("Str_SCFreeSeconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Occupied seconds.
        /// </summary>
        public static string Str_SCOccupiedSeconds {
            get {
                return ResourceManager.GetString("Str_SCOccupiedSeconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Free state.
        /// </summary>
        public static string Str_SCFree {
            get {
                return ResourceManager.GetString("Str_SCFree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select all spots of the version.
        /// </summary>
        public static string Str_SCSelectAllAdvsOnVersion {
            get {
                return ResourceManager.GetString("Str_SCSelectAllAdvsOnVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete spot.
        /// </summary>
        public static string Str_SCDeleteSpot {
            get {
                return ResourceManager.GetString("Str_SCDeleteSpot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Play spot.
        /// </summary>
        public static string Str_SCPlayPhonogram {
            get {
                return ResourceManager.GetString("Str_SCPlayPhonogram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot released.
        /// </summary>
        public static string Str_SCSpotPhonogramReleased {
            get {
                return ResourceManager.GetString("Str_SCSpotPhonogramReleased", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot not released.
        /// </summary>
        public static string Str_SCSpotPhonogramReleasedOff {
            get {
                return ResourceManager.GetString("Str_SCSpotPhonogramReleasedOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset spot release.
        /// </summary>
        public static string Str_SCSpotPhonogramReleasedWithoutInformation {
            get {
                return ResourceManager.GetString("Str_SCSpotPhonogramReleasedWithoutInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set spot bonus.
        /// </summary>
        public static string Str_SCSetSpotBonusState {
            get {
                return ResourceManager.GetString("Str_SCSetSpotBonusState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unset spot bonus.
        /// </summary>
        public static string Str_SCUnsetSpotBonusState {
            get {
                return ResourceManager.GetString("Str_SCUnsetSpotBonusState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bound to clock.
        /// </summary>
        public static string Str_SCSetClockBoundState {
            get {
                return ResourceManager.GetString("Str_SCSetClockBoundState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unbound.
        /// </summary>
        public static string Str_SCSetUnboundState {
            get {
                return ResourceManager.GetString("Str_SCSetUnboundState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First in block.
        /// </summary>
        public static string Str_SCSetFirstInBlockState {
            get {
                return ResourceManager.GetString("Str_SCSetFirstInBlockState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Second in block.
        /// </summary>
        public static string Str_SCSetSecondInBlockState {
            get {
                return ResourceManager.GetString("Str_SCSetSecondInBlockState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Third in block.
        /// </summary>
        public static string Str_SCSetThirdInBlockState {
            get {
                return ResourceManager.GetString("Str_SCSetThirdInBlockState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last in block.
        /// </summary>
        public static string Str_SCSetLastInBlockState {
            get {
                return ResourceManager.GetString("Str_SCSetLastInBlockState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change at selection.
        /// </summary>
        public static string Str_SCChangeAtSelecting {
            get {
                return ResourceManager.GetString("Str_SCChangeAtSelecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show or hide the conflict list.
        /// </summary>
        public static string Str_SCShow_HideConflictList {
            get {
                return ResourceManager.GetString("Str_SCShow_HideConflictList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show or hide empty media plan rows.
        /// </summary>
        public static string Str_SCShow_hideZeroStringMediaplan {
            get {
                return ResourceManager.GetString("Str_SCShow_hideZeroStringMediaplan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show only events with conflicts.
        /// </summary>
        public static string Str_SCShowOnlyEventsWithConflicts {
            get {
                return ResourceManager.GetString("Str_SCShowOnlyEventsWithConflicts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show only filled rows.
        /// </summary>
        public static string Str_SCShowOnlyFilledRows {
            get {
                return ResourceManager.GetString("Str_SCShowOnlyFilledRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Release spot.
        /// </summary>
        public static string Str_SCReleaseSpot {
            get {
                return ResourceManager.GetString("Str_SCReleaseSpot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unrelease spot.
        /// </summary>
        public static string Str_SCUnreleaseSpot {
            get {
                return ResourceManager.GetString("Str_SCUnreleaseSpot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset spot release.
        /// </summary>
        public static string Str_SCReleaseUnreleaseSpot {
            get {
                return ResourceManager.GetString("Str_SCReleaseUnreleaseSpot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Make spot bonus.
        /// </summary>
        public static string Str_SCMakeSpotBonus {
            get {
                return ResourceManager.GetString("Str_SCMakeSpotBonus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove spot bonus.
        /// </summary>
        public static string Str_SCRemoveBonusSpot {
            get {
                return ResourceManager.GetString("Str_SCRemoveBonusSpot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bound to clock.
        /// </summary>
        public static string Str_SCBindToClock {
            get {
                return ResourceManager.GetString("Str_SCBindToClock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unbound.
        /// </summary>
        public static string Str_SCUnbound {
            get {
                return ResourceManager.GetString("Str_SCUnbound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place first.
        /// </summary>
        public static string Str_SCPlaceFirst {
            get {
                return ResourceManager.GetString("Str_SCPlaceFirst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place second.
        /// </summary>
        public static string Str_SCPlaceSecond {
            get {
                return ResourceManager.GetString("Str_SCPlaceSecond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place third.
        /// </summary>
        public static string Str_SCPlaceThird {
            get {
                return ResourceManager.GetString("Str_SCPlaceThird", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place last.
        /// </summary>
        public static string Str_SCPlaceLast {
            get {
                return ResourceManager.GetString("Str_SCPlaceLast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add.
        /// </summary>
        public static string Str_SCAdd {
            get {
                return ResourceManager.GetString("Str_SCAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        public static string Str_SCEdit {
            get {
                return ResourceManager.GetString("Str_SCEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string Str_SCDelete {
            get {
                return ResourceManager.GetString("Str_SCDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut.
        /// </summary>
        public static string Str_SCCut {
            get {
                return ResourceManager.GetString("Str_SCCut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        public static string Str_SCCopy {
            get {
                return ResourceManager.GetString("Str_SCCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        public static string Str_SCPaste {
            get {
                return ResourceManager.GetString("Str_SCPaste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo.
        /// </summary>
        public static string Str_SCUndo {
            get {
                return ResourceManager.GetString("Str_SCUndo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Redo.
        /// </summary>
        public static string Str_SCRedo {
            get {
                return ResourceManager.GetString("Str_SCRedo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Str_SCCancel {
            get {
                return ResourceManager.GetString("Str_SCCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spot plus.
        /// </summary>
        public static string Str_SCSpotPlus {
            get {
                return ResourceManager.GetString("Str_SCSpotPlus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spot minus.
        /// </summary>
        public static string Str_SCSpotMinus {
            get {
                return ResourceManager.GetString("Str_SCSpotMinus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move spot up.
        /// </summary>
        public static string Str_SCMoveSpotUp {
            get {
                return ResourceManager.GetString("Str_SCMoveSpotUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move spot down.
        /// </summary>
        public static string Str_SCMoveSpotDown {
            get {
                return ResourceManager.GetString("Str_SCMoveSpotDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move spot left.
        /// </summary>
        public static string Str_SCMoveSpotLeft {
            get {
                return ResourceManager.GetString("Str_SCMoveSpotLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move spot right.
        /// </summary>
        public static string Str_SCMoveSpotRight {
            get {
                return ResourceManager.GetString("Str_SCMoveSpotRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next grid page.
        /// </summary>
        public static string Str_SCNextGridPage {
            get {
                return ResourceManager.GetString("Str_SCNextGridPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous grid page.
        /// </summary>
        public static string Str_SCPreviousGridPage {
            get {
                return ResourceManager.GetString("Str_SCPreviousGridPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear spot phonogram.
        /// </summary>
        public static string Str_SCClearSpotPhono {
            get {
                return ResourceManager.GetString("Str_SCClearSpotPhono", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert spot phonogram.
        /// </summary>
        public static string Str_SCInsertSpotPhono {
            get {
                return ResourceManager.GetString("Str_SCInsertSpotPhono", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last phonogram.
        /// </summary>
        public static string Str_SCLastPhonogram {
            get {
                return ResourceManager.GetString("Str_SCLastPhonogram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert spot cost budget.
        /// </summary>
        public static string Str_SCInsertSpotCostBudget {
            get {
                return ResourceManager.GetString("Str_SCInsertSpotCostBudget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear spot cost budget.
        /// </summary>
        public static string Str_SCClearSpotCostBudget {
            get {
                return ResourceManager.GetString("Str_SCClearSpotCostBudget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set rank in budget.
        /// </summary>
        public static string Str_SCSetRankInBudget {
            get {
                return ResourceManager.GetString("Str_SCSetRankInBudget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear rank in budget.
        /// </summary>
        public static string Str_SCClearRankInBudget {
            get {
                return ResourceManager.GetString("Str_SCClearRankInBudget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set contract costs.
        /// </summary>
        public static string Str_SCSetContractCosts {
            get {
                return ResourceManager.GetString("Str_SCSetContractCosts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear contract costs.
        /// </summary>
        public static string Str_SCClearContractCosts {
            get {
                return ResourceManager.GetString("Str_SCClearContractCosts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set cost by base tariff.
        /// </summary>
        public static string Str_SCSetCostBaseTariff {
            get {
                return ResourceManager.GetString("Str_SCSetCostBaseTariff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear cost by base tariff.
        /// </summary>
        public static string Str_SCClearCostBaseTariff {
            get {
                return ResourceManager.GetString("Str_SCClearCostBaseTariff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert spot video roll.
        /// </summary>
        public static string Str_SCInsertSpotVideoRoll {
            get {
                return ResourceManager.GetString("Str_SCInsertSpotVideoRoll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear spot video roll.
        /// </summary>
        public static string Str_SCClearSpotVideoRoll {
            get {
                return ResourceManager.GetString("Str_SCClearSpotVideoRoll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Video roll spots list.
        /// </summary>
        public static string Str_SCVideorollSpotsList {
            get {
                return ResourceManager.GetString("Str_SCVideorollSpotsList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print video roll box labels.
        /// </summary>
        public static string Str_SCPrintVideorollBoxLabels {
            get {
                return ResourceManager.GetString("Str_SCPrintVideorollBoxLabels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Morphing mobile.
        /// </summary>
        public static string Str_SCMorphingMobile {
            get {
                return ResourceManager.GetString("Str_SCMorphingMobile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Morph spots list.
        /// </summary>
        public static string Str_SCMorphSpotsList {
            get {
                return ResourceManager.GetString("Str_SCMorphSpotsList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print morph box labels.
        /// </summary>
        public static string Str_SCPrintMorphBoxLabels {
            get {
                return ResourceManager.GetString("Str_SCPrintMorphBoxLabels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print box labels.
        /// </summary>
        public static string Str_SCPrintBoxLabels {
            get {
                return ResourceManager.GetString("Str_SCPrintBoxLabels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spot patterns.
        /// </summary>
        public static string Str_SCTrailerPatterns {
            get {
                return ResourceManager.GetString("Str_SCTrailerPatterns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delivery.
        /// </summary>
        public static string Str_SCDelivery {
            get {
                return ResourceManager.GetString("Str_SCDelivery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose phonograms list.
        /// </summary>
        public static string Str_SCChoosePhonosList {
            get {
                return ResourceManager.GetString("Str_SCChoosePhonosList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TV spots list.
        /// </summary>
        public static string Str_SCTvsSpotsList {
            get {
                return ResourceManager.GetString("Str_SCTvsSpotsList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contractor report.
        /// </summary>
        public static string Str_SCContractorReport {
            get {
                return ResourceManager.GetString("Str_SCContractorReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Media plan report.
        /// </summary>
        public static string Str_SCMediaplanReport {
            get {
                return ResourceManager.GetString("Str_SCMediaplanReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spots report.
        /// </summary>
        public static string Str_SCSpotsReport {
            get {
                return ResourceManager.GetString("Str_SCSpotsReport", resourceCulture);
            }
        }
    }
}
