/*
 * Declares grouped UI commands naming themselves per target, and action extenders that supply
 * them.
 */
namespace Solrovan.UICommands
{
	public interface IUICommand
	{
		string Group { get; }

		string GetDisplayNameForActionTarget(object target, object arguments);
	}

	public interface IUICommandExtender : Solrovan.Actions.IActionExtender
	{
		IUICommand GetUICommandForAction(Solrovan.Actions.IAction action);
	}
}
