// Stand-in for the native host's menus: the main menu asks its extenders for the actions of
// each of its sub-menus by name ("Service", "Extenders") and shows each sub-menu; other
// extension points ask with no target and show their actions under the point's name.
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

        /// <summary>
        /// The extender's actions at a point, each with the menu that shows it: the sub-menu it
        /// is offered for, else the point. An action is listed once a menu.
        /// </summary>
        public static List<KeyValuePair<string, IAction>> ActionsOf(IActionExtender extender, string point)
        {
            var targets = new List<string> { null };
            string[] names;
            if (SubMenus.TryGetValue(point, out names))
                targets.AddRange(names);
            var offered = targets.SelectMany(t => (extender.GetActionsFor(t) ?? Enumerable.Empty<IAction>()).Select(a => new KeyValuePair<string, IAction>(t ?? point, a))).ToList();
            // An action offered for a sub-menu shows there, not under the point.
            return offered.Where(o => o.Key != point || offered.All(n => n.Key == point || n.Value.Info.UID != o.Value.Info.UID))
                .GroupBy(o => o.Key + "/" + o.Value.Info.UID).Select(g => g.First()).ToList();
        }
    }
}
