/*
 * Static entry point for reading broadcasts. It finds a broadcast data manager through the
 * Solrovan plugin manager on first use and forwards calls to it. Results are wrapped in
 * BroadcastFilter or copied into lists. A missing manager or a null answer becomes null or an
 * empty list, so the list-returning methods never return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using D23API.Broadcasts.Managers;
using D23API.Broadcasts.Models;
using Solrovan;

namespace MediaPlanner.ObjectModel
{
    static public class BroadcastUtils
    {
        /// <summary>
        /// Marked volatile so the read outside the lock in DataManager sees a manager published by
        /// another thread.
        /// </summary>
        private static volatile IBroadcastDataManager _dataManager;
        private static readonly object _dataManagerLock = new object();
        private static IBroadcastDataManager DataManager
        {
            get
            {
                // Fast path without the lock once the manager is known. The second check under the
                // lock stops two threads from importing it twice.
                if (_dataManager != null)
                    return _dataManager;

                lock (_dataManagerLock)
                {
                    if (_dataManager != null)
                        return _dataManager;

                    // The as cast gives null if the import returns nothing of the right type. The
                    // field then stays null, and the import is tried again on the next access.
                    _dataManager = SolrovanEnvironment.PluginManagerImpl.CompositeImport(typeof(IBroadcastDataManager)) as IBroadcastDataManager;
                }

                return _dataManager;
            }
        }

        #region Методы для работы с трансляциями

        /// <summary>
        /// Возвращает конкретную трансляцию по ее id
        /// Ищет непосредственно типа BroadcastFilter
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static BroadcastFilter GetBroadcast(int id)
        {
            // Returns null both when no manager is available and when the manager knows no
            // broadcast with this id.
            if (DataManager == null)
                return null;

            var broadcast = DataManager.GetBroadcast(id);

            if (broadcast != null)
                return new BroadcastFilter(broadcast);

            return null;
        }

        /// <summary>
        /// Полусает список трансляций - объектов Broadcast
        /// </summary>
        /// <returns>Список трансляций</returns>
        public static List<BroadcastFilter> GetBroadcasts(int? network_id = null)
        {
            // A null network_id is passed on to the manager unchanged.
            if (DataManager == null)
                return new List<BroadcastFilter>();

            var broadcast_datas = DataManager.GetBroadcasts(network_id);

            if (broadcast_datas == null)
                return new List<BroadcastFilter>();

            return broadcast_datas.Select(x => new BroadcastFilter(x)).ToList();
        }

        /// <summary>
        /// Возвращение интервала кадров трансляций
        /// </summary>
        /// <param name="network_id">id сети</param>
        /// <param name="broadcast">трансляция, начиная с которой нужно получить кадры</param>
        /// <param name="begin">начало периода</param>
        /// <param name="end">конец периода</param>
        /// <returns>список кадров трансляций</returns>
        public static List<IBroadcastPosition> GetBroadcastIntervalItems(int network_id, IBroadcast broadcast, DateTime begin, DateTime end)
        {
            if (DataManager == null)
                return new List<IBroadcastPosition>();

            var broadcast_positions = DataManager.GetBroadcastIntervalItems(network_id, broadcast, begin, end);

            if (broadcast_positions == null)
                return new List<IBroadcastPosition>();

            // Copies the manager's sequence into a new list, so the caller gets a list of its own.
            return broadcast_positions.ToList();
        }


        #endregion
    }
}
