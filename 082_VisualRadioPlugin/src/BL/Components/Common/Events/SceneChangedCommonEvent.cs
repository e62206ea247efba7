/*
 * Done event reporting a scene change. It carries the scene's full config with its mixer and
 * detectors, together with the scene state, under a caller-supplied guid.
 */
using System;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.BL.Models.States.SceneStates;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Common.Events
{
	public class SceneChangedCommonEvent : BaseLocalEvent
	{
		public SceneFullConfig SceneFullConfig { get; }

		public SceneState SceneState { get; }

		public SceneChangedCommonEvent(object sender, Guid guid, SceneFullConfig scene_full_config, SceneState scene_state)
			: base(sender, LocalEventType.Done, guid)
		{
			SceneFullConfig = scene_full_config;
			SceneState = scene_state;
		}
	}
}
