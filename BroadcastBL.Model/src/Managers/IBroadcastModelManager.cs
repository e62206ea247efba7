using System;
using System.Collections.Generic;
using BroadcastBL.Model.Models.Days;
using BroadcastBL.Model.Models.Positions;
using D23API.Broadcasts.Models;

namespace BroadcastBL.Model.Managers
{
    /// <summary>
    /// The broadcast grid's data: networks, broadcasts, template and release positions, built
    /// days and their signing. Read methods give null when they fail.
    /// </summary>
    public interface IBroadcastModelManager
    {
        Dictionary<int, string> GetNetworks();
        IBroadcast GetBroadcast(int broadcast_id);
        IEnumerable<IBroadcast> GetBroadcasts(int? network_id, bool include_deleted = false);
        bool UpdateBroadcasts(ICollection<IBroadcast> broadcasts);
        bool CheckBroadcastIsUsing(int broadcast_id);
        bool UpdateReleasePositions(IEnumerable<BroadcastReleasePosition> releases);
        IEnumerable<IBroadcastDay> GetBroadcastDays(int network_id, DateTime start_date, int day_count);
        IBroadcastDay SignDay(BroadcastUnsignedDay unsigned_day);
        IBroadcastDay UnsignDay(int network_id, DateTime date);
        IEnumerable<BroadcastTemplatePosition> GetTemplatePositions(int network_id);
        bool UpdateTemplatePositions(ICollection<BroadcastTemplatePosition> templates);
        List<IBroadcastPosition> GetBroadcastPositions(int network_id, IBroadcast broadcast, DateTime start_date, int day_count);
        void ClearCache();
        event EventHandler DataChanged;
        void FireDataChanged();
    }
}
