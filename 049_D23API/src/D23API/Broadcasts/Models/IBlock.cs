/*
 * A named, typed schedule block with a start time and duration.
 */
using System;
using D23API.Base;

namespace D23API.Broadcasts.Models
{
    public interface IBlock : IBaseModel
    {
        string Name { get; }
        int Type { get; }
        TimeSpan TimeStart { get; }
        TimeSpan Duration { get; }
    }
}
