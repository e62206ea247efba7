// Stand-in for the native host's menus: the main menu asks its extenders for the actions of
// each of its sub-menus by name ("Service", "Extenders"); other extension points ask with no
// target. An action offered for several keys is listed once.
using System.Collections.Generic;
using System.Linq;
using Solrovan.Actions;

namespace Host
{
    public static class HostMenus
    {
        private static readonly Dictionary<string, string[]> SubMenus = new Dictionary<string, string[]>
        {
            { "MainMenu", new[] { "Service", "Extenders" } },
        };

        public static List<IAction> ActionsOf(IActionExtender extender, string point)
        {
            var targets = new List<object> { null };
            string[] names;
            if (SubMenus.TryGetValue(point, out names))
                targets.AddRange(names);
            return targets.SelectMany(t => extender.GetActionsFor(t) ?? Enumerable.Empty<IAction>())
                .GroupBy(a => a.Info.UID).Select(g => g.First()).ToList();
        }
    }
}
