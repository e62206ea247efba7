// Stand-in for the native host's service settings: the IPropertyWnd extenders of "ServiceSettings"
// (e.g. 014's D3ServiceSettings) are settings pages that keep their values in the host's settings
// themselves; they edit no object of the host's.
using System.Linq;
using Solrovan.Plugins;

namespace Host
{
    public static class HostServiceSettings
    {
        public static void AddPages(PluginHost host)
        {
            IExtenderSet pages;
            if (!host.ExtenderSets.TryGetValue("ServiceSettings", out pages))
                return;
            foreach (var page in pages.OfType<IPropertyWnd>())
                host.Pages.Add(new HostPropertyPage(page.PageId, page));
        }
    }
}
