using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;

namespace MediaPlanner
{
    /// <summary>
    /// Helpers of the planner: the names shown for its enum values, day ranges, the filter that
    /// hides media plans marked ignoreByMediaPlaner, default payment colours.
    /// </summary>
    public static class MediaPlannerUtils
    {
        /// <summary>
        /// Appends the condition to the query when the settings hide ignored media plans, opening
        /// a WHERE clause when addWhere is set and joining with AND otherwise.
        /// </summary>
        public static string AppendIgnoreByMediaPlanerFilter(IMediaPlannerComponent component, string query, bool addWhere = false,
            string condition = "mp_mediaplans.ignoreByMediaPlaner = 0")
        {
            if (!component.Settings.HideIgnoredMediaPlans)
                return query;
            return query + (addWhere ? " WHERE " : " AND ") + condition;
        }

        /// <summary>
        /// Every day from the first date to the last, both included; backwards when the first is
        /// the later one.
        /// </summary>
        public static IEnumerable<DateTime> EachDay(DateTime from, DateTime to)
        {
            int step = from.Date <= to.Date ? 1 : -1;
            for (DateTime day = from.Date; step > 0 ? day <= to.Date : day >= to.Date; day = day.AddDays(step))
                yield return day;
        }

        /// <summary>
        /// The control's children and their children, at any depth.
        /// </summary>
        public static IEnumerable<Control> GetControls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (Control child in GetControls(control))
                    yield return child;
            }
        }

        public static Color GetPaymentTypeDefaultColor(PaymentWay paymentWay)
        {
            switch (paymentWay)
            {
                case PaymentWay.Barter: return Color.Orange;
                case PaymentWay.Promo: return Color.LightGreen;
                case PaymentWay.Agency: return Color.LightBlue;
                case PaymentWay.RegionalSale: return Color.Yellow;
                default: return Color.White;
            }
        }

        public static string PaymentWayToString(PaymentWay paymentWay)
        {
            switch (paymentWay)
            {
                case PaymentWay.Barter: return Resources.Str_Barter;
                case PaymentWay.Promo: return Resources.Str_Promo;
                case PaymentWay.Agency: return Resources.Str_Agency;
                case PaymentWay.DirectSale: return Resources.Str_DirectSale;
                case PaymentWay.RegionalSale: return Resources.Str_RegionalSale;
                default: return paymentWay.ToString();
            }
        }

        public static string MediaPlanStatusToString(MediaPlanStatus status)
        {
            switch (status)
            {
                case MediaPlanStatus.None: return Resources.Str_MediaPlanNoneStatus;
                case MediaPlanStatus.Agreed: return Resources.Str_MediaPlanAgreedStatus;
                case MediaPlanStatus.Reserved: return Resources.Str_MediaPlanReservedStatus;
                case MediaPlanStatus.Approved: return Resources.Str_MediaPlanApprovedStatus;
                case MediaPlanStatus.ToAir: return Resources.Str_MediaPlanToAirStatus;
                case MediaPlanStatus.Blocked: return Resources.Str_MediaPlanBlockedStatus;
                case MediaPlanStatus.Closed: return Resources.Str_MediaPlanClosedStatus;
                default: return status.ToString();
            }
        }

        public static string MediaplanTypeToString(MediaPlanType type)
        {
            switch (type)
            {
                case MediaPlanType.Local: return "Local";
                case MediaPlanType.MultiLocal: return "Multi-local";
                default: return type.ToString();
            }
        }

        public static string PlacementMethodToString(TrailerPlacementMethod placement)
        {
            switch (placement)
            {
                case TrailerPlacementMethod.FirstInBlock: return Resources.Str_FirstInBlock;
                case TrailerPlacementMethod.SecondInBlock: return Resources.Str_SecondInBlock;
                case TrailerPlacementMethod.ThirdInBlock: return Resources.Str_ThirdInBlock;
                case TrailerPlacementMethod.LastInBlock: return Resources.Str_LastInBlock;
                default: return string.Empty;
            }
        }

        public static string GridBlockTypeToString(GridBlockType type)
        {
            switch (type)
            {
                case GridBlockType.Advertisement: return "Advertisement";
                case GridBlockType.News: return "News";
                case GridBlockType.Show: return "Show";
                case GridBlockType.Music: return "Music";
                case GridBlockType.Undefined: return string.Empty;
                default: return type.ToString();
            }
        }

        public static string ConflictToString(Conflicts conflict)
        {
            switch (conflict)
            {
                case Conflicts.AttributeConflict: return "Spots with the same attribute value";
                case Conflicts.VoiceRepeatConflict: return "The same voice repeats";
                case Conflicts.OneClientConflict: return "Spots of one client in the block";
                case Conflicts.TwoSpotsWithFirstPositionInBlock: return "Two spots placed first in the block";
                case Conflicts.TwoSpotsWithSecondPositionInBlock: return "Two spots placed second in the block";
                case Conflicts.SeveralSpotsWithThirdPositionInBlock: return "Several spots placed third in the block";
                case Conflicts.SeveralSpotsWithLastPositionInBlock: return "Several spots placed last in the block";
                case Conflicts.SeveralSpotsInBlock: return "The same spot several times in the block";
                case Conflicts.PhonogramBroadcastNotEqualsToBlockBroadcast: return "The spot's broadcast differs from the block's";
                case Conflicts.PhWithBroadcastInBlockWithoutBroadcast: return "A spot with a broadcast in a block without one";
                case Conflicts.PhWithoutBroadcastInBlockWithBroadcast: return "A spot without a broadcast in a block with one";
                case Conflicts.LengthOverflow: return "The block is overfilled";
                case Conflicts.OutOfPackage: return "The spot was removed from the package";
                case Conflicts.PhonogramFrequencyNotEqualsToChannelDefaultValue: return "The file's sample rate differs from the channel's";
                case Conflicts.PhLabelsExists: return "The file has no labels";
                case Conflicts.PhonogramDurationEqualsZero: return "The file's duration is zero";
                case Conflicts.FilenameAbsent: return "The spot has no file";
                case Conflicts.ProcessFailure: return "The block could not be checked";
                case Conflicts.OverTime: return "The spots run over time";
                case Conflicts.ManyAdvertise: return "Too many spots";
                case Conflicts.UnlinkedTrailer: return "The spot's file is missing";
                case Conflicts.AssignedToZeroPlan: return "The spot has no plan number";
                case Conflicts.InvalidTags: return "The spot's tags are invalid";
                case Conflicts.ShortingInPlan: return "Too few spots in the plan";
                case Conflicts.ShortingInSeason: return "Too few spots in the season";
                case Conflicts.BlockShortage: return "The block is short";
                case Conflicts.BlockTag: return "The block's tag conflicts";
                case Conflicts.Blocking: return "The block is blocked";
                case Conflicts.CommercialMatch: return "Commercials match";
                default: return conflict.ToString();
            }
        }
    }
}
