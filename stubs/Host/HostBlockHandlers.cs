// Stand-in for the native host's block properties dialog, page "block handlers": the
// IPropertyWnd extenders of "BlockHandlerPropertyEditorExtender" are settings pages that edit
// a block handler list (BlockHandlers) whose handlers are the actions of the
// "ScheduleEditorExtender" extenders. The list is kept in memory while the host runs.
using System.Linq;
using D3API.Common.BlockHandler;
using Solrovan.Plugins;

namespace Host
{
    public static class HostBlockHandlers
    {
        public static void AddPages(PluginHost host)
        {
            IExtenderSet pages, handlers;
            if (!host.ExtenderSets.TryGetValue("BlockHandlerPropertyEditorExtender", out pages))
                return;
            host.ExtenderSets.TryGetValue("ScheduleEditorExtender", out handlers);
            var list = new BlockHandlers { AvailableExtenders = handlers };
            foreach (var page in pages.OfType<IPropertyWnd>())
                host.Pages.Add(new HostPropertyPage(page.PageId, page, list));
        }
    }
}
