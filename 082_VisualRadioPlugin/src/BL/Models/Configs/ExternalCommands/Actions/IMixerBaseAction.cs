/*
 * Action that names the mixer it applies to by id.
 */
namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
	public interface IMixerBaseAction
	{
		int MixerId { get; }
	}
}
