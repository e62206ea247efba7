/*
 * Collects the positions of one broadcast on one day from its releases, the network's grid day and
 * the broadcast's templates. PrepareContextCache must run first with a range that covers that day.
 * GetDayPositions reads only the context's Local collections and sends no query to the database.
 */
using D23API.Broadcasts.Models;
using BroadcastBL.DataModel.Caches;
using BroadcastBL.DataModel.Contexts;
using BroadcastBL.Model.Helpers;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace BroadcastBL.DataModel.ModelProviders.Helpers
{
    internal class BroadcastPositionHelper : BaseBroadcastHelper
    {
        public static void PrepareContextCache(BroadcastDbEntities context, Int32 broadcast_id, Int32 network_id, DateTime d_start, DateTime d_end)
        {
            // Dropping the time makes both bounds whole days, so a d_end of 18:00 still takes in
            // releases that start at 23:00 that day.
            d_start = d_start.Date;

            d_end = d_end.Date;

            // Grids and their grid days are loaded here for GetGridDayWithBlocks, which runs later
            // against the same context.
            context.NETWORKS.Include(x => x.GRIDS.Select(y => y.GRID_DAYS)).Where(x => x.id == network_id).Load();

            context.BROADCASTS.Include(x => x.BROADCAST_TEMPLATES).Where(x => x.id == broadcast_id).Load();

            context.BROADCAST_RELEASES.Include(x => x.BROADCASTS).Where(x => x.network_id == network_id
                && x.deleted == 0
                && DbFunctions.TruncateTime(x.start_datetime) >= d_start
                && DbFunctions.TruncateTime(x.start_datetime) <= d_end).Load();

            context.BROADCAST_SIGNED_DAYS.Where(x => x.network_id == network_id
                 && DbFunctions.TruncateTime(x.date) >= d_start
                 && DbFunctions.TruncateTime(x.date) <= d_end).Load();
        }

        public static List<IBroadcastPosition> GetDayPositions(BroadcastDbEntities context, IModelCache cache, Int32 broadcast_id, Int32 network_id, DateTime date)
        {
            var result = new List<IBroadcastPosition>();

            // If PrepareContextCache did not load the broadcast, the result is empty.
            if (context.BROADCASTS.Local.FirstOrDefault(x => x.id == broadcast_id) == null) return result;

            foreach (var x in GetReleaseBroadcasts(cache, date, context.BROADCAST_RELEASES.Local.Where(x => x.broadcasts_id == broadcast_id
                && x.deleted == 0)).ToList())
            {
                result.Add(x);
            }            

            // A signed day for the date ends the search with release positions only, and this
            // early return skips the final sort.
            if (context.BROADCAST_SIGNED_DAYS.Local.Any(x => x.date.Date == date.Date)) return result;            

            var grid_day = GetGridDayWithBlocks(context, network_id, date);

            if (grid_day != null)
            {
                foreach (var x in GetBlockBroadcasts(cache, context.BROADCASTS.Local.Where(x => x.id == broadcast_id).ToList(), grid_day, network_id, date).ToList())
                {
                    // Block and template positions go through AddIfPositionNotExist, while the
                    // release positions above were added with plain Add.
                    result.AddIfPositionNotExist(x);
                }
            }

            foreach (var x in GetTemplateBroadcasts(cache, network_id, date, context.BROADCAST_TEMPLATES.Local.Where(x => x.broadcasts_id == broadcast_id).ToList()).ToList())
            {
                result.AddIfPositionNotExist(x);
            }

            // This line is reached only when the day has no signed-day record.
            return result.OrderBy(x => x.Date).ThenBy(x => x.TimeStart).ToList();
        }

    }
}
