namespace MediaIntegration.BL
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Threading.Tasks;
    using MediaIntegration.ViewModels.Dialogs.Grids;

    /// <summary>
    /// Reads the network's clock grids level by level: grids, their days, the clocks placed at the
    /// days' hours, and the clocks' play blocks. Ids are passed as parameters.
    /// </summary>
    public static class GridRepository
    {
        public static async Task<List<GridVM>> ReadGridsAsync(SqlConnection connection, int network_id)
        {
            var command = new SqlCommand("SELECT id, name, bdate FROM GRIDS WHERE network_id = @network_id", connection);
            command.Parameters.AddWithValue("@network_id", network_id);
            return await ReadAsync(connection, command, r => new GridVM
            {
                Id = r.GetInt32(0),
                Name = r.IsDBNull(1) ? null : r.GetString(1),
                BeginDate = r.IsDBNull(2) ? (System.DateTime?)null : r.GetDateTime(2)
            });
        }

        public static async Task<List<GridDayVm>> ReadGridDaysAsync(SqlConnection connection, List<int> grid_ids)
        {
            var command = InCommand("SELECT id, grid_id, week_day, month_num, month_day, week FROM GRID_DAYS WHERE grid_id IN ({0})", connection, grid_ids);
            return await ReadAsync(connection, command, r => new GridDayVm
            {
                Id = r.GetInt32(0),
                GridId = r.GetInt32(1),
                WeekDay = NullableInt(r, 2),
                MonthNum = NullableInt(r, 3),
                MonthDay = NullableInt(r, 4),
                Week = NullableInt(r, 5)
            });
        }

        public static async Task<List<GridClockVM>> ReadGridClocksAsync(SqlConnection connection, List<int> grid_day_ids)
        {
            var command = InCommand("SELECT c.id, p.day_id, p.hour_num, c.name FROM GRID_CLOCK_POS p JOIN GRID_CLOCKS c ON c.id = p.clock_id WHERE p.day_id IN ({0})", connection, grid_day_ids);
            return await ReadAsync(connection, command, r => new GridClockVM
            {
                Id = r.GetInt32(0),
                DayId = r.GetInt32(1),
                HourNum = r.GetInt32(2),
                Name = r.IsDBNull(3) ? null : r.GetString(3)
            });
        }

        public static async Task<List<PlayBlockVM>> ReadPlayBlocksAsync(SqlConnection connection, List<int> grid_clock_ids)
        {
            var command = InCommand("SELECT b.id, g.id, g.clock_id, b.name, b.b_time, b.dur, b.type, b.runtime_ms FROM GRID_BLOCKS g JOIN PLAY_BLOCKS b ON b.id = g.play_block_id WHERE g.clock_id IN ({0})", connection, grid_clock_ids);
            return await ReadAsync(connection, command, r => new PlayBlockVM
            {
                Id = r.GetInt32(0),
                GridBlockId = r.GetInt32(1),
                ClockId = r.GetInt32(2),
                Name = r.IsDBNull(3) ? null : r.GetString(3),
                BeginTime = r.GetInt32(4),
                Duration = r.GetInt32(5),
                Type = r.GetInt32(6),
                RuntimeMs = NullableInt(r, 7)
            });
        }

        /// <summary>
        /// A query over a list of ids, one parameter an id; an empty list reads nothing.
        /// </summary>
        private static SqlCommand InCommand(string sql, SqlConnection connection, List<int> ids)
        {
            if (ids.Count == 0)
                return null;

            var command = new SqlCommand { Connection = connection };
            var names = ids.Select((id, i) => "@id" + i).ToList();
            for (var i = 0; i < ids.Count; i++)
                command.Parameters.AddWithValue(names[i], ids[i]);
            command.CommandText = string.Format(sql, string.Join(", ", names));
            return command;
        }

        private static async Task<List<T>> ReadAsync<T>(SqlConnection connection, SqlCommand command, System.Func<SqlDataReader, T> read)
        {
            var result = new List<T>();
            if (command == null)
                return result;

            using (command)
            {
                if (connection.State != ConnectionState.Open)
                    await connection.OpenAsync();

                using (var reader = await command.ExecuteReaderAsync())
                {
                    while (await reader.ReadAsync())
                        result.Add(read(reader));
                }
            }

            return result;
        }

        private static int? NullableInt(SqlDataReader reader, int index)
        {
            return reader.IsDBNull(index) ? (int?)null : reader.GetInt32(index);
        }
    }
}
