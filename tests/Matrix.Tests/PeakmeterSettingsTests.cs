using Peakmeter.Converters;
using Xunit;

namespace Matrix.Tests
{
    /// <summary>
    /// 036/039: PeakMeterStereoElementHost copies IndicatorSettings onto the WPF meter and back;
    /// that path (ElementHost, the WPF control and colours, and IndicatorSettings itself, whose
    /// ScaleType is nested in a WPF control) needs WPF, which Mono lacks. What runs without it is
    /// the labels leg: the settings' label text to the meter's double[] and back.
    /// </summary>
    public class PeakmeterSettingsTests
    {
        [Fact]
        public void LabelsGoToTheMeterAndComeBackUnchanged()
        {
            const string labels = "0, -6, -12, -20, -30, -40, -50, -60";   // IndicatorSettings' default
            var converter = new DoubleArrayTypeConverter();

            var onMeter = (double[])converter.ConvertFromString(labels);
            Assert.Equal(new[] { 0.0, -6, -12, -20, -30, -40, -50, -60 }, onMeter);
            Assert.Equal(labels, converter.ConvertToString(onMeter));
        }
    }
}
