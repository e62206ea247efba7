/*
 * Plain holder for a single scene state that can be replaced.
 */
using VisualRadioPlugin.BL.Models.States.SceneStates;

namespace VisualRadioPlugin.BL.Components.Common
{
	public class StateComponent
	{
		public SceneState SceneState { get; set; }
	}
}
