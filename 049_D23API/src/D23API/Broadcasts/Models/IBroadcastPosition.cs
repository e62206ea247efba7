/*
 * A broadcast placed on a network's date at a start time for a duration; Type separates template
 * positions from actual releases.
 */
using System;
using D23API.Base;

namespace D23API.Broadcasts.Models
{
    public interface IBroadcastPosition : IBaseModel
    {
        BroadcastPositionType Type { get; }

        int NetworkId { get; set; }

        int BroadcastId { get; set; }

        IBroadcast Broadcast { get; set; }

        DateTime Date { get; set; }

        TimeSpan TimeStart { get; set; }

        TimeSpan Duration { get; set; }

        bool Hidden { get; set; }
    }
}
