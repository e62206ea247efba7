/*
 * Video bit rates whose integer values are the kbps figures written to the renderer's bit-rate
 * argument. Each Description gives the same rate in Mbps, so K2500 (2500 kbps) carries "2.5Mbps".
 * None is 0 and carries "Undefined".
 */
using System.ComponentModel;

namespace PodCasts.Infrastructure.Domain
{
    public enum VideoBitRate
    {
        [Description("Undefined")] None = 0,
        [Description("1Mbps")] K1000 = 1000,
        [Description("1.5Mbps")] K1500 = 1500,
        [Description("2.5Mbps")] K2500 = 2500,
        [Description("4Mbps")] K4000 = 4000,
        [Description("5Mbps")] K5000 = 5000,
        [Description("7.5Mbps")] K7500 = 7500,
        [Description("8Mbps")] K8000 = 8000,
        [Description("12Mbps")] K12000 = 12000,
        [Description("16Mbps")] K16000 = 16000,
        [Description("24Mbps")] K24000 = 24000,
        [Description("40Mbps")] K40000 = 40000,
        [Description("60Mbps")] K60000 = 60000,

        // Names 051 uses
        [Description("1Mbps")] High_1000 = K1000,
        /// <summary>
        /// Every High_ alias equals its K value and repeats its text. Casting to int writes the
        /// same number, and whichever name ToString returns, the description lookup finds matching
        /// text.
        /// </summary>
        [Description("1.5Mbps")] High_1500 = K1500,
        [Description("2.5Mbps")] High_2500 = K2500,
        [Description("4Mbps")] High_4000 = K4000,
        [Description("5Mbps")] High_5000 = K5000,
        [Description("7.5Mbps")] High_7500 = K7500,
        [Description("8Mbps")] High_8000 = K8000,
        [Description("12Mbps")] High_12000 = K12000,
        [Description("16Mbps")] High_16000 = K16000,
        [Description("24Mbps")] High_24000 = K24000,
        [Description("40Mbps")] High_40000 = K40000,
        [Description("60Mbps")] High_60000 = K60000
    }
}
