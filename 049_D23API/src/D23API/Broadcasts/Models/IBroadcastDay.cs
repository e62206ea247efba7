/*
 * One network's broadcast day: its date, plus collections of the positions and blocks placed on
 * it.
 */
using System;
using System.Collections.Generic;
using D23API.Base;

namespace D23API.Broadcasts.Models
{
    public interface IBroadcastDay : IBaseModel
    {
        int NetworkId { get; }
        DateTime Date { get; }

        ICollection<IBroadcastPosition> Positions { get; }
        ICollection<IBlock> Blocks { get; }
    }
}
