// Stand-in for the native host's event object: an event on the in-process bus is a value
// container with a type, a sender and a receiver.
using System;
using Solrovan.Events;

namespace Host
{
    public class HostEvent : ValueNode, IEvent
    {
        public HostEvent() : base("event") { }

        public string Type { get; set; }
        public string Receiver { get; set; }
        public string Sender { get; set; }

        public object Clone()
        {
            var copy = new HostEvent { Type = Type, Receiver = Receiver, Sender = Sender };
            CopyInto(copy);
            return copy;
        }

        public override string ToString()
        {
            return Type + " " + Sender + " -> " + Receiver;
        }
    }
}
