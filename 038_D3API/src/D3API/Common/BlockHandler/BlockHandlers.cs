using System.Collections.Generic;
using Solrovan.Plugins;

namespace D3API.Common.BlockHandler
{
    /// <summary>
    /// The handlers set for a block (edited on the block handlers page): the actions with their
    /// arguments, the block's handler type and the extenders that offer handler actions.
    /// </summary>
    public class BlockHandlers
    {
        public List<ActionWithArgument> ExtenderActions { get; } = new List<ActionWithArgument>();
        public HandlerType HandlerType { get; set; }
        public IExtenderSet AvailableExtenders { get; set; }
    }
}
