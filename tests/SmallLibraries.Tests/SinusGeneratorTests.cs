using SinusGenerator.Models;
using Xunit;

namespace SmallLibraries.Tests
{
    public class SinusGeneratorTests
    {
        [Fact]
        public void DetectorCloneIsIndependentFullCopy()
        {
            var config = new SinusDetectorConfig { Id = "d1", Enabled = true, Name = "Studio A", Device = "In 1", Frequency = 1000, Level = -18, Writing = true, Quality = 0.9, Logging = true };

            var copy = config.Clone();
            copy.Name = "changed";

            Assert.Equal("Studio A", config.Name);
            Assert.Equal(new object[] { "d1", true, "In 1", 1000, -18.0, true, 0.9, true },
                new object[] { copy.Id, copy.Enabled, copy.Device, copy.Frequency, copy.Level, copy.Writing, copy.Quality, copy.Logging });
        }
    }
}
