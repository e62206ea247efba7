using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CommonUtils;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.Utils.EventManagers.Sequences
{
    /// <summary>
    /// Fires a list of request events one after another: each next one when the reply with the
    /// same Guid came back Done. A Failed reply ends the sequence as Failed, no reply within the
    /// timeout as Timeout.
    /// </summary>
    public class LocalEventSequenceExecutor : BaseNotifier, ILocalEventSubscriber
    {
        private readonly IReadOnlyList<ILocalEvent> _events;
        private readonly ILocalEventManager _eventManager;
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        private readonly object _lock = new object();
        private Guid _waitedGuid;
        private TaskCompletionSource<LocalEventType> _reply;
        private EventSequenceStatus _status;

        public LocalEventSequenceExecutor(IReadOnlyList<ILocalEvent> events, ILocalEventManager event_manager)
        {
            _events = events;
            _eventManager = event_manager;
        }

        public string LocalSubscriberName => nameof(LocalEventSequenceExecutor);

        /// <summary>
        /// Caller's object carried with the sequence.
        /// </summary>
        public object Param { get; set; }

        public TimeSpan ReplyTimeout { get; set; } = TimeSpan.FromSeconds(10);

        public EventSequenceStatus Status
        {
            get => _status;
            private set
            {
                if (_status == value) return;
                _status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        public void Start()
        {
            _eventManager.Subscribe(this);
            Status = EventSequenceStatus.InProgress;
            Task.Run(Run);
        }

        private async Task Run()
        {
            var status = EventSequenceStatus.Done;
            foreach (var evt in _events)
            {
                if (_cts.IsCancellationRequested)
                {
                    status = EventSequenceStatus.Canceled;
                    break;
                }

                var reply = new TaskCompletionSource<LocalEventType>();
                lock (_lock)
                {
                    _waitedGuid = evt.Guid;
                    _reply = reply;
                }

                _eventManager.FireEvent(evt);

                var done = await Task.WhenAny(reply.Task, Task.Delay(ReplyTimeout, _cts.Token).ContinueWith(t => { })).ConfigureAwait(false);
                if (done != reply.Task)
                {
                    status = _cts.IsCancellationRequested ? EventSequenceStatus.Canceled : EventSequenceStatus.Timeout;
                    break;
                }

                if (reply.Task.Result == LocalEventType.Failed)
                {
                    status = EventSequenceStatus.Failed;
                    break;
                }
            }

            _eventManager.Unsubscribe(this);
            if (Status != EventSequenceStatus.Disposed)
                Status = status;
        }

        public void OnLocalEvent(ILocalEvent incoming)
        {
            if (incoming.Type != LocalEventType.Done && incoming.Type != LocalEventType.Failed)
                return;

            TaskCompletionSource<LocalEventType> reply;
            lock (_lock)
            {
                if (_reply == null || incoming.Guid != _waitedGuid)
                    return;
                reply = _reply;
                _reply = null;
            }

            reply.TrySetResult(incoming.Type);
        }

        public void Dispose()
        {
            _cts.Cancel();
            _eventManager.Unsubscribe(this);
            Status = EventSequenceStatus.Disposed;
        }
    }
}
