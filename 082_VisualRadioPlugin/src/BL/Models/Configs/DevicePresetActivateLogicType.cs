/*
 * Whether a device preset is activated together with the current scene source or after it. The
 * values convert to localized descriptions for display.
 */
using Solrovan.Helpers;
using VisualRadioPlugin.Converters;
using VisualRadioPlugin.Properties;

namespace VisualRadioPlugin.BL.Models.Configs
{
	[System.ComponentModel.TypeConverter(typeof(EnumToDescriptionConverter))]
	public enum DevicePresetActivateLogicType
	{
		[LocalizedDescription(nameof(Resources.WithCurrentSceneSource), typeof(Resources))]
		WithCurrentSceneSource,

		[LocalizedDescription(nameof(Resources.AfterCurrentSceneSource), typeof(Resources))]
		AfterCurrentSceneSource
	}
}
