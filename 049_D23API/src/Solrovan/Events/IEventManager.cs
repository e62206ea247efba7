namespace Solrovan.Events
{
    /// <summary>
    /// SendEvent blocks until a reply or a timeout, which defaults to 10000 ms (10 s). FireEvent
    /// does not wait.
    /// </summary>
    public interface IEventManager
    {
        /// <summary>
        /// Локальное имя хоста
        /// </summary>
        string HostName { get; }

        /// <summary>
        /// Creates an empty event to fill and send.
        /// </summary>
        IEvent CreateDigiEvent();

        /// <summary>
        /// Send asynchronous event
        /// </summary>
        bool FireEvent(IEvent evt);

        /// <summary>
        /// Send synchronous event - the function should wait for target or server response or timeout.
        /// </summary>
        IEvent SendEvent(IEvent evt, int timeout_ms = 10000);

        /// <summary>
        /// Установить соединение с сервером событий Synergy
        /// </summary>
        /// <param name="target">Ссылка на метод обратного вызова EventEndPoint</param>
        /// <param name="notification_thread_name">Имя потока события</param>
        /// <returns>Интерфейс соединения с сервером событий Synergy</returns>
        IEventServerConnection Connect(IEventEndPoint target, string notification_thread_name);

        /// <summary>
        /// Turns off logging for events matching the type, sender and receiver.
        /// </summary>
        void DisableLog(string evt_type, string sender, string receiver);

    }
}
