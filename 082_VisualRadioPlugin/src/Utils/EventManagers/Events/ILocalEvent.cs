/*
 * Event contract with an identity, a settable sender, a kind and a description.
 */
using System;

namespace VisualRadioPlugin.Utils.EventManagers.Events
{
    public interface ILocalEvent
    {
        Guid Guid { get; }
        object Sender { get; set; }

        LocalEventType Type { get; }

        string GetDescription();
    }
}
