using System;
using D23API.Broadcasts.Models;

namespace D23API.Broadcasts.Managers.BroadcastReleases
{
    /// <summary>
    /// Disposable; callers own the tracker and must dispose it.
    /// </summary>
    public interface IBroadcastReleaseTracker : IDisposable
    {
        /// <summary>
        /// Selects the network and date that GetRelease and DayIsEmpty refer to.
        /// </summary>
        void SetDate(int network_id, DateTime date);

        /// <summary>
        /// Получает релиз трансляции.
        /// </summary>
        /// <param name="start">Время начала интервала</param>
        /// <param name="duration">Длительность интервала</param>
        IBroadcastPosition GetRelease(TimeSpan start, TimeSpan duration);

        /// <summary>
        /// Возвращает <c>true</c>, если в таблице по текущей дате не было ни одного релиза.
        /// </summary>
        bool DayIsEmpty { get; }

        /// <summary>
        /// Stops DataChanged notifications.
        /// </summary>
        void StopNotify();
        event EventHandler DataChanged;
    }
}
