/*
 * Request event asking for the active scene to change to a given scene id, raised with a
 * caller-supplied guid. Its description text names the scene id.
 */
using System;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Common.Events
{
	public class ChangeSceneRequestCommonEvent : BaseLocalEvent
	{
		public int SceneID { get; }

		public ChangeSceneRequestCommonEvent(object sender, Guid guid, int scene_id) : base(sender, LocalEventType.Request, guid)
		{
			SceneID = scene_id;
		}

		public override string GetDescription()
		{
			return $"{nameof(ChangeSceneRequestCommonEvent)} - {SceneID}";
		}
	}
}
