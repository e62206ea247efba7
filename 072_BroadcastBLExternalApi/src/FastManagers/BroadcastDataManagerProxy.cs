/*
 * Exposes the shared BroadcastDataManager to plugin hosts by exporting it as
 * IBroadcastDataManager. Each member only forwards to BroadcastDataManager.Instance, so the first
 * call through any proxy creates the singleton. Every proxy instance therefore shares one cache,
 * one model manager and one DataChanged event.
 */
using System;
using System.Collections.Generic;
using BroadcastBL.ExternalApi.Utils;
using D23API.Broadcasts.Managers;
using D23API.Broadcasts.Models;
using Solrovan.Plugins;

namespace BroadcastBL.ExternalApi.FastManagers {
	/// <summary>
	/// Для MyWin и прочего, через proxy плагина
	/// </summary>
	[Exporting(typeof(IBroadcastDataManager), CreationPolicy.Any)]
	public class BroadcastDataManagerProxy : IBroadcastDataManager {
        /// <summary>
        /// The add and remove accessors attach handlers straight to the singleton's event. Handlers
        /// therefore receive the BroadcastDataManager as sender, and a handler added through one
        /// proxy can be removed through another.
        /// </summary>
        public event EventHandler DataChanged {
            add => BroadcastDataManager.Instance.DataChanged += value;
            remove => BroadcastDataManager.Instance.DataChanged -= value;
        }

        public void ShowBroadcastEditor(IntPtr owner_window, int network_id) {
            BroadcastDataManager.Instance.ShowBroadcastEditor(owner_window, network_id);
        }

        public IBroadcast ShowBroadcastSelector(IntPtr owner_window, int network_id, int selected_id) {
            return BroadcastDataManager.Instance.ShowBroadcastSelector(owner_window, network_id, selected_id);
        }

        public bool RefreshBroadcastCache() {
            return BroadcastDataManager.Instance.RefreshBroadcastCache();
        }

        public IBroadcast GetBroadcastCached(int broadcast_id) {
            return BroadcastDataManager.Instance.GetBroadcastCached(broadcast_id);
        }

        public IBroadcast GetBroadcast(int broadcast_id) {
            return BroadcastDataManager.Instance.GetBroadcast(broadcast_id);
        }

        public IEnumerable<IBroadcast> GetBroadcasts(int? network_id) {
            return BroadcastDataManager.Instance.GetBroadcasts(network_id);
        }

        public IEnumerable<IBroadcastPosition> GetBroadcastIntervalItems(int network_id, IBroadcast broadcast, DateTime begin, DateTime end) {
            return BroadcastDataManager.Instance.GetBroadcastIntervalItems(network_id, broadcast, begin, end);
        }
    }
}
