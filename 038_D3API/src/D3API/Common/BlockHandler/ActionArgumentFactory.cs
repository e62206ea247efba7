using System.Linq;
using Solrovan.Actions;
using Solrovan.Plugins;

namespace D3API.Common.BlockHandler
{
    /// <summary>
    /// Makes block handlers for the actions that the handler extenders offer.
    /// </summary>
    public class ActionArgumentFactory
    {
        private readonly IExtenderSet _extenders;

        public ActionArgumentFactory(IExtenderSet extenders)
        {
            _extenders = extenders;
        }

        /// <summary>
        /// A handler (on, named as the action) with new arguments of the action with this id;
        /// null when no extender offers it.
        /// </summary>
        public ActionWithArgument CreateActionArgument(string action_id)
        {
            var action = _extenders?.OfType<IActionExtender>().SelectMany(e => e.GetActionsFor(null)).FirstOrDefault(a => a.Info.UID == action_id);
            if (action == null)
                return null;
            return new ActionWithArgument
            {
                ActionID = action_id,
                UserName = action.Info.Title,
                ActionTitle = action.Info.Title,
                Description = action.Info.Description,
                Enabled = true,
                ActionArgument = (action as IActionWithArgs)?.CreateArgObject(),
            };
        }
    }
}
