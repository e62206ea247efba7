/*
 * Whether a command is still executed or not on early completion, with localized descriptions.
 */
using Solrovan.Helpers;
using VisualRadioPlugin.Properties;

namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions
{
	public enum EarlyCompletionType
	{
		[LocalizedDescription(nameof(Resources.NotExecute), typeof(Resources))]
		NotExecute,

		[LocalizedDescription(nameof(Resources.Execute), typeof(Resources))]
		Execute
	}
}
