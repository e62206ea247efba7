using System;
using System.Collections.Generic;
using CommonUtils.ModelProviders;
using D23API.Broadcasts.Models;

namespace BroadcastBL.Model.Models.Days
{
    /// <summary>
    /// A signed (approved) day of a network: its positions are the releases of the day.
    /// </summary>
    public class BroadcastSignedDay : BaseModel, IBroadcastDay
    {
        public int NetworkId { get; set; }
        public DateTime Date { get; set; }
        public ICollection<IBroadcastPosition> Positions { get; } = new List<IBroadcastPosition>();
        public ICollection<IBlock> Blocks { get; } = new List<IBlock>();
    }
}
