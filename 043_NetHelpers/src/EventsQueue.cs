/*
 * Holds one subscriber's pending events together with its delegate. EventsProxy adds an event
 * container to each subscriber's queue, and its worker calls CallHandlers, which dequeues every
 * pending item and invokes the delegate in arrival order. The two subclasses differ only in the
 * delegate type and in whether the stored arguments are cast to EventArgs or to T.
 */
using System;
using System.Collections.Concurrent;

namespace NetHelpers
{
    internal abstract class EventsQueueBase : IEventsQueue
    {
        protected ConcurrentQueue<IEventContainer> _queue = new ConcurrentQueue<IEventContainer>();
        private bool _isDisposed;

        public void EnqueueEvent(IEventContainer item)
        {
            // Once the queue is disposed, new events are dropped instead of queued.
            if (_isDisposed) return;
            _queue.Enqueue(item);
        }

        public abstract object Handler { get; }

        public abstract void CallHandlers();

        public void Dispose()
        {
            if (_isDisposed) return;
            _isDisposed = true;
            // Empties the queue, so events that were queued before removal never reach the
            // handler.
            do
            {
                // NOTHING
            } while (_queue.TryDequeue(out _));
        }
    }

    internal class EventsQueueEventArgs : EventsQueueBase
    {
        private readonly EventHandler _handler;

        public EventsQueueEventArgs(EventHandler evt)
        {
            _handler = evt;
        }

        public override object Handler => _handler;

        public override void CallHandlers()
        {
            while (_queue.TryDequeue(out var container))
            {
                // If a handler or this cast throws, the drain stops and the worker catches the
                // exception; the remaining items stay queued for a later CallHandlers.
                var ea = container.GetArgument<EventArgs>();
                _handler(container.Sender, ea);
            }
        }
    }

    internal class EventsQueueGeneric<T> : EventsQueueBase
    {
        private readonly EventHandler<T> _handler;

        public EventsQueueGeneric(EventHandler<T> evt)
        {
            _handler = evt;
        }

        public override object Handler => _handler;

        public override void CallHandlers()
        {
            while (_queue.TryDequeue(out var container))
            {
                var ea = container.GetArgument<T>();
                _handler(container.Sender, ea);
            }
        }
    }
}
