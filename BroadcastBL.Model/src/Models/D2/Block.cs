using System;
using CommonUtils.ModelProviders;
using D23API.Broadcasts.Models;

namespace BroadcastBL.Model.Models.D2
{
    /// <summary>
    /// A play block of the grid day (the host's "D2" schedule block): name, type and its place in
    /// the day.
    /// </summary>
    public class Block : BaseModel, IBlock
    {
        public string Name { get; set; }
        public int Type { get; set; }
        public TimeSpan TimeStart { get; set; }
        public TimeSpan Duration { get; set; }
    }
}
