/*
 * Execution counted from the begin or from the end; the resource keys are FromBegin and FromEnd.
 */
using Solrovan.Helpers;
using VisualRadioPlugin.Properties;

namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions
{
	public enum ExecuteType
	{
		[LocalizedDescription(nameof(Resources.FromBegin), typeof(Resources))]
		Begin,

		[LocalizedDescription(nameof(Resources.FromEnd), typeof(Resources))]
		End
	}
}
