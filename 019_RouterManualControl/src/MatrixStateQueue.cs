using System.Collections.Generic;

namespace RouterManualControl
{
    /// <summary>
    /// Matrix notices arrive on the protocol's thread and are only queued here; a window's UI
    /// timer calls CheckQueueState, which raises the events in the order the states were queued,
    /// on the UI thread.
    /// </summary>
    public class MatrixStateQueue
    {
        private readonly Queue<MatrixQueueState> states = new Queue<MatrixQueueState>();

        public event MatrixEvent OnMatrixStateConnectedEvent;
        public event MatrixEvent OnMatrixStateDisconnectedEvent;
        public event MatrixEvent OnMatrixStateConfigLoadedEvent;
        public event MatrixEvent OnMatrixPflItemsLoadedEvent;
        public event MatrixEvent OnMatrixLayoutItemsLoadedEvent;
        public event MatrixEvent OnMatrixStateItemsLoadedEvent;
        public event MatrixEvent OnMatrixIndicatorSettingsEvent;

        public void AddStateToQueue(MatrixQueueState state)
        {
            lock (states)
                states.Enqueue(state);
        }

        /// <summary>
        /// Raises the event of each queued state; states a handler queues meanwhile wait for the
        /// next call.
        /// </summary>
        public void CheckQueueState()
        {
            MatrixQueueState[] queued;
            lock (states)
            {
                queued = states.ToArray();
                states.Clear();
            }

            foreach (MatrixQueueState state in queued)
            {
                MatrixEvent handler = null;
                switch (state)
                {
                    case MatrixQueueState.Connected:
                        handler = OnMatrixStateConnectedEvent;
                        break;
                    case MatrixQueueState.Disconnected:
                        handler = OnMatrixStateDisconnectedEvent;
                        break;
                    case MatrixQueueState.ConfigLoaded:
                        handler = OnMatrixStateConfigLoadedEvent;
                        break;
                    case MatrixQueueState.PflItemsLoaded:
                        handler = OnMatrixPflItemsLoadedEvent;
                        break;
                    case MatrixQueueState.LayoutItemsLoaded:
                        handler = OnMatrixLayoutItemsLoadedEvent;
                        break;
                    case MatrixQueueState.ItemsLoaded:
                        handler = OnMatrixStateItemsLoadedEvent;
                        break;
                    case MatrixQueueState.IndicatorSettings:
                        handler = OnMatrixIndicatorSettingsEvent;
                        break;
                }
                if (handler != null)
                    handler();
            }
        }
    }
}
