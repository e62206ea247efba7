/*
 * Loads the broadcast releases of one network for one calendar day and gives each release its
 * broadcast model. GetDayReleases runs two raw SQL queries in order: first the non-deleted
 * releases that start on that date, then the broadcasts whose ids appear in those releases. It
 * then links each release to its broadcast by id. GetBroadcastReleaseTimeStamp turns both tables'
 * row stamps into one number that callers can compare. Every read uses AsNoTracking, so the
 * context does not track the returned entities.
 */
using BroadcastBL.DataModel.Contexts;
using BroadcastBL.DataModel.ModelExtensions;
using BroadcastBL.Model.Models;
using BroadcastBL.Model.Models.Positions;
using D23API.Broadcasts.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using BroadcastBL.DataModel;
using CommonUtils.Extensions;

namespace BroadcastBL.ExternalApi.FastManagers.BroadcastReleases {
	public class BroadcastReleaseProvider : IBroadcastReleaseProvider {
		private readonly BroadcastDbEntities _context;

		const string SELECT_RELEASES_QUERY = @"set dateformat ymd select * from BROADCAST_RELEASES where network_id = {0} AND deleted = 0 AND CONVERT(DATE, start_datetime) = '{1}'";
		const string SELECT_BROADCASTS_QUERY = @"select * from BROADCASTS where id in ({0})";

		public BroadcastReleaseProvider(BroadcastDbEntities context) {
			_context = context;
		}

		public ulong GetBroadcastReleaseTimeStamp() {
			// Max over an empty table gives null, and ?? turns that into 0. The method returns the
			// larger of the two table values, for example 2000 and 2021 give 2021.
			var ulong_broadcast_max_stamp = (_context.BROADCASTS
				.AsNoTracking()
				.Max(x => (byte[])x.stamp))?.TimeStampToULong() ?? 0;
			var ulong_release_max_stamp = (_context.BROADCAST_RELEASES
				.AsNoTracking()
				.Max(x => (byte[])x.stamp))?.TimeStampToULong() ?? 0;
			return Math.Max(ulong_broadcast_max_stamp, ulong_release_max_stamp);
		}

		public IEnumerable<IBroadcastPosition> GetDayReleases(int network_id, DateTime date) {
			var releases = GetReleases(network_id, date);
			// Returning early avoids running the broadcast query with an empty id list, which
			// would produce "id in ()".
			if (releases.Count == 0)
				return releases;
			//Обогощение эфирными начальными
			var broadcasts = GetBroadcasts(releases.Select(x => x.BroadcastId).Distinct());
			foreach (var release in releases) {
				// A release whose broadcast id is not found keeps a null Broadcast. Each lookup
				// scans the broadcast list.
				release.Broadcast = broadcasts.FirstOrDefault(x => x.Id == release.BroadcastId);
			}
			return releases;
		}

		#region запросы к БД

		List<BroadcastReleasePosition> GetReleases(int network_id, DateTime date) {
			var sql_query_text = string.Format(SELECT_RELEASES_QUERY, network_id, date.ToString("yyyy-MM-dd"));
			// The first ToList runs the SQL and loads the entities; GetModel then converts each
			// one in memory.
			return _context.BROADCAST_RELEASES.SqlQuery(sql_query_text).AsNoTracking().ToList().Select(x => x.GetModel()).ToList();
		}

		List<Broadcast> GetBroadcasts(IEnumerable<int> ids) {
			// Ids 3, 7 and 9 give "select * from BROADCASTS where id in (3,7,9)".
			var sql_query_text = string.Format(SELECT_BROADCASTS_QUERY, string.Join(",", ids));
			return _context.BROADCASTS.SqlQuery(sql_query_text).AsNoTracking().ToList().Select(x => x.GetModel()).ToList();
		}

		#endregion
	}
}
