namespace Solrovan.Events
{
    #region Интерфейс сетевого подключения к EventManager

    /// <summary>
    /// Сетевое подключение к EventManager
    /// </summary>
    public interface IEventServerConnection
    {
        /// <summary>
        /// Статус сетевого подключения
        /// </summary>
        bool Connected{get;}

        /// <summary>
        /// Закрывает соединение
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Подписка на событие от ТЕХНОЛОГИИ
        /// </summary>
        /// <param name="type">Тип события</param>
        /// <param name="receiver">Имя получателя события</param>
        /// <param name="sender">Имя отправителя события</param>
        void Subscribe(string type, string receiver, string sender, string host_name);

        /// <summary>
        /// Подписка на событие от ТЕХНОЛОГИИ
        /// </summary>
        /// <param name="type">Тип события</param>
        /// <param name="receiver">Имя получателя события</param>
        /// <param name="sender">Имя отправителя события</param>
        void Subscribe(string type, string receiver, string sender);

        /// <summary>
        /// Отмена подписки на получение событий от ТЕХНОЛОГИИ
        /// </summary>
        void UnSubscribe();
    }
    #endregion //Интерфейсы
}
