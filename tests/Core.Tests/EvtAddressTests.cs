using Solrovan.Events;
using Xunit;

namespace Core.Tests
{
    public class EvtAddressTests
    {
        [Fact]
        public void FullNameSplitsHostAndModule()
        {
            var a = new EvtAddress("/h.a.b");
            Assert.Equal("h", a.Host);
            Assert.Equal("a.b", a.Module);
        }
    }
}
