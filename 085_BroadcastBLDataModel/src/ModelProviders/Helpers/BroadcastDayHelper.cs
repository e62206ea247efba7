/*
 * Assembles a broadcast day for one network and date from data preloaded into the context.
 * PrepareContextCache must run first for a range covering the date, because the build methods read
 * the context's Local collections. BuildBroadcastDay prefers a signed day record and otherwise
 * composes an unsigned day. An unsigned day is built from releases, grid-block broadcasts and
 * matching templates. Both kinds receive the grid's blocks through GetBlocks.
 */
using BroadcastBL.DataModel.Caches;
using BroadcastBL.DataModel.Contexts;
using BroadcastBL.DataModel.ModelExtensions;
using BroadcastBL.Model;
using BroadcastBL.Model.Helpers;
using BroadcastBL.Model.Models.Days;
using BroadcastBL.Model.Models.Positions;
using D23API.Broadcasts.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace BroadcastBL.DataModel.ModelProviders.Helpers
{
	internal class BroadcastDayHelper : BaseBroadcastHelper
	{
		public static void PrepareContextCache(BroadcastDbEntities context, int network_id, DateTime d_start, DateTime d_end)
		{
			d_start = d_start.Date;
			d_end = d_end.Date;

			// Loading the network with its grids and grid days fills GRIDS.Local, which
			// GetGridDayWithBlocks searches.
			context.NETWORKS.Include(x => x.GRIDS.Select(y => y.GRID_DAYS)).Where(x => x.id == network_id).Load();
			// Loads broadcasts that have no network or belong to this one, and their templates.
			// This also fills BROADCAST_TEMPLATES.Local for GetTemplateBroadcasts.
			context.BROADCASTS.Include(x => x.BROADCAST_TEMPLATES).Where(x => x.deleted == 0 && (x.network_id == null || x.network_id == network_id)).Load();
			// TruncateTime compares dates only, so both ends of the range are inclusive whole
			// days.
			context.BROADCAST_RELEASES.Include(x => x.BROADCASTS).Where(x => x.network_id == network_id && x.deleted == 0 && (DbFunctions.TruncateTime(x.start_datetime) >= d_start && DbFunctions.TruncateTime(x.start_datetime) <= d_end)).Load();
			context.BROADCAST_SIGNED_DAYS.Where(x => x.network_id == network_id && (DbFunctions.TruncateTime(x.date) >= d_start && DbFunctions.TruncateTime(x.date) <= d_end)).Load();
		}

		public static IBroadcastDay BuildBroadcastDay(BroadcastDbEntities context, IModelCache cache, int network_id, DateTime date)
		{
            // A signed day for the date takes precedence. The unsigned build runs only when no
            // signed record is found.
            return BuildSignedBroadcastDay(context, cache, network_id, date) ?? BuildUnsignedBroadcastDay(context, cache, network_id, date);
		}

        private static IBroadcastDay BuildSignedBroadcastDay(BroadcastDbEntities context, IModelCache cache, int network_id, DateTime date)
        {
            // Searches only rows loaded by PrepareContextCache. A date outside that range falls
            // through to the unsigned build.
            var broadcase_day = context.BROADCAST_SIGNED_DAYS.Local.FirstOrDefault(x => x.network_id == network_id && x.date.Date == date.Date);
            if (broadcase_day == null) 
                return null;
            var model = broadcase_day.ToModel(cache);

            var grid_day = GetGridDayWithBlocks(context, network_id, date);
            if (grid_day != null)
                GetBlocks(grid_day).ToList().ForEach(model.Blocks.Add);
            
            // Any positions produced by ToModel are cleared, so a signed day lists only the
            // releases for that date.
            model.Positions.Clear();
            GetReleaseBroadcasts(cache, date, context.BROADCAST_RELEASES.Local).ToList().ForEach(model.Positions.Add);
            return model;
        }

        /// <summary>
        /// With with_releases false, release positions are left out and only grid and template
        /// positions are added.
        /// </summary>
        public static IBroadcastDay BuildUnsignedBroadcastDay(BroadcastDbEntities context, IModelCache cache, int network_id, DateTime date, bool with_releases = true)
		{
			BroadcastUnsignedDay model = new BroadcastUnsignedDay() { Date = date, NetworkId = network_id };
		    if (with_releases)
		    {
                foreach (var position in GetReleaseBroadcasts(cache, date, context.BROADCAST_RELEASES.Local).ToList())
                    model.Positions.Add(position);
            }

			var grid_day = GetGridDayWithBlocks(context, network_id, date);

            if (grid_day != null)
			{
				GetBlocks(grid_day).ToList().ForEach(model.Blocks.Add);
				// Block broadcasts are drawn from BROADCASTS.Local, which holds broadcasts for
				// this network or with no network.
				foreach (var position in GetBlockBroadcasts(cache, context.BROADCASTS.Local, grid_day, network_id, date).ToList())
					model.Positions.Add(position);
			}

			foreach (var position in GetTemplateBroadcasts(cache, network_id, date, context.BROADCAST_TEMPLATES.Local).ToList())
			    model.Positions.Add(position);

			// Runs after every position source has been added, so it sees the complete list.
			BroadcastDayModelHelper.UpdatePositionHidden(model);

			return model;
		}

		/// <summary>
		/// Unlike GetBlockBroadcasts, this keeps play blocks that have no broadcast. Start time is
		/// the clock hour plus the block offset in milliseconds.
		/// </summary>
		private static IEnumerable<IBlock> GetBlocks(GRID_DAYS grid_day)
		{
            // A day without clock positions logs a message and yields no blocks.
            if (grid_day.GRID_CLOCK_POS == null)
                AppModel.DebugLog?.Log("GetBlocks() - grid_day.GRID_CLOCK_POS is equal null");
            else { 
                foreach (var clock_pos in grid_day.GRID_CLOCK_POS)
                {
                    if (clock_pos?.GRID_CLOCKS?.GRID_BLOCKS != null)
                    {
                        foreach (var block in clock_pos.GRID_CLOCKS.GRID_BLOCKS)
                        {
                            if (block?.PLAY_BLOCKS != null)
                            {
                                TimeSpan time_start = TimeSpan.FromHours(clock_pos.hour_num) + TimeSpan.FromMilliseconds(block.PLAY_BLOCKS.b_time);
                                TimeSpan duration = TimeSpan.FromMilliseconds(block.PLAY_BLOCKS.dur);

                                yield return new Model.Models.D2.Block()
                                {
                                    Name = block.PLAY_BLOCKS.name,
                                    Type = block.PLAY_BLOCKS.type,
                                    TimeStart = time_start,
                                    Duration = duration
                                };
                            }
                        }
                    }
                }
            }
        }
	}
}
