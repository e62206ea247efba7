/*
 * Assigns a fixed integer code to each kind of action the media planner distinguishes, covering
 * contractors, media plans, bills, payments, spots, versions, schedules, advertising, days and
 * session events. The members after Posting add no new codes: each is a second name bound to one
 * of the codes above, so two names compare equal whenever they share a target.
 */
using System;

namespace MediaPlanner.Utilities
{
    /// <summary>
    /// Codes run from 0 to 63 without gaps and are written out explicitly, so reordering the lines
    /// changes nothing, while changing a number changes the meaning of any integer already held
    /// under it.
    /// </summary>
    [Serializable]
    public enum Actions
    {
        /// <summary>
        /// Zero is default(Actions), so a field or array element that was never assigned reads back
        /// as CustomAction.
        /// </summary>
        CustomAction = 0,

        CreateContractor = 1,
        ChangeContractor = 2,
        DeleteContractor = 3,
        ChangeContractorProperties = 4,
        ChangeManagerOfContractor = 5,

        CreateMediaPlan = 6,
        OpenMediaPlan = 7,
        CloseMediaPlan = 8,
        DeleteMediaplan = 9,
        ChangeStatus = 10,
        ChangeTariffScale = 11,
        ChangeCost = 12,
        ChangeSpotsCount = 13,

        CreateBill = 14,
        ChangeBill = 15,
        DeleteBill = 16,
        ChangeBillNumber = 17,
        ChangeBillDate = 18,
        ChangeBillContractor = 19,
        ChangeBillPayer = 20,
        ChangeMediaPlanBill = 21,
        ChangeBillCost = 22,

        CreatePayment = 23,
        ChangePayment = 24,
        DeletePayment = 25,
        ChangePaymentNumber = 26,
        ChangePaymentDate = 27,
        ChangePaymentCost = 28,
        ChangePaymentBill = 29,

        AddSpot = 30,
        DeleteSpot = 31,
        ChangeSpotStatus = 32,
        ChangeSpotLink = 33,
        ChangeSpotBonusState = 34,
        ChangeSpotDuration = 35,

        ChangeSponsoringProps = 36,
        ChangeDirectInclusionProps = 37,
        SpotsReplaced = 38,
        ChangeDiscount = 39,
        MoveSpot = 40,

        MakeVersion = 41,
        DeleteVersion = 42,

        CopyMediaPlan = 43,
        MoveMediaPlan = 44,

        TransformMediaPlan = 45,
        ExtractScheduleFromMediaPlan = 46,

        EditSchedulesInMediaplan = 47,

        LoginUser = 48,
        ChangeLoggedUser = 49,
        ChangeSpotAttributes = 50,

        OpenAdvertising = 51,
        SaveAdvertising = 52,
        CloseAdvertising = 53,

        OpenDays = 54,
        CloseDays = 55,

        ReleaseCheck = 56,
        RelocatingSpots = 57,

        DebugMessage = 58,

        EditTariffScale = 59,

        Settings = 60,

        MediaplanChange = 61,
        Delete = 62,

        /// <summary>
        /// Highest value in use; the next new action would take 64.
        /// </summary>
        Posting = 63,

        // The names the media planner's windows log under for the actions above.
        Login = LoginUser,
        /// <summary>
        /// ChangeUser and ChangeLoggedUser are both 49. Enum.ToString makes no promise about which
        /// name it returns when several members share a value, so text made from such a value may
        /// show either spelling. Enum.Parse accepts every alias.
        /// </summary>
        ChangeUser = ChangeLoggedUser,
        DeleteCovenantee = DeleteContractor,
        MediaplanDelete = DeleteMediaplan,
        MediaplanChangeStatus = ChangeStatus,
        MEDIAPLAN_CHANGE_STATUS = ChangeStatus,
        MEDIAPLAN_UPDATE = MediaplanChange,
        Update = MediaplanChange,
        ChangeTotalCostWithoutDiscounts = ChangeCost,
        PaymentDelete = DeletePayment,
        /// <summary>
        /// Add, AddSpotToGrid and ADD_SPOT_TO_ADVERTISING_SCHEDULE all equal AddSpot (30). A switch
        /// over Actions can list only one of them, because a second would be a duplicate case
        /// label.
        /// </summary>
        Add = AddSpot,
        AddSpotToGrid = AddSpot,
        ADD_SPOT_TO_ADVERTISING_SCHEDULE = AddSpot,
        RemoveSpotFromGrid = DeleteSpot,
        REMOVE_SPOT_FROM_ADVERTISING_SCHEDULE = DeleteSpot,
        ReplaceTrailers = SpotsReplaced,
        ChangesSpots = SpotsReplaced,
        MoveSpotOnGrid = MoveSpot,
        MOVE_SPOT_IN_ADVERTISING_SCHEDULE = MoveSpot,
        MediaPlanMakeVersion = MakeVersion,
        MediaPlanChangeVersion = DeleteVersion,
        CopyMediaplan = CopyMediaPlan,
        TransformMediaplan = TransformMediaPlan,
        ExtractMediaPlanSchedules = ExtractScheduleFromMediaPlan,
        EditMediaPlanSchedules = EditSchedulesInMediaplan,
        SaveChanges = SaveAdvertising,
        Change_settings = Settings
    }
}
