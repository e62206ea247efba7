using System.Collections.Generic;
namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Метаданные события интерфейса
    /// </summary>
    public class UiEventMeta
    {
        /// <summary>
        /// Инициализирует экземпляр класса с указанным событием интерфейса
        /// </summary>
        /// <param name="evt">Событие интерфейса</param>
        public UiEventMeta(UiEvents evt)
        {
            UIEvent = evt;
        }

        /// <summary>
        /// Инициализирует экземпляр класса с указанным событием интерфейса и указанными метаданными
        /// </summary>
        /// <param name="evt">Событие интерфейса</param>
        /// <param name="meta">Метаданные</param>
        public UiEventMeta(UiEvents evt, object meta)
        {
            UIEvent = evt;
            Meta = meta;
        }

        /// <summary>
        /// Событие интерфейса
        /// </summary>
        public UiEvents UIEvent { get; private set; }
        /// <summary>
        /// Метаданные
        /// </summary>
        public object Meta { get; private set; }
    }
    /// <summary>
    /// Обновление событий интерфейса
    /// </summary>
    public class UpdateUIEvents
    {
        /// <summary>
        /// Инициализирует экземпляр класса
        /// </summary>
        public UpdateUIEvents() { }
        /// <summary>
        /// Регистрация событий интерфейса
        /// </summary>
        /// <param name="event_type">Тип события</param>
        /// <param name="update_function">Обновляющая функция</param>
        public void RegisterFunction(UiEvents event_type, System.Action<UiEventMeta> update_function)
        {
            // Registering a second handler for the same event type replaces the first one.
            lock (_registeredFunctions)
            {
                _registeredFunctions[event_type] = update_function;
            }
        }
        /// <summary>
        /// Добавить событие с метаданными
        /// </summary>
        /// <param name="ui_event_meta">Событие интерфейса</param>
        public void PushEvent(UiEventMeta ui_event_meta)
        {
            // The queue lock lets events be pushed from other threads while Update drains the
            // queue.
            lock (_uiEventsQueue)
            {
                _uiEventsQueue.Enqueue(ui_event_meta);
            }
        }
        /// <summary>
        /// Добавить событие
        /// </summary>
        /// <param name="ui_event">Событие интерфейса</param>
        public void PushEvent(UiEvents ui_event)
        {
            lock (_uiEventsQueue)
            {
                _uiEventsQueue.Enqueue(new UiEventMeta(ui_event));
            }
        }
        /// <summary>
        /// Обновить событие интерфейса
        /// </summary>
        public void Update()
        {
            lock (_uiEventsQueue)
            {
                // Handlers run while the queue lock is held, so a handler that pushes an event
                // blocks another thread's push until the drain finishes.
                while (_uiEventsQueue.Count > 0)
                {
                    UiEventMeta _event_meta = _uiEventsQueue.Dequeue();
                    lock (_registeredFunctions)
                    {
                        // Reaching an event type with no handler ends the whole pass: that event
                        // is dropped and later events stay queued until the next Update.
                        if (!_registeredFunctions.ContainsKey(_event_meta.UIEvent))
                            return;
                        _registeredFunctions[_event_meta.UIEvent](_event_meta);
                    }
                }
            }
        }
        Dictionary<UiEvents, System.Action<UiEventMeta>> _registeredFunctions = new Dictionary<UiEvents, System.Action<UiEventMeta>>();
        Queue<UiEventMeta> _uiEventsQueue = new Queue<UiEventMeta>();
    }
}
