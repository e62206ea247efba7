/*
 * Actions on a scene source's transitions: none, setting a cut, or setting transitions 2, 3 or 4.
 * The resource keys carry the SceneSourceTransitionAction_ prefix, and the values run from 0 to 4.
 */
using Solrovan.Helpers;
using VisualRadioPlugin.Properties;

namespace VisualRadioPlugin.BL.Models.Configs
{
	public enum SceneSourceTransitionAction
	{
		/// <summary>
		/// None is 0, so it is the value of an unset field.
		/// </summary>
		[LocalizedDescription(nameof(Resources.SceneSourceTransitionAction_None), typeof(Resources))]
		None,

		[LocalizedDescription(nameof(Resources.SceneSourceTransitionAction_SetCut), typeof(Resources))]
		SetCut,

		[LocalizedDescription(nameof(Resources.SceneSourceTransitionAction_SetTransitions2), typeof(Resources))]
		SetTransitions2,

		[LocalizedDescription(nameof(Resources.SceneSourceTransitionAction_SetTransitions3), typeof(Resources))]
		SetTransitions3,

		[LocalizedDescription(nameof(Resources.SceneSourceTransitionAction_SetTransitions4), typeof(Resources))]
		SetTransitions4
	}
}
