using System.Linq;
using PodCasts.Settings.Models;
using PodCasts.Settings.ViewModels.Templates;
using Xunit;

namespace Podcasts.Tests
{
    public class EncodingTemplateChoicesTests
    {
        [Fact]
        public void EachResolutionAndBitRateIsOfferedOnce()
        {
            var tab = new VideoEncodingTemplatesTabViewModel(new PodCastsConfig().VideoEncodingTemplates);

            Assert.Equal("0,1,2,3,4,5", string.Join(",", tab.Resolutions.Select(r => (int)r)));
            Assert.Equal("128,192,256,320,384", string.Join(",", tab.AudioBitRates.Select(r => (int)r)));
        }
    }
}
