using Solrovan.Helpers;
using VisualRadioPlugin.Properties;

namespace VisualRadioPlugin.BL.Models.Configs
{
	/// <summary>
	/// Names the camera framing of a scene source.
	/// </summary>
	public enum SceneSourceType
	{
		[LocalizedDescription(nameof(Resources.ClosePlan), typeof(Resources))]
		ClosePlan,

		[LocalizedDescription(nameof(Resources.WideshotPlan), typeof(Resources))]
		WideshotPlan,

		// The scene brain's name for a close plan (a camera on one speaker).
		Camera = ClosePlan
	}
}
