/*
 * Runs queued callbacks on one dedicated background thread, with one ConcurrentQueue per
 * ActionPriority; after every callback the dispatcher rescans from the highest priority, so a
 * lower queue is served only when all higher ones are empty. Producers enqueue and then set an
 * AutoResetEvent to wake the dispatcher. QueueFunctionExecutorPool shares executors by name with a
 * reference count and disposes one when its last user releases it. SafeTimer wraps a
 * Threading.Timer in a state word changed by compare-exchange, so Start, Stop and Dispose can run
 * from any thread, including inside the callback, without overlapping ticks.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TORBEVIA.Core;

namespace NetHelpers.Unix
{
    /// <summary>
    /// Values double as queue indexes: Highest is 0 and served first, and the constructor makes one
    /// queue per member, so order and count matter.
    /// </summary>
    public enum ActionPriority
    {
        Highest,
        AboveNormal,
        Normal,
        BelowNormal,
        Lowest
    }

    /// <summary>
    /// Work item for the dispatcher; its bool result is not used by HandlerDispatcher.
    /// </summary>
    interface ICallBack 
    {
        bool DoNotify();
    }

    internal class CallBackDelegateWrapper : ICallBack
    {
        private Func<bool> _callbackDelegate;

        public CallBackDelegateWrapper(Func<bool> delegat)
        {
            _callbackDelegate = delegat;
        }

        public bool DoNotify()
        {
            // A null delegate counts as failure.
            return _callbackDelegate != null && _callbackDelegate();
        }
    }
    /// <summary>
    /// A callback that can be filled later: the parameterless constructor leaves it empty, so
    /// DoNotify returns false until UpdateCallback supplies a handler.
    /// </summary>
    public class EventHandlerCallBack<T> : ICallBack
    {
        private EventHandler<T> _callback;
        public T EvtArgs { get; private set; }
        private object _senderArgs;

        public EventHandlerCallBack(EventHandler<T> callback, object sender_args, T evt_args)
        {
            _callback = callback;
            EvtArgs = evt_args;
            _senderArgs = sender_args;
        }

        public EventHandlerCallBack()
        {
            
        }

        public void UpdateCallback(EventHandler<T> callback, object sender_args, T evt_args)
        {
            _callback = callback;
            EvtArgs = evt_args;
            _senderArgs = sender_args;
        }

        /// <summary>
        /// Calls Equals on the argument, so for a reference type T evt_args must not be null.
        /// </summary>
        public bool CompareEventArgs(T evt_args)
        {
            return evt_args.Equals(EvtArgs);
        }


        public bool DoNotify()
        {
            // A missing callback reports failure.
            if (_callback == null) return false;
            _callback(_senderArgs, EvtArgs);
            return true;
        }
    }

    public class QueueFunctionExecutor : IDisposable
    {
        private readonly Thread _threadDispatcher;
        /// <summary>
        /// Indexed by (int)ActionPriority; a value outside the enum range throws
        /// IndexOutOfRangeException in the lookups below.
        /// </summary>
        private readonly ConcurrentQueue<ICallBack>[] _notificationQueues;
        /// <summary>
        /// Auto-reset: one Set releases one wait, and several Sets before the wait collapse into
        /// one; the dispatcher copes by draining every queue per wake.
        /// </summary>
        private readonly AutoResetEvent _writeResetEvent;
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        private bool _isDisposed;

        public bool IsDisposed
        {
            get { return _isDisposed; }
        }

        /// <summary>
        /// The thread is a background thread, so it does not keep the process alive, and it is
        /// started inside the constructor.
        /// </summary>
        public QueueFunctionExecutor(string thread_name, ThreadPriority priority = ThreadPriority.AboveNormal)
        {
            var notifyPrioritiesCount = Enum.GetNames(typeof (ActionPriority)).Length;
            _notificationQueues = new ConcurrentQueue<ICallBack>[notifyPrioritiesCount];
            for (var i = 0; i < notifyPrioritiesCount; i++)
            {
                _notificationQueues[i] = new ConcurrentQueue<ICallBack>();
            }

            _writeResetEvent = new AutoResetEvent(false);
            _threadDispatcher = new Thread(HandlerDispatcher)
                                {
                                    Name = thread_name,
                                    Priority = priority,
                                    IsBackground = true,
                                };

            _threadDispatcher.Start();
        }

        public QueueFunctionExecutor(ThreadPriority priority = ThreadPriority.AboveNormal)
            : this("IntercomPickerNotification", priority)
        {
            
        }


        /// <summary>
        /// Sleeps until signalled, then drains: each pass dequeues at most one item, from the
        /// lowest-index queue that has one, then restarts the scan. When a full scan finds nothing
        /// it waits again. An item enqueued after its queue was scanned is still picked up, since
        /// its producer sets the event after enqueuing.
        /// </summary>
        private void HandlerDispatcher()
        {
            var cancelToken = _cts.Token;
            while (!cancelToken.IsCancellationRequested)
            {
                _writeResetEvent.WaitOne();
                for (var i = 0; i < _notificationQueues.Length; i++)
                {
                    // Checked before every dequeue, so after Dispose queued callbacks are dropped
                    // rather than run.
                    if (cancelToken.IsCancellationRequested)
                        return;

                    ICallBack callback;
                    if (!_notificationQueues[i].TryDequeue(out callback)) continue;
                    // A callback that reports failure is passed over; the dispatcher goes on with
                    // the rest.
                    callback.DoNotify();

                    // The loop's increment turns -1 into 0, restarting at Highest: with Highest
                    // holding A and Normal holding B and C, the order is A, B, C, and a Highest
                    // item added while B runs goes before C.
                    i = -1;
                }
            }
        }

        /// <summary>
        /// Enumerates the queue; EventHandlerCallBack does not override Equals, so only the same
        /// instance matches.
        /// </summary>
        public bool ContainsHandler<T>(EventHandlerCallBack<T> call_back, ActionPriority priority = ActionPriority.Normal)
        {
            return _notificationQueues[(int) priority].Contains(call_back);
        }

        /// <summary>
        /// Looks at the newest item of that priority; false when the queue is empty or that item is
        /// not an EventHandlerCallBack of this T.
        /// </summary>
        public bool PeekLast<T>(out EventHandlerCallBack<T> call_back, ActionPriority priority = ActionPriority.Normal)
        {
            call_back = _notificationQueues[(int)priority].LastOrDefault() as EventHandlerCallBack<T>;
            return call_back != null;
        }

        /// <summary>
        /// Enqueue comes before Set, so the woken dispatcher finds the item.
        /// </summary>
        public void RegisterCallBack<T>(EventHandlerCallBack<T> call_back, ActionPriority priority = ActionPriority.Normal)
        {

            ThrowIfDisposed();

            _notificationQueues[(int)priority].Enqueue(call_back);
            _writeResetEvent.Set();
        }
        public void Add(Func<bool> notify_delegate, ActionPriority priority = ActionPriority.Normal)
        {
            ThrowIfDisposed();

            _notificationQueues[(int)priority].Enqueue(new CallBackDelegateWrapper(notify_delegate));
            _writeResetEvent.Set();
        }

        private void ThrowIfDisposed()
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException(string.Format("This object {0} is already disposed.", GetType()));
            }
        }

        /// <summary>
        /// Setting the event after Cancel wakes a dispatcher blocked in WaitOne so it sees the
        /// cancellation and exits; Join waits at most one second before the token source and event
        /// are disposed.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;
            _cts.Cancel();
            _writeResetEvent.Set();
            try
            {
                _threadDispatcher.Join(1000);
            }
            catch (Exception)
            {
            }
            _cts.Dispose();
            _writeResetEvent.Dispose();
        }
    }

    /// <summary>
    /// Counts users of a shared executor; the count starts at zero and a release below zero throws
    /// OverflowException.
    /// </summary>
    internal class InstanceCounterExecutor
    {
        public readonly QueueFunctionExecutor Executor;
        private int _refCounter;

        public InstanceCounterExecutor(QueueFunctionExecutor executor)
        {
            Executor = executor;
        }

        public void AddRef()
        {
            var res = Interlocked.Increment(ref _refCounter);
            Console.WriteLine($"Add ref: {res}");
        }
        public int ReleaseRef()
        {
            var res = Interlocked.Decrement(ref _refCounter);
            Console.WriteLine($"Release Ref: {res}");
            if (res < 0) throw new OverflowException();
            return res;
        }
    }


    /// <summary>
    /// Singleton pool; every lookup and release runs inside a DbgLock scope on the singleton
    /// instance.
    /// </summary>
    public class QueueFunctionExecutorPool
    {
        private static readonly QueueFunctionExecutorPool _queueFunctionExecutor = new QueueFunctionExecutorPool();
        public static QueueFunctionExecutorPool QueueFunctionExecutor => _queueFunctionExecutor;

        private readonly Dictionary<string, InstanceCounterExecutor> _functionExecutors = new Dictionary<string, InstanceCounterExecutor>();

        private QueueFunctionExecutorPool()
        {
            
        }

        /// <summary>
        /// Creates the executor on first request, with thread name "NotifyQueue:" plus the name,
        /// and counts every call, so each call needs a matching ReleaseFunctionExecutor.
        /// </summary>
        public QueueFunctionExecutor GetFunctionExecutor(string executor_name)
        {
            using (var l = new DbgLock(_queueFunctionExecutor))
            {
                InstanceCounterExecutor res;
                if (!_functionExecutors.TryGetValue(executor_name, out res))
                {
                    res = ValueFactory(executor_name);
                    _functionExecutors.Add(executor_name, res);
                }
                res.AddRef();
                return res.Executor;
            }
        }

        private InstanceCounterExecutor ValueFactory(string key)
        {
            return new InstanceCounterExecutor(new QueueFunctionExecutor(string.Format("NotifyQueue:{0}", key)));
        }

        /// <summary>
        /// Unknown names are ignored. The executor is removed and disposed only when the count
        /// reaches zero: after two gets the first release leaves 1, the second disposes it, and a
        /// later get builds a new one.
        /// </summary>
        public void ReleaseFunctionExecutor(string executor_name)
        {
            using (var l = new DbgLock(_queueFunctionExecutor))
            {

                InstanceCounterExecutor executor;
                if (!_functionExecutors.TryGetValue(executor_name, out executor))
                {
                    return;
                }

                if(executor.ReleaseRef() != 0) return;
                if (_functionExecutors.Remove(executor_name))
                {
                    executor.Executor.Dispose();
                }
            }
        }
    }

    public class SafeTimer : IDisposable
    {
        private readonly Timer _timer;
        private readonly ManualResetEvent _resetEvent;
        /// <summary>
        /// Holds a TimerStates value; Transit marks a thread in the middle of a change and makes
        /// others spin or wait.
        /// </summary>
        private volatile int _timerState;
        private volatile TimerCallback _elapsed;

        /// <summary>
        /// Stopped and ReadyToStart are idle, disabled or armed; InCallback and StoppedInCallback
        /// mean a callback is running, and it ends in ReadyToStart or Stopped respectively.
        /// </summary>
        private enum TimerStates
        {
            ReadyToStart,
            InCallback,
            Stopped,
            StoppedInCallback,
            Transit,
            Disposed
        }

        /// <summary>
        /// Id of the thread running the callback, null otherwise; lets Start, Stop and Dispose skip
        /// waiting for the event when called from the callback itself, which would otherwise wait
        /// on its own completion.
        /// </summary>
        private int? _threadId;

        public TimerCallback Elapsed
        {
            get { return _elapsed; }
            set { _elapsed = value; }
        }

        public SafeTimer(TimerCallback timer_callback, object state = null)
        {
            _timerState = (int)TimerStates.Stopped;
            _elapsed = timer_callback;
            // Signalled means no callback is running; Callback resets it for the duration of the
            // user callback.
            _resetEvent = new ManualResetEvent(true);
            // Created disabled; nothing fires until Start.
            _timer = new Timer(Callback, state, Timeout.Infinite, Timeout.Infinite);
        }

        private void Callback(object state)
        {

            // Only an armed timer enters the callback: a tick arriving in Stopped, InCallback,
            // Transit or Disposed is dropped, which keeps ticks from overlapping.
            if (Interlocked.CompareExchange(ref _timerState, (int)TimerStates.InCallback, (int)TimerStates.ReadyToStart) !=
                (int)TimerStates.ReadyToStart)
            {
                return;
            }

            _resetEvent.Reset();
            try
            {
                _threadId = Thread.CurrentThread.ManagedThreadId;
                _elapsed(state);
            }
            finally
            {
                _threadId = null;
                // The event is set before the state moves on, so a thread that holds Transit while
                // waiting for it can finish, and ChangeAfterCallbackState's retry then completes.
                _resetEvent.Set();

                if (_timerState == (int)TimerStates.Disposed)
                    _resetEvent.Dispose();
                else
                    ChangeAfterCallbackState();
            }
        }

        /// <summary>
        /// Moves InCallback to ReadyToStart or StoppedInCallback to Stopped, retrying while another
        /// thread holds Transit.
        /// </summary>
        private void ChangeAfterCallbackState()
        {
            do
            {
                if (Interlocked.CompareExchange(ref _timerState,
                                                (int)TimerStates.ReadyToStart,
                                                (int)TimerStates.InCallback) == (int)TimerStates.InCallback)
                {
                    return;
                }
            } while (Interlocked.CompareExchange(ref _timerState,
                                                 (int)TimerStates.Stopped,
                                                 (int)TimerStates.StoppedInCallback) !=
                     (int)TimerStates.StoppedInCallback);
        }

        /// <summary>
        /// Each attempt handles one state; if the state changes between the read and the attempt,
        /// none succeeds and the loop reads it again. While a callback runs, Start keeps or
        /// restores InCallback and reschedules after the callback ends, unless that callback is the
        /// caller.
        /// </summary>
        public bool Start(int due_time, int period)
        {
            for (;;)
            {
                var curent_state = _timerState;
                switch (curent_state)
                {
                    case (int)TimerStates.Transit:
                        Thread.SpinWait(100);
                        if (Thread.CurrentThread.ManagedThreadId != _threadId)
                        {
                            _resetEvent.WaitOne();
                            continue;
                        }
                        // Reached only on the callback thread, where waiting on the event would
                        // never end since it is set only after this callback; it reschedules
                        // directly.
                        return _timer.Change(due_time, period);
                    case (int)TimerStates.Disposed:
                        return false;
                }

                if (
                    TryChangeStateViaTransit(TimerStates.StoppedInCallback, TimerStates.InCallback,
                                             () =>
                                             {
                                                 if (Thread.CurrentThread.ManagedThreadId != _threadId)
                                                 {
                                                     _resetEvent.WaitOne();
                                                 }
                                                 _timer.Change(due_time, period);
                                             }))
                {
                    return true;
                }

                if (
                    TryChangeStateViaTransit(TimerStates.InCallback, TimerStates.InCallback,
                                             () =>
                                             {
                                                 if (Thread.CurrentThread.ManagedThreadId != _threadId)
                                                 {
                                                     _resetEvent.WaitOne();
                                                 }

                                                 _timer.Change(due_time, period);
                                             }))
                {
                    return true;
                }


                if (
                    TryChangeStateViaTransit(TimerStates.ReadyToStart, TimerStates.ReadyToStart,
                                             () => _timer.Change(due_time, period)))
                {
                    return true;
                }

                // Stopped to ReadyToStart arms the timer for the next tick.
                if (
                    TryChangeStateViaTransit(TimerStates.Stopped, TimerStates.ReadyToStart,
                                             () => _timer.Change(due_time, period)))
                {
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Mirror of Start: a running callback is marked StoppedInCallback so it ends in Stopped,
        /// and an armed timer goes to Stopped; the timer is disabled with Timeout.Infinite in each
        /// case.
        /// </summary>
        public bool Stop()
        {
            for (;;)
            {
                var curent_state = _timerState;
                switch (curent_state)
                {
                    case (int)TimerStates.Transit:
                        Thread.SpinWait(100);
                        if (Thread.CurrentThread.ManagedThreadId != _threadId)
                        {
                            _resetEvent.WaitOne();
                            continue;
                        }
                        return _timer.Change(Timeout.Infinite, Timeout.Infinite);
                    case (int)TimerStates.Disposed:
                        return false;
                }

                if (
                    TryChangeStateViaTransit(TimerStates.InCallback, TimerStates.StoppedInCallback,
                                             () =>
                                             {
                                                 if (Thread.CurrentThread.ManagedThreadId != _threadId)
                                                 {
                                                     _resetEvent.WaitOne();
                                                 }
                                                 _timer.Change(Timeout.Infinite, Timeout.Infinite);
                                             }))
                {
                    return true;
                }

                if (
                    TryChangeStateViaTransit(TimerStates.StoppedInCallback, TimerStates.StoppedInCallback,
                                             () =>
                                             {
                                                 if (Thread.CurrentThread.ManagedThreadId != _threadId)
                                                 {
                                                     _resetEvent.WaitOne();
                                                 }
                                                 _timer.Change(Timeout.Infinite, Timeout.Infinite);
                                             }))
                {
                    return true;
                }


                if (
                    TryChangeStateViaTransit(TimerStates.ReadyToStart, TimerStates.Stopped,
                                             () => _timer.Change(Timeout.Infinite, Timeout.Infinite)))
                {
                    return true;
                }

                if (
                    TryChangeStateViaTransit(TimerStates.Stopped, TimerStates.Stopped,
                                             () => _timer.Change(Timeout.Infinite, Timeout.Infinite)))
                {
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Waits for a running callback to finish, then disposes the timer and event. Called from
        /// inside the callback, the event is disposed when the callback ends.
        /// </summary>
        public void Dispose()
        {
            for (;;)
            {
                // From other threads only a Stopped or ReadyToStart timer can go to Disposed; a
                // second Dispose finds Disposed and leaves the loop.
                if (
                    TryChangeStateViaTransit(TimerStates.Stopped, TimerStates.Disposed, () => { }) ||
                    TryChangeStateViaTransit(TimerStates.ReadyToStart, TimerStates.Disposed,
                                             () => _timer.Change(Timeout.Infinite, Timeout.Infinite)) ||
                    _timerState == (int)TimerStates.Disposed)
                {
                    break;
                }

                // Another thread holds Transit: wait for any running callback to end, then retry.
                if (_timerState == (int)TimerStates.Transit)
                {
                    Thread.SpinWait(100);
                    _resetEvent.WaitOne();
                }
                else if (Thread.CurrentThread.ManagedThreadId == _threadId)
                {
                    // Inside the callback: no waiting; the callback's finish step disposes the event.
                    if (TryChangeStateViaTransit(TimerStates.StoppedInCallback, TimerStates.Disposed,
                                                 () => _timer.Change(Timeout.Infinite, Timeout.Infinite)) ||
                        TryChangeStateViaTransit(TimerStates.InCallback, TimerStates.Disposed,
                                                 () => _timer.Change(Timeout.Infinite, Timeout.Infinite)))
                    {
                        _timer.Dispose();
                        return;
                    }
                }
                else if (
                    !TryChangeStateViaTransit(TimerStates.StoppedInCallback, TimerStates.StoppedInCallback,
                                              () => _resetEvent.WaitOne()))
                {
                    // Holds Transit until the callback's event is set; the callback then moves to
                    // ReadyToStart or Stopped, which the next pass turns into Disposed.
                    TryChangeStateViaTransit(TimerStates.InCallback, TimerStates.InCallback,
                                             () => _resetEvent.WaitOne());
                }
            }

            if (_timer != null)
            {
                _timer.Dispose();
            }
            if (_resetEvent != null)
            {
                _resetEvent.Dispose();
            }
        }

        /// <summary>
        /// Transit works as a short lock: the plain read avoids a compare-exchange when the state
        /// already differs, the action runs while others see Transit, and the state is then
        /// published as new_state. Returns false without running the action when expected_state was
        /// not current.
        /// </summary>
        private bool TryChangeStateViaTransit(TimerStates expected_state, TimerStates new_state, Action action_in_transit)
        {
            if (_timerState != (int)expected_state ||
                Interlocked.CompareExchange(ref _timerState, (int)TimerStates.Transit, (int)expected_state) !=
                (int)expected_state)
                return false;
            action_in_transit();
            Interlocked.CompareExchange(ref _timerState, (int)new_state, (int)TimerStates.Transit);
            return true;
        }
    }
}
