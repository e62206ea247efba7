using System;
using System.Collections.Generic;
using CommonUtils.ModelProviders;
using D23API.Broadcasts.Models;

namespace BroadcastBL.Model.Models.Days
{
    /// <summary>
    /// A day of a network not signed yet: its positions are assembled from releases, the grid's
    /// blocks and the template.
    /// </summary>
    public class BroadcastUnsignedDay : BaseModel, IBroadcastDay
    {
        public int NetworkId { get; set; }
        public DateTime Date { get; set; }
        public ICollection<IBroadcastPosition> Positions { get; } = new List<IBroadcastPosition>();
        public ICollection<IBlock> Blocks { get; } = new List<IBlock>();
    }
}
