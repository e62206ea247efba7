using System;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Specific.Scenes.Events
{
    /// <summary>
    /// A request to set a mode of the scene state by its property name ("AutoMode",
    /// "EmergencyMode", ...) and the answer with the same Guid.
    /// </summary>
    public class SceneStateChangeEvent : BaseLocalEvent
    {
        public string PropName { get; }

        public object Value { get; }

        public SceneStateChangeEvent(object sender, LocalEventType type, Guid guid, string prop_name, object value)
            : base(sender, type, guid)
        {
            PropName = prop_name;
            Value = value;
        }

        public override string GetDescription()
        {
            return $"{nameof(SceneStateChangeEvent)} - {PropName}={Value} {Type}";
        }
    }
}
