/*
 * Parses one output entry of a commutator notification into a value struct and fills in fallbacks
 * for missing fields, so the display code always has a name, a source label and a trimmed abnormal
 * text to show. IsAbnormal turns that text into the flag that picks flash calls and colours.
 */
namespace Solrovan.ManagedPlugins.BRIBENOR
{
    using System;
    using Solrovan.Events;

    /// <summary>
    /// Single info struct
    /// </summary>
    public struct OutInfoStruct
    {
        // identifier of destination - index in indicator
        public string Id;

        // display name of destination
        public string Name;

        // source name
        public string SrcName;

        // source user name
        public string SrcUserName;

        // source rtpn
        public UInt32 SrcRtpn;

        // indicator (Mtr) id
        public string Mtr;

        // reserve flag
        public bool Reserve;

        // switch mode
        public string ModeCommutation;

        // reserve mode
        public string ModeReserve;

        public String NodeIp;

        public UInt32 NodeOut;

        // abnormal state
        public string Abnormal;

        public OutInfoStruct(IValueContainer node)
        {
            // Id comes from the "Name" field and the display Name from "UserName", falling back to
            // Id when that is empty.
            Id = Convert.ToString(node.GetValue("Name"));
            Name = Convert.ToString(node.GetValue("UserName"));
            if (string.IsNullOrEmpty(Name))
            {
                Name = Id;
            }

            SrcName = Convert.ToString(node.GetValue("SrcName"));
            SrcUserName = Convert.ToString(node.GetValue("SrcUserName"));
            // A missing value counts as 0; a value that is not an unsigned number throws
            // FormatException.
            SrcRtpn = UInt32.Parse((node.GetValue("SrcRtpn") ?? "0").ToString());
            // Fallback source label, e.g. an empty SrcName with SrcRtpn 0 gives "OFF", and with
            // SrcRtpn 42 gives "RTPN:42".
            if (string.IsNullOrEmpty(SrcName))
            {
                if (0 == SrcRtpn)
                {
                    SrcName = "OFF";
                }
                else
                {
                    SrcName = "RTPN:" + SrcRtpn.ToString();
                }
            }
            if (string.IsNullOrEmpty(SrcUserName))
            {
                SrcUserName = SrcName;
            }

            // True only for the exact text "RES".
            Reserve = Convert.ToString(node.GetValue("Reserve")) == "RES";
            Mtr = Convert.ToString(node.GetValue("mtr_id") ?? "");
            ModeCommutation = Convert.ToString(node.GetValue("SwitchMode") ?? "PRG");
            ModeReserve = Convert.ToString(node.GetValue("ReserveMode") ?? "PRG");

            // Fallback values used when the event omits NodeIp or NodeOut.
            NodeIp = Convert.ToString(node.GetValue("NodeIp") ?? "1.1.1.1");
            NodeOut = UInt32.Parse((node.GetValue("NodeOut") ?? "0").ToString());

            // Line breaks become spaces and the text is trimmed, so whitespace-only text ends up
            // empty and does not count as abnormal.
            Abnormal = Convert.ToString(node.GetValue("Abnormal") ?? "");
            Abnormal = Abnormal.Replace('\n', ' ');
            Abnormal = Abnormal.Replace('\r', ' ');
            Abnormal = Abnormal.Trim();
        }

        /// <summary>
        /// Any non-empty text left after trimming marks the entry abnormal.
        /// </summary>
        public bool IsAbnormal
        {
            get { return !string.IsNullOrEmpty(Abnormal); }
        }
    }
}
