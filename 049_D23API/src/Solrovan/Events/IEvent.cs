using System;

namespace Solrovan.Events
{
    /// <summary>
    /// An event travels as a serializable value container and can be cloned.
    /// </summary>
    public interface IEvent :
        IValueContainerXmlSerialize, ICloneable
    {
        string Type { get; set; }
        string Receiver { get; set; } // receiver can be groupe or individual endpoint name.
        string Sender { get; set; }
    }
}
