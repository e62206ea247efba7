/*
 * Builds the broadcast positions of one network day from rows already loaded into an Entity
 * Framework context. GetGridDayWithBlocks picks the grid in force on the date and its
 * best-matching grid day, then reloads that day with its clock, block and play-block graph.
 * GetBlockBroadcasts, GetTemplateBroadcasts and GetReleaseBroadcasts each turn one source into
 * positions for that date: grid blocks, recurring templates and dated releases. Grids, broadcasts
 * and templates are read from the context's Local collections, so they must have been loaded
 * beforehand. TemplateDayModel lets grid days and templates share the same day-matching rules.
 */
using BroadcastBL.DataModel.Caches;
using BroadcastBL.DataModel.Contexts;
using BroadcastBL.DataModel.ModelExtensions;
using BroadcastBL.Model;
using BroadcastBL.Model.Models.Positions;
using D23API.Broadcasts.Helpers;
using D23API.Broadcasts.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace BroadcastBL.DataModel.ModelProviders.Helpers
{
	internal class BaseBroadcastHelper
	{
		internal static GRID_DAYS GetGridDayWithBlocks(BroadcastDbEntities context, int network_id, DateTime date)
		{
            // Only entities already tracked by the context are searched. The list is sorted
            // ascending by start date so that FindLast returns the latest one.
            var query = context.GRIDS.Local.AsQueryable()
						   .Where(x => x.NETWORKS.id == network_id)
						   .OrderBy(x => x.bdate)
						   .ToList();

			// The grid is chosen by the requested date, so a past or future day is built from
			// whichever grid is in force on that day. Grids with no start date
			// are never chosen.
			var grid = query.FindLast(x => x.bdate.HasValue && x.bdate.Value.Date <= date.Date);
			if (grid == null)
				return null;
            var gridDayIds = grid.GRID_DAYS.ToList();

            // Grid days are wrapped so DayHelpers can pick which day rule applies to the date. No
            // matching rule gives null.
            List<TemplateDayModel> templateDays = gridDayIds.Select(x => new TemplateDayModel(x)).ToList();
            TemplateDayModel day_model = DayHelpers.GetPriorityDay(templateDays, date) as TemplateDayModel;
            if (day_model == null)
                return null;

            // This query goes to the database rather than Local, so the chosen day arrives with
            // its clock positions, clocks, blocks and play blocks all loaded.
            GRID_DAYS grid_day = context.GRID_DAYS
                .Include(x => x.GRID_CLOCK_POS
                    .Select(y => y.GRID_CLOCKS.GRID_BLOCKS
                        .Select(z => z.PLAY_BLOCKS)))
                .Where(x => x.id == day_model.Id).FirstOrDefault();

            return grid_day;
		}

		/// <summary>
		/// Lazy iterator: nothing runs until it is enumerated, and callers materialise it with
		/// ToList.
		/// </summary>
		internal static IEnumerable<BroadcastBlockPosition> GetBlockBroadcasts(IModelCache cache, 
            ICollection<BROADCASTS> broadcasts, GRID_DAYS grid_day, int network_id, DateTime date)
		{
			if(grid_day.GRID_CLOCK_POS == null)
				AppModel.DebugLog?.Log("GetBlockBroadcasts() - grid_day.GRID_CLOCK_POS is equal null");
			else
			{
				foreach (var clock_pos in grid_day.GRID_CLOCK_POS)
				{
					if(clock_pos?.GRID_CLOCKS?.GRID_BLOCKS != null)
					{
				        foreach (var block in clock_pos.GRID_CLOCKS.GRID_BLOCKS)
				        {
							// Blocks without a linked broadcast yield nothing, as do broadcasts
							// missing from the supplied collection.
							if (block?.PLAY_BLOCKS?.broadcast_id == null)
                                continue;

							// The clock's hour plus the block offset in milliseconds. For example,
							// hour_num 14 with b_time 900000 gives 14:15:00.
							TimeSpan time_start = TimeSpan.FromHours(clock_pos.hour_num) + TimeSpan.FromMilliseconds(block.PLAY_BLOCKS.b_time);
                            TimeSpan duration = TimeSpan.FromMilliseconds(block.PLAY_BLOCKS.dur);
				            var broadcast = broadcasts.FirstOrDefault(x => x.id == block.PLAY_BLOCKS.broadcast_id.Value);
							if(broadcast != null)
							{
								yield return new BroadcastBlockPosition()
								{
									NetworkId = network_id,
									BroadcastId = broadcast.id,
									Broadcast = broadcast.ToModel(cache),
									Date = date.Date,
									TimeStart = time_start,
									Duration = duration,
									ModelState = D23API.Base.ModelStateEnum.Clean
								};
							}
				        }
					}
				}
			}
		}

		internal static IEnumerable<BroadcastTemplatePosition> GetTemplateBroadcasts(IModelCache cache, int network_id, DateTime date, ICollection<BROADCAST_TEMPLATES> templates)
		{
			// Templates are wrapped to test their day rule, then mapped back to the entity by id.
			List<BROADCAST_TEMPLATES> filtered_templates = templates.Select(x => new TemplateDayModel(x))
                .Where(x => DayHelpers.CheckDayForDate(x, date.Date)).Select(x => templates.FirstOrDefault(y => y.id == x.Id)).ToList();
            foreach (var template in filtered_templates)
			{
				// Each template position takes the date exactly as passed, not truncated to
				// midnight.
				BroadcastTemplatePosition position = new BroadcastTemplatePosition().UpdateModel(template.ToModel(cache));
				position.Date = date;
				position.NetworkId = network_id;
				position.SetModelState(D23API.Base.ModelStateEnum.Clean);

				yield return position;
			}
		}

		internal static IEnumerable<IBroadcastPosition> GetReleaseBroadcasts(IModelCache cache, DateTime date, IEnumerable<BROADCAST_RELEASES> releases)
		{
            // Releases are matched by the calendar day of their start time, so any time of day on
            // that date qualifies.
            var filtered_releases = releases.Where(x => x.start_datetime.Date == date.Date).ToList();

			foreach (var release in filtered_releases) 
				yield return release.ToModel(cache);
		}

		/// <summary>
		/// Copies only the id and the day-rule fields (week day, month, month day, week) into the
		/// shape DayHelpers accepts.
		/// </summary>
		private class TemplateDayModel : ITemplateDay
		{
			public int Id { get; set; }
			public int? WeekDay { get; set; }
			public int? MonthNum { get; set; }
			public int? MonthDay { get; set; }
			public int? Week { get; set; }

			public TemplateDayModel(GRID_DAYS day)
			{
				this.Id = day.id;
				this.WeekDay = day.week_day;
				this.MonthNum = day.month_num;
				this.MonthDay = day.month_day;
				this.Week = day.week;
			}

			public TemplateDayModel(BROADCAST_TEMPLATES template)
			{
				this.Id = template.id;
				this.WeekDay = template.week_day;
				this.MonthNum = template.month_num;
				this.MonthDay = template.month_day;
				this.Week = template.week;
			}
		}
	}
}
