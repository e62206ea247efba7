/*
 * Delivers events asynchronously on one shared background thread. Callers keep a
 * List<IEventsQueue> for each event, and AddReferenceHandler wraps each delegate in its own queue.
 * CallReferenceHandlers puts one container holding sender and arguments into every subscriber's
 * queue and onto the proxy's queue. The worker thread, woken by an AutoResetEvent, then drains
 * those subscriber queues and runs the handlers. The proxy is a reference-counted singleton:
 * GetInstance creates or reuses it and counts the caller, and ReleaseInstance disposes it when the
 * count reaches zero, which cancels the worker and waits for it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using TORBEVIA.Core;

namespace NetHelpers
{
    /// <summary>
    /// Pairs an event's sender with its arguments; GetArgument casts the arguments to the type the
    /// handler expects and throws if they are of another type.
    /// </summary>
    internal class EventContainer : IEventContainer
    {
        public EventContainer(object sender, object args)
        {
            Sender = sender;
            Arguments = args;
        }

        public object Sender { get; private set; }
        public object Arguments { get; private set; }

        public T GetArgument<T>()
        {
            return (T) Arguments;
        }
    }

    internal class EventsHandlersContainer : EventContainer
    {
        public EventsHandlersContainer(IEventsQueue[] handlers, object sender, object args) : base(sender, args)
        {
            // The container keeps a fixed array of the subscriber queues that the worker will
            // drain for this event.
            HandlersList = handlers ?? throw new ArgumentNullException();
        }

        public IEventsQueue[] HandlersList;
    }

    public class EventsProxy : IEventsProxy
    {
        /// <summary>
        /// The worker starts at once; as a background thread it does not keep the process alive.
        /// </summary>
        private EventsProxy()
        {
            _thread = new Thread(EventsThreadHandler)
            {
                Name = "EventsProxy",
                IsBackground = true
            };
            _thread.Start();
        }

        /// <summary>
        /// With auto-reset, one Set wakes the worker once, and several Sets before it waits merge
        /// into one wake-up, which loses nothing because the worker empties the whole queue each
        /// time it wakes.
        /// </summary>
        private readonly AutoResetEvent _resetEvent = new AutoResetEvent(false);
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        private Thread _thread;
        private readonly ConcurrentQueue<EventsHandlersContainer> _queue = new ConcurrentQueue<EventsHandlersContainer>();
        private static int _instanceCount;
        private static object _lockObj = new object();
        private static IEventsProxy _instance;

        private bool _isDisposed;

        public static IEventsProxy GetInstance()
        {
            using (new DbgLock(_lockObj))
            {
                if (_instance == null)
                {
                    _instance = new EventsProxy();
                }
                // Each GetInstance needs one matching ReleaseInstance, or the proxy is never
                // disposed.
                Interlocked.Increment(ref _instanceCount);
                return _instance;
            }
        }

        public static void ReleaseInstance()
        {
            IEventsProxy instance;
            using (new DbgLock(_lockObj))
            {
                // Only the release that brings the count to zero or below goes on; the count is
                // then set to 0 so it never stays negative.
                if (Interlocked.Decrement(ref _instanceCount) > 0) return;
                Interlocked.Exchange(ref _instanceCount, 0);
                if (_instance == null) return;
                instance = _instance;
                _instance = null;
            }
            // Dispose runs outside the lock, so waiting for the worker does not block GetInstance,
            // and the next GetInstance builds a new proxy.
            instance.Dispose();
        }

        private void EventsThreadHandler()
        {
            var token = _cts.Token;
            while (!token.IsCancellationRequested)
            {
                // After Dispose cancels and sets the event, the worker drains the queue one last
                // time, and the loop condition then ends the thread.
                _resetEvent.WaitOne();

                while (_queue.TryDequeue(out var container))
                {
                    // Each subscriber queue drains all of its own pending events, so a container
                    // may find a queue already emptied by an earlier container. A handler that
                    // throws keeps its later events queued for their own containers, and the
                    // worker goes on.
                    foreach (var eventsQueue in container.HandlersList)
                    {
                        try
                        {
                            eventsQueue.CallHandlers();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        private void AddReferenceHandlerBase(ref List<IEventsQueue> handlersList, int defaultListSize = 2)
        {
            // The caller's list is created lazily through the ref parameter, with capacity
            // defaultListSize when that is positive.
            if (handlersList == null)
                handlersList = defaultListSize > 0 ? new List<IEventsQueue>(defaultListSize) : new List<IEventsQueue>();
        }

        public void AddReferenceHandler(ref List<IEventsQueue> handlersList, EventHandler handler, int defaultListSize = 2)
        {
            if (handler == null)
            {
                throw new ArgumentNullException();
            }

            AddReferenceHandlerBase(ref handlersList, defaultListSize);
            // Each subscription gets its own queue object, so adding the same delegate twice
            // delivers every event to it twice.
            handlersList.Add(new EventsQueueEventArgs(handler));
        }

        public void AddReferenceHandler<T> (ref List<IEventsQueue> handlersList, EventHandler<T> handler, int defaultListSize = 2)
        {
            if (handler == null)
            {
                throw new ArgumentNullException();
            }

            AddReferenceHandlerBase(ref handlersList, defaultListSize);
            handlersList.Add(new EventsQueueGeneric<T>(handler));
        }

        private static void RemoveReferenceHandlerBase(List<IEventsQueue> handlersList, object handler)
        {
            if ((handlersList == null) || (handlersList.Count == 0))
                return;

            // The list is walked backwards so RemoveAt does not shift items not yet visited; every
            // queue whose delegate equals handler is removed and disposed, which drops any events
            // it had not yet run.
            for (var i = handlersList.Count - 1; i >= 0; i--)
            {
                var eventsQueue = handlersList[i];
                if (!Equals(eventsQueue.Handler, handler)) continue;
                handlersList.RemoveAt(i);
                eventsQueue.Dispose();
            }
        }

        public void RemoveReferenceHandler(List<IEventsQueue> handlersList, EventHandler handler)
        {
            RemoveReferenceHandlerBase(handlersList, handler);
        }

        public void RemoveReferenceHandler<T> (List<IEventsQueue> handlersList, EventHandler<T> handler)
        {
            RemoveReferenceHandlerBase(handlersList, handler);
        }

        private void CallReferenceHandlersBase(List<IEventsQueue> handlersList, object sender, object ea)
        {
            if (handlersList == null)
                return;
            if (handlersList.Count == 0)
                return;

            // ToArray fixes the subscribers at call time, so a handler added afterwards does not
            // get this event.
            var container = new EventsHandlersContainer(handlersList.ToArray(), sender, ea);
            foreach (var eventsQueue in handlersList)
            {
                // Events go into each subscriber's queue before the container is queued, so they
                // are already there when the worker picks the container up.
                eventsQueue.EnqueueEvent(container);
            }
            _queue.Enqueue(container);
            _resetEvent.Set();
        }

        public void CallReferenceHandlers(List<IEventsQueue> handlersList, object sender, EventArgs ea)
        {
            CallReferenceHandlersBase(handlersList, sender, ea);
        }

        public void CallReferenceHandlers<T> (List<IEventsQueue> handlersList, object sender, T ea)
        {
            CallReferenceHandlersBase(handlersList, sender, ea);
        }

        public void Dispose()
        {
            // Further calls do nothing. Cancel comes before Set, so the worker that wakes sees the
            // token and exits after its final drain.
            if (_isDisposed) return;
            _isDisposed = true;
            _cts.Cancel();
            _resetEvent.Set();
            try
            {
                _thread.Join();
            }
            catch (ThreadInterruptedException)
            {
                // Just in case that thread has been interrupted by time 
            }
            _cts.Dispose();
            _resetEvent.Dispose();
        }
    }
}
