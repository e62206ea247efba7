/*
 * Low, normal or high priority for a scene source; declaration order gives them the values 0, 1
 * and 2.
 */
using Solrovan.Helpers;
using VisualRadioPlugin.Properties;

namespace VisualRadioPlugin.BL.Models.Configs
{
	public enum SceneSourcePriority
	{
		[LocalizedDescription(nameof(Resources.Low), typeof(Resources))]
		Low,

		[LocalizedDescription(nameof(Resources.Normal), typeof(Resources))]
		Normal,

		[LocalizedDescription(nameof(Resources.High), typeof(Resources))]
		High
	}
}
