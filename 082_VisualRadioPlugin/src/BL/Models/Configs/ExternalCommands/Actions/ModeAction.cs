/*
 * Off or on switch for mode actions, each with a localized description.
 */
using Solrovan.Helpers;
using VisualRadioPlugin.Properties;

namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
	public enum ModeAction
	{
		[LocalizedDescription(nameof(Resources.Off), typeof(Resources))]
		Off,

		[LocalizedDescription(nameof(Resources.On), typeof(Resources))]
		On
	}
}
