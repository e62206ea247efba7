/*
 * Declares how to add, invoke and remove event handlers held in caller-owned lists of IEventsQueue
 * entries, with both plain and generic EventHandler forms.
 */
using System;
using System.Collections.Generic;

namespace NetHelpers
{
    /// <summary>
    /// В этом классе собраны методы для генерации взаимодействия между разными EventQueues
    /// </summary>
    public interface IEventsProxy : IDisposable
    {
        /// <summary>
        /// Only the add methods take the list by ref, so only they can replace the caller's list
        /// variable itself.
        /// </summary>
        void AddReferenceHandler( ref List<IEventsQueue> handlersList, EventHandler handler, int defaultListSize = 2 );

        void AddReferenceHandler<T>( ref List<IEventsQueue> handlersList, EventHandler<T> handler, int defaultListSize = 2 );

        void CallReferenceHandlers( List<IEventsQueue> handlersList, object sender, EventArgs ea );

        void CallReferenceHandlers<T>( List<IEventsQueue> handlersList, object sender, T ea );

        void RemoveReferenceHandler( List<IEventsQueue> handlersList, EventHandler handler );

        void RemoveReferenceHandler<T>( List<IEventsQueue> handlersList, EventHandler<T> handler );
    }
}
