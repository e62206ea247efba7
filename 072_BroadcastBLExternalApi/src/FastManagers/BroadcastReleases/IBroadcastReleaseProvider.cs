/*
 * Source of broadcast positions for a network and day, plus a change timestamp.
 */
using System;
using System.Collections.Generic;
using D23API.Broadcasts.Models;

namespace BroadcastBL.ExternalApi.FastManagers.BroadcastReleases
{
    public interface IBroadcastReleaseProvider {
        ulong GetBroadcastReleaseTimeStamp();
        IEnumerable<IBroadcastPosition> GetDayReleases(int network_id, DateTime date);
    }
}
