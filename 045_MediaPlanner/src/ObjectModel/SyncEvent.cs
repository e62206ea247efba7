namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Событие синхронизации
    /// </summary>
    public class SyncEvent
    {
        /// <summary>
        /// Set only in the constructor; the type of an event cannot change afterwards.
        /// </summary>
        private SyncEventType syncEventType;

        /// <summary>
        /// Инициализирует событие синхронизации указанного типа
        /// </summary>
        /// <param name="eventType">Тип события</param>
        public SyncEvent(SyncEventType eventType)
        {
            syncEventType = eventType;
        }

        /// <summary>
        /// Тип события синхронизации
        /// </summary>
        public SyncEventType SyncEventType
        {
            get { return syncEventType; }
        }
    }
}
