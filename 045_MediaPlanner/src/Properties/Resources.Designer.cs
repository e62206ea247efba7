namespace MediaPlanner.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MediaPlanner.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static System.Drawing.Bitmap A {
            get {
                object obj = ResourceManager.GetObject("A", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap add_mp {
            get {
                object obj = ResourceManager.GetObject("add_mp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap add_payment {
            get {
                object obj = ResourceManager.GetObject("add_payment", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap advertisment_ru {
            get {
                object obj = ResourceManager.GetObject("advertisment_ru", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap air_refrence {
            get {
                object obj = ResourceManager.GetObject("air_refrence", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string AlertAddingBlockIsClosed {
            get {
                return ResourceManager.GetString("AlertAddingBlockIsClosed", resourceCulture);
            }
        }
        
        public static string AlertAddingOperationDisallowed {
            get {
                return ResourceManager.GetString("AlertAddingOperationDisallowed", resourceCulture);
            }
        }
        
        public static string AlertAnyBlockOverflow {
            get {
                return ResourceManager.GetString("AlertAnyBlockOverflow", resourceCulture);
            }
        }
        
        public static string AlertAttributeDuplicate {
            get {
                return ResourceManager.GetString("AlertAttributeDuplicate", resourceCulture);
            }
        }
        
        public static string AlertBlockOverflow {
            get {
                return ResourceManager.GetString("AlertBlockOverflow", resourceCulture);
            }
        }
        
        public static string AlertBlocWithoutBroadcastError {
            get {
                return ResourceManager.GetString("AlertBlocWithoutBroadcastError", resourceCulture);
            }
        }
        
        public static string AlertBroadcastNotEqualError {
            get {
                return ResourceManager.GetString("AlertBroadcastNotEqualError", resourceCulture);
            }
        }
        
        public static string AlertCantArrangePhonogram {
            get {
                return ResourceManager.GetString("AlertCantArrangePhonogram", resourceCulture);
            }
        }
        
        public static string AlertCantUpdateSpot {
            get {
                return ResourceManager.GetString("AlertCantUpdateSpot", resourceCulture);
            }
        }
        
        public static string AlertPhWithoutBroadcastError {
            get {
                return ResourceManager.GetString("AlertPhWithoutBroadcastError", resourceCulture);
            }
        }
        
        public static string AlertScheduleNotSelected {
            get {
                return ResourceManager.GetString("AlertScheduleNotSelected", resourceCulture);
            }
        }
        
        public static string AlertSpotCantBeFound2 {
            get {
                return ResourceManager.GetString("AlertSpotCantBeFound2", resourceCulture);
            }
        }
        
        public static string AlertSpotDuplicateError {
            get {
                return ResourceManager.GetString("AlertSpotDuplicateError", resourceCulture);
            }
        }
        
        public static string AlertSpotNotFound {
            get {
                return ResourceManager.GetString("AlertSpotNotFound", resourceCulture);
            }
        }
        
        public static string AlertSpotWasntModified {
            get {
                return ResourceManager.GetString("AlertSpotWasntModified", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap B {
            get {
                object obj = ResourceManager.GetObject("B", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bill_add {
            get {
                object obj = ResourceManager.GetObject("bill_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bill_delete {
            get {
                object obj = ResourceManager.GetObject("bill_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bill_edit {
            get {
                object obj = ResourceManager.GetObject("bill_edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bill_filter {
            get {
                object obj = ResourceManager.GetObject("bill_filter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bill_filter1 {
            get {
                object obj = ResourceManager.GetObject("bill_filter1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bill_report {
            get {
                object obj = ResourceManager.GetObject("bill_report", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap blab_ru {
            get {
                object obj = ResourceManager.GetObject("blab_ru", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap C_0 {
            get {
                object obj = ResourceManager.GetObject("C_0", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap C_1 {
            get {
                object obj = ResourceManager.GetObject("C_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap C_2 {
            get {
                object obj = ResourceManager.GetObject("C_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap C_3 {
            get {
                object obj = ResourceManager.GetObject("C_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap C_4 {
            get {
                object obj = ResourceManager.GetObject("C_4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap D_0 {
            get {
                object obj = ResourceManager.GetObject("D_0", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap D_1 {
            get {
                object obj = ResourceManager.GetObject("D_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap D_10 {
            get {
                object obj = ResourceManager.GetObject("D_10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap D_11 {
            get {
                object obj = ResourceManager.GetObject("D_11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap D_12 {
            get {
                object obj = ResourceManager.GetObject("D_12", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap D_13 {
            get {
                object obj = ResourceManager.GetObject("D_13", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap D_14 {
            get {
                object obj = ResourceManager.GetObject("D_14", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap D_15 {
            get {
                object obj = ResourceManager.GetObject("D_15", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap D_2 {
            get {
                object obj = ResourceManager.GetObject("D_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap D_3 {
            get {
                object obj = ResourceManager.GetObject("D_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap D_4 {
            get {
                object obj = ResourceManager.GetObject("D_4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap D_5 {
            get {
                object obj = ResourceManager.GetObject("D_5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap D_6 {
            get {
                object obj = ResourceManager.GetObject("D_6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap D_7 {
            get {
                object obj = ResourceManager.GetObject("D_7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap D_8 {
            get {
                object obj = ResourceManager.GetObject("D_8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap D_9 {
            get {
                object obj = ResourceManager.GetObject("D_9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap delete_mp {
            get {
                object obj = ResourceManager.GetObject("delete_mp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap edit_mp {
            get {
                object obj = ResourceManager.GetObject("edit_mp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap edit_payment {
            get {
                object obj = ResourceManager.GetObject("edit_payment", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap fast_edit {
            get {
                object obj = ResourceManager.GetObject("fast_edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap filter2 {
            get {
                object obj = ResourceManager.GetObject("filter2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap filter_disabled {
            get {
                object obj = ResourceManager.GetObject("filter_disabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap filter_enabled {
            get {
                object obj = ResourceManager.GetObject("filter_enabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap group_management {
            get {
                object obj = ResourceManager.GetObject("group_management", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap mediaplan_spots {
            get {
                object obj = ResourceManager.GetObject("mediaplan_spots", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap MediaplannerIcon {
            get {
                object obj = ResourceManager.GetObject("MediaplannerIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap mp {
            get {
                object obj = ResourceManager.GetObject("mp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap mp_partial {
            get {
                object obj = ResourceManager.GetObject("mp_partial", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap music_ru {
            get {
                object obj = ResourceManager.GetObject("music_ru", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap news_ru {
            get {
                object obj = ResourceManager.GetObject("news_ru", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string PlanningCategory_Str {
            get {
                return ResourceManager.GetString("PlanningCategory_Str", resourceCulture);
            }
        }
        
        public static string PluginDescription_Str {
            get {
                return ResourceManager.GetString("PluginDescription_Str", resourceCulture);
            }
        }
        
        public static string PluginName_Str {
            get {
                return ResourceManager.GetString("PluginName_Str", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap show_filled_seconds {
            get {
                object obj = ResourceManager.GetObject("show_filled_seconds", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap show_numbers {
            get {
                object obj = ResourceManager.GetObject("show_numbers", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap show_seconds {
            get {
                object obj = ResourceManager.GetObject("show_seconds", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap spot_status {
            get {
                object obj = ResourceManager.GetObject("spot_status", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap spots_filter {
            get {
                object obj = ResourceManager.GetObject("spots_filter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Str_AccountDontRemoveUsedPayments {
            get {
                return ResourceManager.GetString("Str_AccountDontRemoveUsedPayments", resourceCulture);
            }
        }
        
        public static string Str_AccountRemoveConfirmation {
            get {
                return ResourceManager.GetString("Str_AccountRemoveConfirmation", resourceCulture);
            }
        }
        
        public static string Str_Addition {
            get {
                return ResourceManager.GetString("Str_Addition", resourceCulture);
            }
        }
        
        public static string Str_AddSpotBonusPermission {
            get {
                return ResourceManager.GetString("Str_AddSpotBonusPermission", resourceCulture);
            }
        }
        
        public static string Str_AdvertisingMpUnlockErr {
            get {
                return ResourceManager.GetString("Str_AdvertisingMpUnlockErr", resourceCulture);
            }
        }
        
        public static string Str_AdvertsimentTypeExists {
            get {
                return ResourceManager.GetString("Str_AdvertsimentTypeExists", resourceCulture);
            }
        }
        
        public static string Str_Agency {
            get {
                return ResourceManager.GetString("Str_Agency", resourceCulture);
            }
        }
        
        public static string Str_Alert {
            get {
                return ResourceManager.GetString("Str_Alert", resourceCulture);
            }
        }
        
        public static string Str_Amount {
            get {
                return ResourceManager.GetString("Str_Amount", resourceCulture);
            }
        }
        
        public static string Str_AmountDiscount {
            get {
                return ResourceManager.GetString("Str_AmountDiscount", resourceCulture);
            }
        }
        
        public static string Str_AnErrorOccurredWhileParsingTheDecimalValue {
            get {
                return ResourceManager.GetString("Str_AnErrorOccurredWhileParsingTheDecimalValue", resourceCulture);
            }
        }
        
        public static string Str_AnyDay {
            get {
                return ResourceManager.GetString("Str_AnyDay", resourceCulture);
            }
        }
        
        public static string Str_AreYouSureDoReplacement {
            get {
                return ResourceManager.GetString("Str_AreYouSureDoReplacement", resourceCulture);
            }
        }
        
        public static string Str_AttributeConflict {
            get {
                return ResourceManager.GetString("Str_AttributeConflict", resourceCulture);
            }
        }
        
        public static string Str_BadMediaplanPeriod {
            get {
                return ResourceManager.GetString("Str_BadMediaplanPeriod", resourceCulture);
            }
        }
        
        public static string Str_Barter {
            get {
                return ResourceManager.GetString("Str_Barter", resourceCulture);
            }
        }
        
        public static string Str_BlockLoading {
            get {
                return ResourceManager.GetString("Str_BlockLoading", resourceCulture);
            }
        }
        
        public static string Str_BlockNotFound {
            get {
                return ResourceManager.GetString("Str_BlockNotFound", resourceCulture);
            }
        }
        
        public static string Str_BlockWithStartTimeToDateNotFound {
            get {
                return ResourceManager.GetString("Str_BlockWithStartTimeToDateNotFound", resourceCulture);
            }
        }
        
        public static string Str_BonusDiscount {
            get {
                return ResourceManager.GetString("Str_BonusDiscount", resourceCulture);
            }
        }
        
        public static string Str_BonusReleaseStyle {
            get {
                return ResourceManager.GetString("Str_BonusReleaseStyle", resourceCulture);
            }
        }
        
        public static string Str_BothVersion {
            get {
                return ResourceManager.GetString("Str_BothVersion", resourceCulture);
            }
        }
        
        public static string Str_CanNotAddSpotToClosedDay {
            get {
                return ResourceManager.GetString("Str_CanNotAddSpotToClosedDay", resourceCulture);
            }
        }
        
        public static string Str_CannotDeleteCovenanteeWithApiUsers {
            get {
                return ResourceManager.GetString("Str_CannotDeleteCovenanteeWithApiUsers", resourceCulture);
            }
        }
        
        public static string Str_CannotDeleteCovenanteeWithMediaPlans {
            get {
                return ResourceManager.GetString("Str_CannotDeleteCovenanteeWithMediaPlans", resourceCulture);
            }
        }
        
        public static string Str_CanNotRemoveSpotFromClosedDay {
            get {
                return ResourceManager.GetString("Str_CanNotRemoveSpotFromClosedDay", resourceCulture);
            }
        }
        
        public static string Str_CannotSchedulesExtract {
            get {
                return ResourceManager.GetString("Str_CannotSchedulesExtract", resourceCulture);
            }
        }
        
        public static string Str_CantDeletePaymentType {
            get {
                return ResourceManager.GetString("Str_CantDeletePaymentType", resourceCulture);
            }
        }
        
        public static string Str_CantDeleteReport {
            get {
                return ResourceManager.GetString("Str_CantDeleteReport", resourceCulture);
            }
        }
        
        public static string Str_CantOpenSelectedMediaplan {
            get {
                return ResourceManager.GetString("Str_CantOpenSelectedMediaplan", resourceCulture);
            }
        }
        
        public static string Str_CantRenameReport {
            get {
                return ResourceManager.GetString("Str_CantRenameReport", resourceCulture);
            }
        }
        
        public static string Str_ChangeMediaplanSchedules {
            get {
                return ResourceManager.GetString("Str_ChangeMediaplanSchedules", resourceCulture);
            }
        }
        
        public static string Str_CheckingSchedulesInMediaPlans {
            get {
                return ResourceManager.GetString("Str_CheckingSchedulesInMediaPlans", resourceCulture);
            }
        }
        
        public static string Str_CheckMdbMpUpdate {
            get {
                return ResourceManager.GetString("Str_CheckMdbMpUpdate", resourceCulture);
            }
        }
        
        public static string Str_Clear {
            get {
                return ResourceManager.GetString("Str_Clear", resourceCulture);
            }
        }
        
        public static string Str_CommonConflictsCount {
            get {
                return ResourceManager.GetString("Str_CommonConflictsCount", resourceCulture);
            }
        }
        
        public static string Str_Computer {
            get {
                return ResourceManager.GetString("Str_Computer", resourceCulture);
            }
        }
        
        public static string Str_Confirmation {
            get {
                return ResourceManager.GetString("Str_Confirmation", resourceCulture);
            }
        }
        
        public static string Str_ConfirmCopyMediaPlan {
            get {
                return ResourceManager.GetString("Str_ConfirmCopyMediaPlan", resourceCulture);
            }
        }
        
        public static string Str_ConfirmToDeleteSpot_Text {
            get {
                return ResourceManager.GetString("Str_ConfirmToDeleteSpot_Text", resourceCulture);
            }
        }
        
        public static string Str_ConfirmToDeleteSpot_Title {
            get {
                return ResourceManager.GetString("Str_ConfirmToDeleteSpot_Title", resourceCulture);
            }
        }
        
        public static string Str_ConflictsList {
            get {
                return ResourceManager.GetString("Str_ConflictsList", resourceCulture);
            }
        }
        
        public static string Str_Context_CopySpots {
            get {
                return ResourceManager.GetString("Str_Context_CopySpots", resourceCulture);
            }
        }
        
        public static string Str_Context_PasteSpots {
            get {
                return ResourceManager.GetString("Str_Context_PasteSpots", resourceCulture);
            }
        }
        
        public static string Str_Context_PasteSpotsWithAppend {
            get {
                return ResourceManager.GetString("Str_Context_PasteSpotsWithAppend", resourceCulture);
            }
        }
        
        public static string Str_Context_PasteSpotsWithRewrite {
            get {
                return ResourceManager.GetString("Str_Context_PasteSpotsWithRewrite", resourceCulture);
            }
        }
        
        public static string Str_Contractor {
            get {
                return ResourceManager.GetString("Str_Contractor", resourceCulture);
            }
        }
        
        public static string Str_ContractorIsNull {
            get {
                return ResourceManager.GetString("Str_ContractorIsNull", resourceCulture);
            }
        }
        
        public static string Str_CostWithDiscountMustBeAPositiveValue {
            get {
                return ResourceManager.GetString("Str_CostWithDiscountMustBeAPositiveValue", resourceCulture);
            }
        }
        
        public static string Str_CostWithDiscountMustBeLessThanTheCostWithoutDiscount {
            get {
                return ResourceManager.GetString("Str_CostWithDiscountMustBeLessThanTheCostWithoutDiscount", resourceCulture);
            }
        }
        
        public static string Str_CovenanteeDiscount {
            get {
                return ResourceManager.GetString("Str_CovenanteeDiscount", resourceCulture);
            }
        }
        
        public static string Str_CovenanteeDontRemove {
            get {
                return ResourceManager.GetString("Str_CovenanteeDontRemove", resourceCulture);
            }
        }
        
        public static string Str_CovenanteeNotCreated {
            get {
                return ResourceManager.GetString("Str_CovenanteeNotCreated", resourceCulture);
            }
        }
        
        public static string Str_CovenanteeRemoveConfirmation {
            get {
                return ResourceManager.GetString("Str_CovenanteeRemoveConfirmation", resourceCulture);
            }
        }
        
        public static string Str_CreateReportQuestion {
            get {
                return ResourceManager.GetString("Str_CreateReportQuestion", resourceCulture);
            }
        }
        
        public static string Str_DateErrorInCell {
            get {
                return ResourceManager.GetString("Str_DateErrorInCell", resourceCulture);
            }
        }
        
        public static string Str_DateNotFound {
            get {
                return ResourceManager.GetString("Str_DateNotFound", resourceCulture);
            }
        }
        
        public static string Str_DatesOverlap {
            get {
                return ResourceManager.GetString("Str_DatesOverlap", resourceCulture);
            }
        }
        
        public static string Str_DirectSale {
            get {
                return ResourceManager.GetString("Str_DirectSale", resourceCulture);
            }
        }
        
        public static string Str_Discount {
            get {
                return ResourceManager.GetString("Str_Discount", resourceCulture);
            }
        }
        
        public static string Str_DiscountApplyMethod_Auto {
            get {
                return ResourceManager.GetString("Str_DiscountApplyMethod_Auto", resourceCulture);
            }
        }
        
        public static string Str_DiscountApplyMethod_Manual {
            get {
                return ResourceManager.GetString("Str_DiscountApplyMethod_Manual", resourceCulture);
            }
        }
        
        public static string Str_DiscountApplyMethod_NotApply {
            get {
                return ResourceManager.GetString("Str_DiscountApplyMethod_NotApply", resourceCulture);
            }
        }
        
        public static string Str_DiscountMultOperation {
            get {
                return ResourceManager.GetString("Str_DiscountMultOperation", resourceCulture);
            }
        }
        
        public static string Str_DiscountSecondCost {
            get {
                return ResourceManager.GetString("Str_DiscountSecondCost", resourceCulture);
            }
        }
        
        public static string Str_DiscountTotal {
            get {
                return ResourceManager.GetString("Str_DiscountTotal", resourceCulture);
            }
        }
        
        public static string Str_DisplayItem__ClosedDayCellColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem__ClosedDayCellColor", resourceCulture);
            }
        }
        
        public static string Str_DisplayItem_CommaColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem_CommaColor", resourceCulture);
            }
        }
        
        public static string Str_DisplayItem_ConflictColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem_ConflictColor", resourceCulture);
            }
        }
        
        public static string Str_DisplayItem_DisabledCellColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem_DisabledCellColor", resourceCulture);
            }
        }
        
        public static string Str_DisplayItem_EmptyCellColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem_EmptyCellColor", resourceCulture);
            }
        }
        
        public static string Str_DisplayItem_FullCellColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem_FullCellColor", resourceCulture);
            }
        }
        
        public static string Str_DisplayItem_ManagerVersionColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem_ManagerVersionColor", resourceCulture);
            }
        }
        
        public static string Str_DisplayItem_PartialCellColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem_PartialCellColor", resourceCulture);
            }
        }
        
        public static string Str_DisplayItem_TrafficManagerVersionColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem_TrafficManagerVersionColor", resourceCulture);
            }
        }
        
        public static string Str_Duration {
            get {
                return ResourceManager.GetString("Str_Duration", resourceCulture);
            }
        }
        
        public static string Str_Edit {
            get {
                return ResourceManager.GetString("Str_Edit", resourceCulture);
            }
        }
        
        public static string Str_EditError {
            get {
                return ResourceManager.GetString("Str_EditError", resourceCulture);
            }
        }
        
        public static string Str_EditMediaplanName {
            get {
                return ResourceManager.GetString("Str_EditMediaplanName", resourceCulture);
            }
        }
        
        public static string Str_ElementWithIdentifierNotFound {
            get {
                return ResourceManager.GetString("Str_ElementWithIdentifierNotFound", resourceCulture);
            }
        }
        
        public static string Str_ElemNotRemoved {
            get {
                return ResourceManager.GetString("Str_ElemNotRemoved", resourceCulture);
            }
        }
        
        public static string Str_ElemWithNameExists {
            get {
                return ResourceManager.GetString("Str_ElemWithNameExists", resourceCulture);
            }
        }
        
        public static string Str_EmptyDbConnection {
            get {
                return ResourceManager.GetString("Str_EmptyDbConnection", resourceCulture);
            }
        }
        
        public static string Str_EmptyInputValue {
            get {
                return ResourceManager.GetString("Str_EmptyInputValue", resourceCulture);
            }
        }
        
        public static string Str_EmptyOrganizationNameError {
            get {
                return ResourceManager.GetString("Str_EmptyOrganizationNameError", resourceCulture);
            }
        }
        
        public static string Str_EnterValue {
            get {
                return ResourceManager.GetString("Str_EnterValue", resourceCulture);
            }
        }
        
        public static string Str_EqualsMediaPlanName {
            get {
                return ResourceManager.GetString("Str_EqualsMediaPlanName", resourceCulture);
            }
        }
        
        public static string Str_Error {
            get {
                return ResourceManager.GetString("Str_Error", resourceCulture);
            }
        }
        
        public static string Str_Exception_Unhandled {
            get {
                return ResourceManager.GetString("Str_Exception_Unhandled", resourceCulture);
            }
        }
        
        public static string Str_ExceptionHappen {
            get {
                return ResourceManager.GetString("Str_ExceptionHappen", resourceCulture);
            }
        }
        
        public static string Str_ExtendMediaplanPeriodQuestion {
            get {
                return ResourceManager.GetString("Str_ExtendMediaplanPeriodQuestion", resourceCulture);
            }
        }
        
        public static string Str_Extract {
            get {
                return ResourceManager.GetString("Str_Extract", resourceCulture);
            }
        }
        
        public static string Str_ExtractSchedule {
            get {
                return ResourceManager.GetString("Str_ExtractSchedule", resourceCulture);
            }
        }
        
        public static string Str_FederalSchedule {
            get {
                return ResourceManager.GetString("Str_FederalSchedule", resourceCulture);
            }
        }
        
        public static string Str_FederalSpot {
            get {
                return ResourceManager.GetString("Str_FederalSpot", resourceCulture);
            }
        }
        
        public static string Str_FirstCommitedOperations {
            get {
                return ResourceManager.GetString("Str_FirstCommitedOperations", resourceCulture);
            }
        }
        
        public static string Str_FirstInBlock {
            get {
                return ResourceManager.GetString("Str_FirstInBlock", resourceCulture);
            }
        }
        
        public static string Str_FirstInBlockEx {
            get {
                return ResourceManager.GetString("Str_FirstInBlockEx", resourceCulture);
            }
        }
        
        public static string Str_FirstPositionMarkup {
            get {
                return ResourceManager.GetString("Str_FirstPositionMarkup", resourceCulture);
            }
        }
        
        public static string Str_FourthCommitedOperations {
            get {
                return ResourceManager.GetString("Str_FourthCommitedOperations", resourceCulture);
            }
        }
        
        public static string Str_FreePositionDiscount {
            get {
                return ResourceManager.GetString("Str_FreePositionDiscount", resourceCulture);
            }
        }
        
        public static string Str_GeneratingReportDDD {
            get {
                return ResourceManager.GetString("Str_GeneratingReportDDD", resourceCulture);
            }
        }
        
        public static string Str_GridBlock {
            get {
                return ResourceManager.GetString("Str_GridBlock", resourceCulture);
            }
        }
        
        public static string Str_Imported {
            get {
                return ResourceManager.GetString("Str_Imported", resourceCulture);
            }
        }
        
        public static string Str_ImportExcel {
            get {
                return ResourceManager.GetString("Str_ImportExcel", resourceCulture);
            }
        }
        
        public static string Str_IncorrectSpotsState {
            get {
                return ResourceManager.GetString("Str_IncorrectSpotsState", resourceCulture);
            }
        }
        
        public static string Str_IncorrentSpotNumberFormat {
            get {
                return ResourceManager.GetString("Str_IncorrentSpotNumberFormat", resourceCulture);
            }
        }
        
        public static string Str_Information {
            get {
                return ResourceManager.GetString("Str_Information", resourceCulture);
            }
        }
        
        public static string Str_InvalidInputValue {
            get {
                return ResourceManager.GetString("Str_InvalidInputValue", resourceCulture);
            }
        }
        
        public static string Str_InvalidRangeToAdjustTheDiscountForVolume {
            get {
                return ResourceManager.GetString("Str_InvalidRangeToAdjustTheDiscountForVolume", resourceCulture);
            }
        }
        
        public static string Str_LastInBlock {
            get {
                return ResourceManager.GetString("Str_LastInBlock", resourceCulture);
            }
        }
        
        public static string Str_LastInBlockEx {
            get {
                return ResourceManager.GetString("Str_LastInBlockEx", resourceCulture);
            }
        }
        
        public static string Str_LastPositionMarkup {
            get {
                return ResourceManager.GetString("Str_LastPositionMarkup", resourceCulture);
            }
        }
        
        public static string Str_LocalSpot {
            get {
                return ResourceManager.GetString("Str_LocalSpot", resourceCulture);
            }
        }
        
        public static string Str_Manager {
            get {
                return ResourceManager.GetString("Str_Manager", resourceCulture);
            }
        }
        
        public static string Str_ManagerVersion {
            get {
                return ResourceManager.GetString("Str_ManagerVersion", resourceCulture);
            }
        }
        
        public static string Str_Margin {
            get {
                return ResourceManager.GetString("Str_Margin", resourceCulture);
            }
        }
        
        public static string Str_MaxSpotBonusedOverMax {
            get {
                return ResourceManager.GetString("Str_MaxSpotBonusedOverMax", resourceCulture);
            }
        }
        
        public static string Str_MB_AskToOpenTheOpenedMediaplan {
            get {
                return ResourceManager.GetString("Str_MB_AskToOpenTheOpenedMediaplan", resourceCulture);
            }
        }
        
        public static string Str_MediaPlan {
            get {
                return ResourceManager.GetString("Str_MediaPlan", resourceCulture);
            }
        }
        
        public static string Str_MediaPlanAgreedStatus {
            get {
                return ResourceManager.GetString("Str_MediaPlanAgreedStatus", resourceCulture);
            }
        }
        
        public static string Str_MediaPlanApprovedStatus {
            get {
                return ResourceManager.GetString("Str_MediaPlanApprovedStatus", resourceCulture);
            }
        }
        
        public static string Str_MediaPlanBlockedStatus {
            get {
                return ResourceManager.GetString("Str_MediaPlanBlockedStatus", resourceCulture);
            }
        }
        
        public static string Str_MediaPlanClosedStatus {
            get {
                return ResourceManager.GetString("Str_MediaPlanClosedStatus", resourceCulture);
            }
        }
        
        public static string Str_MediaPlanDontRemoveUsedAccounts {
            get {
                return ResourceManager.GetString("Str_MediaPlanDontRemoveUsedAccounts", resourceCulture);
            }
        }
        
        public static string Str_MediaplanIsNotSelected {
            get {
                return ResourceManager.GetString("Str_MediaplanIsNotSelected", resourceCulture);
            }
        }
        
        public static string Str_MediaplanNameRequired {
            get {
                return ResourceManager.GetString("Str_MediaplanNameRequired", resourceCulture);
            }
        }
        
        public static string Str_MediaPlanNoneStatus {
            get {
                return ResourceManager.GetString("Str_MediaPlanNoneStatus", resourceCulture);
            }
        }
        
        public static string Str_MediaplanPropertiesEdit {
            get {
                return ResourceManager.GetString("Str_MediaplanPropertiesEdit", resourceCulture);
            }
        }
        
        public static string Str_MediaPlanRemoveConfirmation {
            get {
                return ResourceManager.GetString("Str_MediaPlanRemoveConfirmation", resourceCulture);
            }
        }
        
        public static string Str_MediaPlanReservedStatus {
            get {
                return ResourceManager.GetString("Str_MediaPlanReservedStatus", resourceCulture);
            }
        }
        
        public static string Str_MediaPlanSpotsInTimeStateStyle {
            get {
                return ResourceManager.GetString("Str_MediaPlanSpotsInTimeStateStyle", resourceCulture);
            }
        }
        
        public static string Str_MediaPlanTitle {
            get {
                return ResourceManager.GetString("Str_MediaPlanTitle", resourceCulture);
            }
        }
        
        public static string Str_MediaPlanToAirStatus {
            get {
                return ResourceManager.GetString("Str_MediaPlanToAirStatus", resourceCulture);
            }
        }
        
        public static string Str_MoveMediaPlanWarning {
            get {
                return ResourceManager.GetString("Str_MoveMediaPlanWarning", resourceCulture);
            }
        }
        
        public static string Str_MpCloseWithoutSave {
            get {
                return ResourceManager.GetString("Str_MpCloseWithoutSave", resourceCulture);
            }
        }
        
        public static string Str_MpOnlyForReading {
            get {
                return ResourceManager.GetString("Str_MpOnlyForReading", resourceCulture);
            }
        }
        
        public static string Str_MultiLocalCantSpotAdded {
            get {
                return ResourceManager.GetString("Str_MultiLocalCantSpotAdded", resourceCulture);
            }
        }
        
        public static string Str_MultilocalSpotDoesNotExist {
            get {
                return ResourceManager.GetString("Str_MultilocalSpotDoesNotExist", resourceCulture);
            }
        }
        
        public static string Str_MultipleOneToOne {
            get {
                return ResourceManager.GetString("Str_MultipleOneToOne", resourceCulture);
            }
        }
        
        public static string Str_Multiplication {
            get {
                return ResourceManager.GetString("Str_Multiplication", resourceCulture);
            }
        }
        
        public static string Str_Name {
            get {
                return ResourceManager.GetString("Str_Name", resourceCulture);
            }
        }
        
        public static string Str_NetworkNotSelected {
            get {
                return ResourceManager.GetString("Str_NetworkNotSelected", resourceCulture);
            }
        }
        
        public static string Str_NetworkRequired {
            get {
                return ResourceManager.GetString("Str_NetworkRequired", resourceCulture);
            }
        }
        
        public static string Str_No {
            get {
                return ResourceManager.GetString("Str_No", resourceCulture);
            }
        }
        
        public static string Str_NoAvailableSchedules {
            get {
                return ResourceManager.GetString("Str_NoAvailableSchedules", resourceCulture);
            }
        }
        
        public static string Str_NoPermission {
            get {
                return ResourceManager.GetString("Str_NoPermission", resourceCulture);
            }
        }
        
        public static string Str_NoTariffScales {
            get {
                return ResourceManager.GetString("Str_NoTariffScales", resourceCulture);
            }
        }
        
        public static string Str_NotImportedConflict {
            get {
                return ResourceManager.GetString("Str_NotImportedConflict", resourceCulture);
            }
        }
        
        public static string Str_NotImportedNotFound {
            get {
                return ResourceManager.GetString("Str_NotImportedNotFound", resourceCulture);
            }
        }
        
        public static string Str_NotReleasedTrailerStyle {
            get {
                return ResourceManager.GetString("Str_NotReleasedTrailerStyle", resourceCulture);
            }
        }
        
        public static string Str_NotSchedules {
            get {
                return ResourceManager.GetString("Str_NotSchedules", resourceCulture);
            }
        }
        
        public static string Str_NotUsers {
            get {
                return ResourceManager.GetString("Str_NotUsers", resourceCulture);
            }
        }
        
        public static string Str_OnCloseDayOpenedMediaPlansNotification {
            get {
                return ResourceManager.GetString("Str_OnCloseDayOpenedMediaPlansNotification", resourceCulture);
            }
        }
        
        public static string Str_OneSecondCost {
            get {
                return ResourceManager.GetString("Str_OneSecondCost", resourceCulture);
            }
        }
        
        public static string Str_OneToAll {
            get {
                return ResourceManager.GetString("Str_OneToAll", resourceCulture);
            }
        }
        
        public static string Str_OneToOneWithRotation {
            get {
                return ResourceManager.GetString("Str_OneToOneWithRotation", resourceCulture);
            }
        }
        
        public static string Str_OnlyForReading {
            get {
                return ResourceManager.GetString("Str_OnlyForReading", resourceCulture);
            }
        }
        
        public static string Str_OperationCantComplete {
            get {
                return ResourceManager.GetString("Str_OperationCantComplete", resourceCulture);
            }
        }
        
        public static string Str_PathIsNotExist {
            get {
                return ResourceManager.GetString("Str_PathIsNotExist", resourceCulture);
            }
        }
        
        public static string Str_PaymentRemoveConfirmation {
            get {
                return ResourceManager.GetString("Str_PaymentRemoveConfirmation", resourceCulture);
            }
        }
        
        public static string Str_PaymentTypeDeleteQuest {
            get {
                return ResourceManager.GetString("Str_PaymentTypeDeleteQuest", resourceCulture);
            }
        }
        
        public static string Str_PhItemName {
            get {
                return ResourceManager.GetString("Str_PhItemName", resourceCulture);
            }
        }
        
        public static string Str_PhonogramDeleted {
            get {
                return ResourceManager.GetString("Str_PhonogramDeleted", resourceCulture);
            }
        }
        
        public static string Str_PhonogramIsInUse {
            get {
                return ResourceManager.GetString("Str_PhonogramIsInUse", resourceCulture);
            }
        }
        
        public static string Str_PhonogramIsInUseDontChangeNumber {
            get {
                return ResourceManager.GetString("Str_PhonogramIsInUseDontChangeNumber", resourceCulture);
            }
        }
        
        public static string Str_PhonogramRemoveConfirmation {
            get {
                return ResourceManager.GetString("Str_PhonogramRemoveConfirmation", resourceCulture);
            }
        }
        
        public static string Str_Phonograms {
            get {
                return ResourceManager.GetString("Str_Phonograms", resourceCulture);
            }
        }
        
        public static string Str_PhonogramType_BlockShow {
            get {
                return ResourceManager.GetString("Str_PhonogramType_BlockShow", resourceCulture);
            }
        }
        
        public static string Str_PhonogramType_DirectInclusion {
            get {
                return ResourceManager.GetString("Str_PhonogramType_DirectInclusion", resourceCulture);
            }
        }
        
        public static string Str_PhonogramType_Sponsoring {
            get {
                return ResourceManager.GetString("Str_PhonogramType_Sponsoring", resourceCulture);
            }
        }
        
        public static string Str_PluginName {
            get {
                return ResourceManager.GetString("Str_PluginName", resourceCulture);
            }
        }
        
        public static string Str_ProgressDone {
            get {
                return ResourceManager.GetString("Str_ProgressDone", resourceCulture);
            }
        }
        
        public static string Str_Promo {
            get {
                return ResourceManager.GetString("Str_Promo", resourceCulture);
            }
        }
        
        public static string Str_RegionalSale {
            get {
                return ResourceManager.GetString("Str_RegionalSale", resourceCulture);
            }
        }
        
        public static string Str_ReleasedCount {
            get {
                return ResourceManager.GetString("Str_ReleasedCount", resourceCulture);
            }
        }
        
        public static string Str_ReleasedTrailerStyle {
            get {
                return ResourceManager.GetString("Str_ReleasedTrailerStyle", resourceCulture);
            }
        }
        
        public static string Str_RelocatingSpots {
            get {
                return ResourceManager.GetString("Str_RelocatingSpots", resourceCulture);
            }
        }
        
        public static string Str_Report_CovenanteeBalance {
            get {
                return ResourceManager.GetString("Str_Report_CovenanteeBalance", resourceCulture);
            }
        }
        
        public static string Str_Report_MediaPlan {
            get {
                return ResourceManager.GetString("Str_Report_MediaPlan", resourceCulture);
            }
        }
        
        public static string Str_Report_MediaPlanAirCertificate {
            get {
                return ResourceManager.GetString("Str_Report_MediaPlanAirCertificate", resourceCulture);
            }
        }
        
        public static string Str_Report_OrdersForPeriod {
            get {
                return ResourceManager.GetString("Str_Report_OrdersForPeriod", resourceCulture);
            }
        }
        
        public static string Str_Report_PlaceForPeriod {
            get {
                return ResourceManager.GetString("Str_Report_PlaceForPeriod", resourceCulture);
            }
        }
        
        public static string Str_Report_PlaylistForPeriod {
            get {
                return ResourceManager.GetString("Str_Report_PlaylistForPeriod", resourceCulture);
            }
        }
        
        public static string Str_Report_RequestOnAccount {
            get {
                return ResourceManager.GetString("Str_Report_RequestOnAccount", resourceCulture);
            }
        }
        
        public static string Str_Report_Schedule {
            get {
                return ResourceManager.GetString("Str_Report_Schedule", resourceCulture);
            }
        }
        
        public static string Str_Report_Technical {
            get {
                return ResourceManager.GetString("Str_Report_Technical", resourceCulture);
            }
        }
        
        public static string Str_ReportCreateError {
            get {
                return ResourceManager.GetString("Str_ReportCreateError", resourceCulture);
            }
        }
        
        public static string Str_ReportWithNameExists {
            get {
                return ResourceManager.GetString("Str_ReportWithNameExists", resourceCulture);
            }
        }
        
        public static string Str_ResetDiscount {
            get {
                return ResourceManager.GetString("Str_ResetDiscount", resourceCulture);
            }
        }
        
        public static string Str_ResourceNotFound {
            get {
                return ResourceManager.GetString("Str_ResourceNotFound", resourceCulture);
            }
        }
        
        public static string Str_SaveChangesText {
            get {
                return ResourceManager.GetString("Str_SaveChangesText", resourceCulture);
            }
        }
        
        public static string Str_SaveChangesTitle {
            get {
                return ResourceManager.GetString("Str_SaveChangesTitle", resourceCulture);
            }
        }
        
        public static string Str_SaveDataChangesQuestion {
            get {
                return ResourceManager.GetString("Str_SaveDataChangesQuestion", resourceCulture);
            }
        }
        
        public static string Str_Schedule {
            get {
                return ResourceManager.GetString("Str_Schedule", resourceCulture);
            }
        }
        
        public static string Str_ScheduleIsNull {
            get {
                return ResourceManager.GetString("Str_ScheduleIsNull", resourceCulture);
            }
        }
        
        public static string Str_ScheduleWasNotAdded {
            get {
                return ResourceManager.GetString("Str_ScheduleWasNotAdded", resourceCulture);
            }
        }
        
        public static string Str_SeasonDiscount {
            get {
                return ResourceManager.GetString("Str_SeasonDiscount", resourceCulture);
            }
        }
        
        public static string Str_SecondCommitedOperations {
            get {
                return ResourceManager.GetString("Str_SecondCommitedOperations", resourceCulture);
            }
        }
        
        public static string Str_SecondInBlock {
            get {
                return ResourceManager.GetString("Str_SecondInBlock", resourceCulture);
            }
        }
        
        public static string Str_SecondInBlockEx {
            get {
                return ResourceManager.GetString("Str_SecondInBlockEx", resourceCulture);
            }
        }
        
        public static string Str_SecondPositionMarkup {
            get {
                return ResourceManager.GetString("Str_SecondPositionMarkup", resourceCulture);
            }
        }
        
        public static string Str_SecondsIdentifier {
            get {
                return ResourceManager.GetString("Str_SecondsIdentifier", resourceCulture);
            }
        }
        
        public static string Str_SelectCovenantee {
            get {
                return ResourceManager.GetString("Str_SelectCovenantee", resourceCulture);
            }
        }
        
        public static string Str_SelectValue {
            get {
                return ResourceManager.GetString("Str_SelectValue", resourceCulture);
            }
        }
        
        public static string Str_SetDiscount {
            get {
                return ResourceManager.GetString("Str_SetDiscount", resourceCulture);
            }
        }
        
        public static string Str_SetPhonogramNotReleased {
            get {
                return ResourceManager.GetString("Str_SetPhonogramNotReleased", resourceCulture);
            }
        }
        
        public static string Str_SetPhonogramReleased {
            get {
                return ResourceManager.GetString("Str_SetPhonogramReleased", resourceCulture);
            }
        }
        
        public static string Str_SheetToImportData {
            get {
                return ResourceManager.GetString("Str_SheetToImportData", resourceCulture);
            }
        }
        
        public static string Str_ShowWithMediaplan {
            get {
                return ResourceManager.GetString("Str_ShowWithMediaplan", resourceCulture);
            }
        }
        
        public static string Str_ShowWithoutMediaplan {
            get {
                return ResourceManager.GetString("Str_ShowWithoutMediaplan", resourceCulture);
            }
        }
        
        public static string Str_Spot {
            get {
                return ResourceManager.GetString("Str_Spot", resourceCulture);
            }
        }
        
        public static string Str_SpotAdditionError {
            get {
                return ResourceManager.GetString("Str_SpotAdditionError", resourceCulture);
            }
        }
        
        public static string Str_SpotDoesNotExist {
            get {
                return ResourceManager.GetString("Str_SpotDoesNotExist", resourceCulture);
            }
        }
        
        public static string Str_SpotDoesNotRemove {
            get {
                return ResourceManager.GetString("Str_SpotDoesNotRemove", resourceCulture);
            }
        }
        
        public static string Str_SpotDoesNotRemoveBecauseLocked {
            get {
                return ResourceManager.GetString("Str_SpotDoesNotRemoveBecauseLocked", resourceCulture);
            }
        }
        
        public static string Str_SpotNotExist {
            get {
                return ResourceManager.GetString("Str_SpotNotExist", resourceCulture);
            }
        }
        
        public static string Str_SpotPositioning {
            get {
                return ResourceManager.GetString("Str_SpotPositioning", resourceCulture);
            }
        }
        
        public static string Str_SpotsWithSamePositions2 {
            get {
                return ResourceManager.GetString("Str_SpotsWithSamePositions2", resourceCulture);
            }
        }
        
        public static string Str_SpotTooltipTitle {
            get {
                return ResourceManager.GetString("Str_SpotTooltipTitle", resourceCulture);
            }
        }
        
        public static string Str_SpotTypeUsed {
            get {
                return ResourceManager.GetString("Str_SpotTypeUsed", resourceCulture);
            }
        }
        
        public static string Str_SpotTypeUsedInBaseCosts {
            get {
                return ResourceManager.GetString("Str_SpotTypeUsedInBaseCosts", resourceCulture);
            }
        }
        
        public static string Str_SpotTypeWithNameExists {
            get {
                return ResourceManager.GetString("Str_SpotTypeWithNameExists", resourceCulture);
            }
        }
        
        public static string Str_StatusChangeConfirmation {
            get {
                return ResourceManager.GetString("Str_StatusChangeConfirmation", resourceCulture);
            }
        }
        
        public static string Str_TafirrTypeBySeconds {
            get {
                return ResourceManager.GetString("Str_TafirrTypeBySeconds", resourceCulture);
            }
        }
        
        public static string Str_TafirrTypeBySpot {
            get {
                return ResourceManager.GetString("Str_TafirrTypeBySpot", resourceCulture);
            }
        }
        
        public static string Str_TafirrTypeBySteps {
            get {
                return ResourceManager.GetString("Str_TafirrTypeBySteps", resourceCulture);
            }
        }
        
        public static string Str_TagsWithinConflict {
            get {
                return ResourceManager.GetString("Str_TagsWithinConflict", resourceCulture);
            }
        }
        
        public static string Str_TagsWithoutConflict {
            get {
                return ResourceManager.GetString("Str_TagsWithoutConflict", resourceCulture);
            }
        }
        
        public static string Str_TariffScaleAbbr {
            get {
                return ResourceManager.GetString("Str_TariffScaleAbbr", resourceCulture);
            }
        }
        
        public static string Str_TariffScaleForm_RemoveOtherDayMenuItem {
            get {
                return ResourceManager.GetString("Str_TariffScaleForm_RemoveOtherDayMenuItem", resourceCulture);
            }
        }
        
        public static string Str_TariffScaleForm_SelectOtherDayMenuItem {
            get {
                return ResourceManager.GetString("Str_TariffScaleForm_SelectOtherDayMenuItem", resourceCulture);
            }
        }
        
        public static string Str_TariffScaleRequired {
            get {
                return ResourceManager.GetString("Str_TariffScaleRequired", resourceCulture);
            }
        }
        
        public static string Str_TarificationType_PerSecond {
            get {
                return ResourceManager.GetString("Str_TarificationType_PerSecond", resourceCulture);
            }
        }
        
        public static string Str_TarificationType_PerShow {
            get {
                return ResourceManager.GetString("Str_TarificationType_PerShow", resourceCulture);
            }
        }
        
        public static string Str_TarificationType_PerStep {
            get {
                return ResourceManager.GetString("Str_TarificationType_PerStep", resourceCulture);
            }
        }
        
        public static string Str_TextItemName {
            get {
                return ResourceManager.GetString("Str_TextItemName", resourceCulture);
            }
        }
        
        public static string Str_ThirdCommitedOperations {
            get {
                return ResourceManager.GetString("Str_ThirdCommitedOperations", resourceCulture);
            }
        }
        
        public static string Str_ThirdInBlock {
            get {
                return ResourceManager.GetString("Str_ThirdInBlock", resourceCulture);
            }
        }
        
        public static string Str_ThirdInBlockEx {
            get {
                return ResourceManager.GetString("Str_ThirdInBlockEx", resourceCulture);
            }
        }
        
        public static string Str_ThirdPositionMarkup {
            get {
                return ResourceManager.GetString("Str_ThirdPositionMarkup", resourceCulture);
            }
        }
        
        public static string Str_TimeDate {
            get {
                return ResourceManager.GetString("Str_TimeDate", resourceCulture);
            }
        }
        
        public static string Str_Today {
            get {
                return ResourceManager.GetString("Str_Today", resourceCulture);
            }
        }
        
        public static string Str_Total {
            get {
                return ResourceManager.GetString("Str_Total", resourceCulture);
            }
        }
        
        public static string Str_TotalDiscountOverflowWarning {
            get {
                return ResourceManager.GetString("Str_TotalDiscountOverflowWarning", resourceCulture);
            }
        }
        
        public static string Str_TotalNumberOfElements {
            get {
                return ResourceManager.GetString("Str_TotalNumberOfElements", resourceCulture);
            }
        }
        
        public static string Str_TotalWithoutVAT {
            get {
                return ResourceManager.GetString("Str_TotalWithoutVAT", resourceCulture);
            }
        }
        
        public static string Str_TotalWithVAT {
            get {
                return ResourceManager.GetString("Str_TotalWithVAT", resourceCulture);
            }
        }
        
        public static string Str_TrafficManagerVersion {
            get {
                return ResourceManager.GetString("Str_TrafficManagerVersion", resourceCulture);
            }
        }
        
        public static string Str_TrailerNotAddMediaplanBlocked {
            get {
                return ResourceManager.GetString("Str_TrailerNotAddMediaplanBlocked", resourceCulture);
            }
        }
        
        public static string Str_TrailersDuration {
            get {
                return ResourceManager.GetString("Str_TrailersDuration", resourceCulture);
            }
        }
        
        public static string Str_Transform {
            get {
                return ResourceManager.GetString("Str_Transform", resourceCulture);
            }
        }
        
        public static string Str_TransformationError {
            get {
                return ResourceManager.GetString("Str_TransformationError", resourceCulture);
            }
        }
        
        public static string Str_TransformQuestion {
            get {
                return ResourceManager.GetString("Str_TransformQuestion", resourceCulture);
            }
        }
        
        public static string Str_TransformTitle {
            get {
                return ResourceManager.GetString("Str_TransformTitle", resourceCulture);
            }
        }
        
        public static string Str_TranslationCount {
            get {
                return ResourceManager.GetString("Str_TranslationCount", resourceCulture);
            }
        }
        
        public static string Str_TranslationPrice {
            get {
                return ResourceManager.GetString("Str_TranslationPrice", resourceCulture);
            }
        }
        
        public static string Str_UpdateHorizontalGridQuestion {
            get {
                return ResourceManager.GetString("Str_UpdateHorizontalGridQuestion", resourceCulture);
            }
        }
        
        public static string Str_UsedDiscounts {
            get {
                return ResourceManager.GetString("Str_UsedDiscounts", resourceCulture);
            }
        }
        
        public static string Str_VAT {
            get {
                return ResourceManager.GetString("Str_VAT", resourceCulture);
            }
        }
        
        public static string Str_VersionDeleteWarning {
            get {
                return ResourceManager.GetString("Str_VersionDeleteWarning", resourceCulture);
            }
        }
        
        public static string Str_VerticalConflict {
            get {
                return ResourceManager.GetString("Str_VerticalConflict", resourceCulture);
            }
        }
        
        public static string Str_VG_AdvertScheduleOn {
            get {
                return ResourceManager.GetString("Str_VG_AdvertScheduleOn", resourceCulture);
            }
        }
        
        public static string Str_VG_BlockTime {
            get {
                return ResourceManager.GetString("Str_VG_BlockTime", resourceCulture);
            }
        }
        
        public static string Str_VG_Bonus {
            get {
                return ResourceManager.GetString("Str_VG_Bonus", resourceCulture);
            }
        }
        
        public static string Str_VG_ColumnSort {
            get {
                return ResourceManager.GetString("Str_VG_ColumnSort", resourceCulture);
            }
        }
        
        public static string Str_VG_Conflicts {
            get {
                return ResourceManager.GetString("Str_VG_Conflicts", resourceCulture);
            }
        }
        
        public static string Str_VG_Description {
            get {
                return ResourceManager.GetString("Str_VG_Description", resourceCulture);
            }
        }
        
        public static string Str_VG_Duration {
            get {
                return ResourceManager.GetString("Str_VG_Duration", resourceCulture);
            }
        }
        
        public static string Str_VG_Exit {
            get {
                return ResourceManager.GetString("Str_VG_Exit", resourceCulture);
            }
        }
        
        public static string Str_VG_ExitDate {
            get {
                return ResourceManager.GetString("Str_VG_ExitDate", resourceCulture);
            }
        }
        
        public static string Str_VG_Line {
            get {
                return ResourceManager.GetString("Str_VG_Line", resourceCulture);
            }
        }
        
        public static string Str_VG_Mediaplan {
            get {
                return ResourceManager.GetString("Str_VG_Mediaplan", resourceCulture);
            }
        }
        
        public static string Str_VG_Name {
            get {
                return ResourceManager.GetString("Str_VG_Name", resourceCulture);
            }
        }
        
        public static string Str_VG_Number {
            get {
                return ResourceManager.GetString("Str_VG_Number", resourceCulture);
            }
        }
        
        public static string Str_VG_PaymentType {
            get {
                return ResourceManager.GetString("Str_VG_PaymentType", resourceCulture);
            }
        }
        
        public static string Str_VG_PaymentWay {
            get {
                return ResourceManager.GetString("Str_VG_PaymentWay", resourceCulture);
            }
        }
        
        public static string Str_VG_Positioning {
            get {
                return ResourceManager.GetString("Str_VG_Positioning", resourceCulture);
            }
        }
        
        public static string Str_VG_Status {
            get {
                return ResourceManager.GetString("Str_VG_Status", resourceCulture);
            }
        }
        
        public static string Str_VG_Text {
            get {
                return ResourceManager.GetString("Str_VG_Text", resourceCulture);
            }
        }
        
        public static string Str_VG_Title1 {
            get {
                return ResourceManager.GetString("Str_VG_Title1", resourceCulture);
            }
        }
        
        public static string Str_VG_Title2 {
            get {
                return ResourceManager.GetString("Str_VG_Title2", resourceCulture);
            }
        }
        
        public static string Str_VG_Title3 {
            get {
                return ResourceManager.GetString("Str_VG_Title3", resourceCulture);
            }
        }
        
        public static string Str_VG_Type {
            get {
                return ResourceManager.GetString("Str_VG_Type", resourceCulture);
            }
        }
        
        public static string Str_VG_Voice {
            get {
                return ResourceManager.GetString("Str_VG_Voice", resourceCulture);
            }
        }
        
        public static string Str_ViewMode {
            get {
                return ResourceManager.GetString("Str_ViewMode", resourceCulture);
            }
        }
        
        public static string Str_Warning {
            get {
                return ResourceManager.GetString("Str_Warning", resourceCulture);
            }
        }
        
        public static string Str_Weekend {
            get {
                return ResourceManager.GetString("Str_Weekend", resourceCulture);
            }
        }
        
        public static string Str_WeekendStyle {
            get {
                return ResourceManager.GetString("Str_WeekendStyle", resourceCulture);
            }
        }
        
        public static string Str_WorkDay {
            get {
                return ResourceManager.GetString("Str_WorkDay", resourceCulture);
            }
        }
        
        public static string Str_Yes {
            get {
                return ResourceManager.GetString("Str_Yes", resourceCulture);
            }
        }
        
        public static string url_Mediaplaner_help {
            get {
                return ResourceManager.GetString("url_Mediaplaner_help", resourceCulture);
            }
        }
        
        public static string ViewIntervalType_Custom {
            get {
                return ResourceManager.GetString("ViewIntervalType_Custom", resourceCulture);
            }
        }
        
        public static string ViewIntervalType_Mediaplan {
            get {
                return ResourceManager.GetString("ViewIntervalType_Mediaplan", resourceCulture);
            }
        }
        
        public static string ViewIntervalType_Week1 {
            get {
                return ResourceManager.GetString("ViewIntervalType_Week1", resourceCulture);
            }
        }
        
        public static string ViewIntervalType_Week2 {
            get {
                return ResourceManager.GetString("ViewIntervalType_Week2", resourceCulture);
            }
        }
        
        public static string ViewIntervalType_Week4 {
            get {
                return ResourceManager.GetString("ViewIntervalType_Week4", resourceCulture);
            }
        }
    }
}
