using System.ComponentModel;

namespace PodCasts.Infrastructure.Domain
{
    /// <summary>
    /// Values are kilobits per second; K1500 is 1.5 Mbps.
    /// </summary>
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
        [Description("60Mbps")] K60000 = 60000
    }
}
