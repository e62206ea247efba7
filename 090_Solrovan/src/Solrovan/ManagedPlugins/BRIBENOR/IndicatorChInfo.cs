namespace Solrovan.ManagedPlugins.BRIBENOR
{
    using Solrovan.Events;

    /// <summary>
    /// Holds the parsed channel state and picks display colours. The colours are static, so config
    /// changes affect every channel.
    /// </summary>
    public class IndicatorChInfo
    {
        /// <summary>
        /// Normal background color
        /// </summary>
        public static string NormalBk = "null";

        /// <summary>
        /// Reserve background color
        /// </summary>
        public static string ReserveBk = "0xFF0000";

        /// <summary>
        /// Abnormal background color
        /// </summary>
        public static string AbnormalBk = "0xFF0000";

        /// <summary>
        /// Normal text color
        /// </summary>
        public static string NormalText = "0xFFFFFF";

        /// <summary>
        /// Reserve text color
        /// </summary>
        public static string ReserveText = "0x0";

        /// <summary>
        /// Abnormal text color
        /// </summary>
        public static string AbnormalText = "0xFFFFFF";

        public OutInfoStruct State;         // our infopanel state

        public IndicatorChInfo(IValueContainer node)
        {
            State = new OutInfoStruct(node);
        }

        /// <summary>
        /// Abnormal takes priority over reserve, and reserve over normal, for both the background
        /// and text colours.
        /// </summary>
        public string GetChannelBkColor()
        {
            if (State.IsAbnormal) return AbnormalBk;
            if (State.Reserve) return ReserveBk;
            return NormalBk;
        }

        public string GetChannelTextColor()
        {
            if (State.IsAbnormal) return AbnormalText;
            if (State.Reserve) return ReserveText;
            return NormalText;
        }
    }
}
