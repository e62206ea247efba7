/*
 * Action kinds a scene request can carry, with None as the default value.
 */
namespace VisualRadioPlugin.BL.Components.Specific.Scenes.Events
{
	public enum SceneRequestActionType
	{
		None,
		ChangeActiveSource,
		ChangeDefaultSourceTransitions,
	}
}
