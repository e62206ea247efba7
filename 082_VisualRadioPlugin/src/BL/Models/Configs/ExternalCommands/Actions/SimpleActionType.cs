/*
 * Simple actions an external command can run: activating a scene, setting the auto, graphics,
 * lower third, stream or record mode, playing a mixer source with or without texts, sending a
 * custom command, or activating a device preset. Each member has a localized description. SetScene
 * takes its text from the ActivateScene resource key.
 */
using Solrovan.Helpers;
using VisualRadioPlugin.Properties;

namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
	public enum SimpleActionType
    {
	    [LocalizedDescription(nameof(Resources.ActivateScene), typeof(Resources))]
        SetScene,

		[LocalizedDescription(nameof(Resources.SetSceneAutoMode), typeof(Resources))]
		SetAutoMode,

		[LocalizedDescription(nameof(Resources.SetGraphicsMode), typeof(Resources))]
		SetGraphicsMode,

		[LocalizedDescription(nameof(Resources.SetLowerThirdMode), typeof(Resources))]
		SetLowerThirdMode,

		[LocalizedDescription(nameof(Resources.SetStreamMode), typeof(Resources))]
		SetStreamMode,

		[LocalizedDescription(nameof(Resources.SetRecordMode), typeof(Resources))]
		SetRecordMode,

		[LocalizedDescription(nameof(Resources.PlayMixerSource), typeof(Resources))]
		PlayMixerSource,
		
		[LocalizedDescription(nameof(Resources.PlayMixerSourceWithTexts), typeof(Resources))]
		PlayMixerSourceWithTexts,

		[LocalizedDescription(nameof(Resources.SendCustomVmixCommand), typeof(Resources))]
		SendCustomVmixCommand,

		[LocalizedDescription(nameof(Resources.ActivateDevicePreset), typeof(Resources))]
		ActivateDevicePreset,
	}
}
