using System;
using System.Collections.Generic;
using D23API.Broadcasts.Models;

namespace D23API.Broadcasts.Managers
{
    /// <summary>
    /// Broadcast access for a network. The owner_window parameters are native window handles for
    /// dialogs.
    /// </summary>
    public interface IBroadcastDataManager
    {
        void ShowBroadcastEditor(IntPtr owner_window, int network_id);
        /// <summary>
        /// selected_id is the broadcast preselected when the selector opens.
        /// </summary>
        IBroadcast ShowBroadcastSelector(IntPtr owner_window, int network_id, int selected_id);
        bool RefreshBroadcastCache();
        /// <summary>
        /// Cached counterpart of GetBroadcast; RefreshBroadcastCache reloads the cache and returns
        /// a bool.
        /// </summary>
        IBroadcast GetBroadcastCached(int broadcast_id);
        /// <summary>
        /// Raised when broadcast data changes so holders of cached results can reload.
        /// </summary>
        event EventHandler DataChanged;

        /// <summary>
        /// Получить трасляцию.
        /// </summary>
        /// <param name="broadcast_id">Идентификатор трансляции.</param>
        IBroadcast GetBroadcast(int broadcast_id);

        /// <summary>
        /// Получает список трансляций.
        /// </summary>
        /// <param name="network_id">Если не задано (null) - получить все трансляции всех сетей.</param>
        IEnumerable<IBroadcast> GetBroadcasts(int? network_id);

        /// <summary>
        /// Получает распределенные элементы трансляции для задвнного периода. События распределяются по датам в указанном периоде.
        /// </summary>
        IEnumerable<IBroadcastPosition> GetBroadcastIntervalItems(int network_id, IBroadcast broadcast, DateTime begin, DateTime end);
    }
}
