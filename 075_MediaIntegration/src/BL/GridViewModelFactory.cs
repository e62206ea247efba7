/*
 * Loads a network's grids as a four-level tree of grids, days, clocks and play blocks, and marks
 * each block as allowed or not. Each level takes one repository query, keyed by the distinct ids
 * of the level above and run on a single shared connection. The rows are grouped by their parent
 * id into a dictionary and attached to the parent's collection. Each level therefore costs one
 * round trip, however many parents it has.
 */
namespace MediaIntegration.BL
{
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Threading.Tasks;
    using MediaIntegration.ViewModels.Dialogs.Grids;

    public static class GridViewModelFactory
    {
        /// <summary>
        /// Returns the same grid objects that the first query read, now filled with their children;
        /// a block counts as allowed only when its id appears in block_ids.
        /// </summary>
        public static async Task<List<GridVM>> BuildGridsAsync(string sql_connection_string, int network_id, List<int> block_ids)
        {
            using (var connection = new SqlConnection(sql_connection_string))
            {
                var grid_gcs = await GridRepository.ReadGridsAsync(connection, network_id);
                // Distinct keeps the id list passed to the next query free of repeats, even if the
                // grid query returns a grid more than once.
                var grid_ids = grid_gcs.Select(x => x.Id).Distinct().ToList();
                                
                var grid_days = await GridRepository.ReadGridDaysAsync(connection, grid_ids);
                var grid_days_dict = grid_days.GroupBy(x => x.GridId).ToDictionary(x => x.Key, x => x.ToList());
                            
                foreach (var gc in grid_gcs)
                {
                    // A grid with no days in the dictionary is skipped, so its Days collection
                    // stays as the grid query left it.
                    if (grid_days_dict.TryGetValue(gc.Id, out var days))
                    {
                        foreach (var day in days)
                        {
                            gc.Days.Add(day);
                        }
                    }
                }

                var grid_day_ids = grid_days.Select(x => x.Id).Distinct().ToList();
                var grid_clocks = await GridRepository.ReadGridClocksAsync(connection, grid_day_ids);
                var grid_clocks_dict = grid_clocks.GroupBy(x => x.DayId).ToDictionary(x => x.Key, x => x.ToList());

                foreach (var day in grid_days)
                {
                    if (grid_clocks_dict.TryGetValue(day.Id, out var clocks))
                    {
                        // Clocks are attached in HourNum order so each day lists its hours in
                        // sequence; days and blocks keep the order the repository returned.
                        foreach (var clock in clocks.OrderBy(x => x.HourNum))
                        {
                            day.Clocks.Add(clock);
                        }
                    }
                }

                var grid_clock_ids = grid_clocks.Select(x => x.Id).Distinct().ToList();
                var grid_blocks = await GridRepository.ReadPlayBlocksAsync(connection, grid_clock_ids);
                var grid_blocks_dict = grid_blocks.GroupBy(x => x.ClockId).ToDictionary(x => x.Key, x => x.ToList());

                foreach (var clock in grid_clocks)
                {
                    if (grid_blocks_dict.TryGetValue(clock.Id, out var blocks))
                    {
                        foreach (var block in blocks)
                        {
                            clock.Blocks.Add(block);
                        }
                    }
                }

                // The allowed flag is a list membership test, so a block whose id appears twice in
                // block_ids is still just true.
                foreach (var block in grid_blocks)
                {
                    block.IsAllowed = block_ids.Contains(block.Id);
                }

                return grid_gcs;
            }
        }
    }
}
