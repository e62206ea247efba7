/*
 * A named network entity that fetches its schedules through a database accessor and chooses which
 * tariff scale applies to it on a given date.
 */
using System;
using System.Collections.Generic;
using MediaPlanner.DataAccess;

namespace MediaPlanner.ObjectModel
{
	public class Network : BusinessEntity
	{
		private string name;

		public Network()
		{
		}

		public Network(int id)
			:
				base(id)
		{
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public List<Schedule> GetSchedulesList(MediaPlanDBAccessor dbAccessor)
		{
			return dbAccessor.GetSchedulesByNetwork(this);
		}

		public TariffScale GetCurrentTariffScale(IEnumerable<TariffScale> scales)
		{
			return GetTariffScaleOnDate(DateTime.Now, scales);
		}

		/// <summary>
		/// Picks, among scales whose Network equals this one, the one with the latest BeginDate not
		/// after date, or null if none. Example: begin dates 40 and 10 days before date give
		/// differences of 40 and 10 days, so the second wins; on equal begin dates the first found
		/// is kept.
		/// </summary>
		public TariffScale GetTariffScaleOnDate(DateTime date, IEnumerable<TariffScale> scales)
		{
			var minDiff = TimeSpan.MaxValue;
			TariffScale result = null;

			foreach (var scale in scales)
			{
				if (!Equals(scale.Network)) continue;

				var tsDiff = date - scale.BeginDate;

				if (tsDiff < TimeSpan.Zero || tsDiff >= minDiff) continue;

				minDiff = tsDiff;
				result = scale;
			}

			return result;
		}

		public override string ToString()
		{
			return name;
		}
	}
}
