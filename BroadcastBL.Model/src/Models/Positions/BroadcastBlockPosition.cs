using System;
using CommonUtils.ModelProviders;
using D23API.Broadcasts.Models;

namespace BroadcastBL.Model.Models.Positions
{
    /// <summary>
    /// A broadcast's place taken from the broadcast grid: a play block of the grid day that names
    /// the broadcast.
    /// </summary>
    public class BroadcastBlockPosition : BaseModel, IBroadcastPosition
    {
        public BroadcastPositionType Type => BroadcastPositionType.TemplateFromGrids;

        public int NetworkId { get; set; }
        public int BroadcastId { get; set; }
        public IBroadcast Broadcast { get; set; }
        public DateTime Date { get; set; }
        public TimeSpan TimeStart { get; set; }
        public TimeSpan Duration { get; set; }
        public bool Hidden { get; set; }
    }
}
