/*
 * Wraps one action as a UI command that keeps the action and shows the action's description title
 * as the menu text for any target.
 */
using D3API.Common.UICommand;
using Solrovan;
using Solrovan.Actions;

namespace Solrovan.Plugins.AnnounceComposerIntegration.Extenders
{
	internal class OpenAnnounceComposerIntegrationUiCommand : UICommand
	{
		private readonly IAction _action;

		public IAction Action
		{
			get
			{
				return _action;
			}
		}

		public OpenAnnounceComposerIntegrationUiCommand(IAction action, string group) : base(group)
		{
			_action = action;
		}

		public override string GetDisplayNameForActionTarget(object target, object arguments)
		{
			return ((IDescription)Action.Info).Title;
		}
	}
}
