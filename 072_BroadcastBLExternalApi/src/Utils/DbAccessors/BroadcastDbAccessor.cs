/*
 * Maps BROADCASTS rows to Broadcast models and back using the base accessor's helpers.
 * BroadcastCachedDataProvider uses Read(filter) for its full and incremental loads and
 * GetMaxTimestamp for its change check. Delete does not remove the row: it sets Deleted to 1 and
 * writes the row back through Update, so the row no longer appears in "deleted = 0" reads.
 */
using System.Collections.Generic;
using System.Data;
using BroadcastBL.Model.Models;
using CommonUtils.ModelProviders;
using System;

namespace BroadcastBL.ExternalApi.Utils.DbAccessors {
	public class BroadcastDbAccessor : BaseDbAccessor, IEntityDbAccessor<Broadcast> {
		const string TABLE_NAME = "BROADCASTS";
		const string TIMESTAMP_COLUMN_NAME = "stamp";

		public BroadcastDbAccessor(string connection_string) : base(connection_string) {
		}

		public int Create(Broadcast entity) {
			return ExecuteInsertQuery(TABLE_NAME, GetEntityParams(entity));
		}

        public Broadcast Read(int id) {
			return ExecuteReadQuery(TABLE_NAME, RowToEntity, id);
		}

		public ICollection<Broadcast> Read(string filter = null) {
			return ExecuteReadAllRowsQuery<Broadcast>(TABLE_NAME, RowToEntity, filter);
		}

		public int Update(Broadcast entity) {
			// For a broadcast with Id 42 the filter is "id = 42". Because id is also in the
			// parameters, the SET list includes "id = @id".
			return ExecuteUpdateQuery(TABLE_NAME, "id = " + entity.Id, GetEntityParams(entity));
		}

		public int Delete(Broadcast entity) {
			entity.Deleted = 1;
			return Update(entity);
		}

        /// <summary>
        /// No key starts with "::", so every value is bound as an @ parameter, and null values
        /// become SQL NULL.
        /// </summary>
        public Dictionary<string, object> GetEntityParams(Broadcast entity) {
            return new Dictionary<string, object>() {
                {"id", entity.Id},
                {"network_id", entity.NetworkId},
                {"deleted", entity.Deleted},
                {"name", entity.Name},
                {"description", entity.Description},
                {"color_rgb", entity.Color},
                {"duration", entity.DurationDefault},
            };
        }

        public Broadcast RowToEntity(DataRow row) {
            // id and deleted are cast directly and must not be NULL. The other columns are
            // optional and keep their default values when NULL.
            var task = new Broadcast {
                Id = (int) row["id"],
                Deleted = (int) row["deleted"],
            };
            if (!row.IsNull("name"))
                task.Name = (string) row["name"];
            if (!row.IsNull("description"))
                task.Description = (string) row["description"];
            if(!row.IsNull("color_rgb"))
                task.Color= (int) row["color_rgb"];
            if (!row.IsNull("network_id"))
                task.NetworkId= (int) row["network_id"];
            if (!row.IsNull("duration"))
                task.DurationDefault = (TimeSpan) row["duration"];
            return task;
        }

        /// <summary>
        /// Returns null for an empty table or a failed connection, since that path yields zero
        /// rows; a failed query throws.
        /// </summary>
        public byte[] GetMaxTimestamp() {
            const string query_text = @"SELECT MAX(stamp) as stamp FROM BROADCASTS ";
            var max_stamp_row = ExecuteSelectQuery(query_text);
            if (max_stamp_row == null || max_stamp_row.Rows.Count == 0 || max_stamp_row.Rows[0].IsNull(TIMESTAMP_COLUMN_NAME))
                return null;
            // The "as" cast gives null when the value is not a byte array, and the caller treats
            // that the same as a missing stamp.
            return max_stamp_row.Rows[0][TIMESTAMP_COLUMN_NAME] as byte[];
        }
	}
}
