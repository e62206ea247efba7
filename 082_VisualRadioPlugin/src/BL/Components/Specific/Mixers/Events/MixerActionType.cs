/*
 * Mixer action kinds, from source switching and graphics to stream, record, emergency and custom
 * commands.
 */
namespace VisualRadioPlugin.BL.Components.Specific.Mixers.Events
{
	public enum MixerActionType
	{
		None,
		GetActiveSource,
		SetActiveSource,
		PlayLowerThird,
		SetSceneGraphics,
		SetStreamMode,
		SetRecMode,
		SetEmergencyMode,
		CustomCommand
	}
}
