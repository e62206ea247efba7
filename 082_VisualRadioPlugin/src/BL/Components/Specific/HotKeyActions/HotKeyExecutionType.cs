/*
 * Hotkey execution kinds: none, a source or a fast action.
 */
namespace VisualRadioPlugin.BL.Components.Specific.HotKeyActions
{
	public enum HotKeyExecutionType
	{
		None,
		Source,
		FastAction
	}
}
