using storm.controls.planningGrid;
using Xunit;

namespace StormControls.Tests
{
    public class PhonogramIdentifierTests
    {
        [Fact]
        public void LetterIdsRunAToZThenTwoLettersAndParseBack()
        {
            Assert.Equal("A", PhonogramIdentifierHelper.GetIdentifier(true, 1));
            Assert.Equal("Z", PhonogramIdentifierHelper.GetIdentifier(true, 26));
            // Past Z two letters follow, shown with the second in lower case.
            Assert.Equal("Aa", PhonogramIdentifierHelper.GetIdentifier(true, 27));

            int number;
            Assert.True(PhonogramIdentifierHelper.TryParsePhonogramPlanNumber("AA", out number));
            Assert.Equal(27, number);
        }
    }
}
