/*
 * Detector kinds, microphone or player, each with a display description.
 */
using System.ComponentModel;

namespace VisualRadioPlugin.BL.Models.Configs
{
	public enum DetectorType
	{
		[Description("Microphone")]
		Microphone = 0,

		[Description("Player")]
		Player
	}
}
