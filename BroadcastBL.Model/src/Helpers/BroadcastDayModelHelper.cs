using System.Collections.Generic;
using System.Linq;
using D23API.Broadcasts.Models;

namespace BroadcastBL.Model.Helpers
{
    /// <summary>
    /// Positions of a day that claim the same place (date and start time): a release takes the
    /// place before a position from the grid, and that before a position from the template.
    /// </summary>
    public static class BroadcastDayModelHelper
    {
        /// <summary>
        /// Hides each position of the day whose place a position of higher rank also claims.
        /// </summary>
        public static void UpdatePositionHidden(IBroadcastDay day)
        {
            foreach (var position in day.Positions)
                position.Hidden = day.Positions.Any(x => x != position && Rank(x) > Rank(position) && SamePlace(x, position));
        }

        /// <summary>
        /// Adds the position unless the list already has one at its place.
        /// </summary>
        public static void AddIfPositionNotExist(this List<IBroadcastPosition> positions, IBroadcastPosition position)
        {
            if (!positions.Any(x => SamePlace(x, position)))
                positions.Add(position);
        }

        private static bool SamePlace(IBroadcastPosition a, IBroadcastPosition b)
        {
            return a.Date.Date == b.Date.Date && a.TimeStart == b.TimeStart;
        }

        private static int Rank(IBroadcastPosition position)
        {
            switch (position.Type)
            {
                case BroadcastPositionType.Release:
                    return 2;
                case BroadcastPositionType.TemplateFromGrids:
                    return 1;
                default:
                    return 0;
            }
        }
    }
}
