namespace Solrovan.Events
{
    /// <summary>
    /// Это интерфейс обратного вызова от EventManager
    /// </summary>
    public interface IEventEndPoint
    {
        /// <summary>
        /// Endpoint name for targeted events.
        /// </summary>
        string EventEndPointName { get; }

        /// <summary>
        /// This method will get the events before other subcribers in order event subscriptions.
        /// If function return false, the event will pass to other handler else it will be canceled.
        /// </summary>
        bool OnAcceptEvent(IEvent evt);

        /// <summary>
        /// Метод, вызываемый при возникновении события, на которое подписался EventEndPoint
        /// </summary>
        /// <param name="incoming">Incoming event</param>
        /// <returns>Outgoind response event</returns>
        IEvent OnEvent(IEvent incoming);
    }
}
