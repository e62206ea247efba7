using System;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Specific.Scenes.Events
{
    /// <summary>
    /// A request to the scene brain (change the source on air, the default transition) and its
    /// answer with the same Guid.
    /// </summary>
    public class SceneActionEvent : BaseLocalEvent
    {
        public SceneRequestActionType Action { get; }

        public object Param { get; }

        public SceneActionEvent(object sender, LocalEventType type, Guid guid, SceneRequestActionType action, object param)
            : base(sender, type, guid)
        {
            Action = action;
            Param = param;
        }

        public override string GetDescription()
        {
            return $"{nameof(SceneActionEvent)} - {Action} {Type} {Param}";
        }
    }
}
