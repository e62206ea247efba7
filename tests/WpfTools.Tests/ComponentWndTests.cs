using ComponentWnd;
using Solrovan.Plugins;
using WpfHost.Extenders;
using Xunit;

namespace WpfTools.Tests
{
    public class ComponentWndTests
    {
        /// <summary>
        /// The components list disables and enables a licensed component (its Enabled flag) and
        /// shows an unlicensed one as NoLicence, which it does not offer to enable.
        /// </summary>
        [Fact]
        public void ComponentIsDisabledAndEnabledAndUnlicensedOneShowsNoLicence()
        {
            var licensed = new SolrovanComponentInfo(typeof(D3Services), true, 1);
            var item = new PlugCompListItem(licensed, true);
            Assert.Equal(PlugStatus.Enabled, item.Status);
            Assert.False(item.CmdEnable.CanExecute());
            item.CmdDisable.Execute();
            Assert.False(licensed.Enabled);
            Assert.Equal(PlugStatus.NotEnabled, item.Status);
            Assert.True(item.CmdEnable.CanExecute());
            item.CmdEnable.Execute();
            Assert.True(licensed.Enabled);

            var unlicensed = new PlugCompListItem(new SolrovanComponentInfo(typeof(D3ServiceSettings), true, 0), true);
            Assert.Equal(PlugStatus.NoLicence, unlicensed.Status);
            Assert.False(unlicensed.CmdEnable.CanExecute());
        }
    }
}
