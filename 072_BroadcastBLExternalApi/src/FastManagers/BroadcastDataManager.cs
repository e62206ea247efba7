/*
 * Gives direct callers one lazily created shared manager for opening the broadcast editor and
 * selector dialogs and for reading broadcasts. The constructor calls AppModel.Init with a
 * BroadcastModelManager factory, then builds a cached provider from the BROADCASTBL connection
 * string and forwards that provider's DataChanged events as its own, then takes its model manager
 * from AppModel's builder. The dialogs work through AppModel.BroadcastModelManager.
 * GetBroadcastCached reads the provider's in-memory cache, while GetBroadcast, GetBroadcasts and
 * GetBroadcastIntervalItems go to the model manager. Every public method catches exceptions and
 * logs them to AppModel.DebugLog; those that return something return null or false instead of
 * throwing.
 */
using BroadcastBL.ExternalApi.Utils;
using BroadcastBL.DataModel.Caches;
using BroadcastBL.DataModel.Contexts;
using BroadcastBL.DataModel.ModelProviders;
using BroadcastBL.Model;
using BroadcastBL.Model.Managers;
using BroadcastBL.Model.Models;
using BroadcastBL.UI.ViewModels.Dialogs;
using BroadcastBL.UI.ViewModels.Dialogs.Broadcasts;
using D23API.Broadcasts.Managers;
using D23API.Broadcasts.Models;
using Solrovan.Sys;
using System;
using System.Collections.Generic;
using System.Linq;
using CommonUtils.Log.Helpers;

namespace BroadcastBL.ExternalApi.FastManagers {
	/// <summary>
	/// Для запуска редактора и прочего, минуя proxy плагина - для прямого запуска
	/// </summary>
	public class BroadcastDataManager : IBroadcastDataManager {
		/// <summary>
		/// Lazy&lt;T&gt; with its default thread-safety mode runs the private constructor only
		/// once, even if several threads read Instance together for the first time.
		/// </summary>
		static readonly Lazy<BroadcastDataManager> _lazy = new Lazy<BroadcastDataManager>(() => new BroadcastDataManager());

		public static BroadcastDataManager Instance {
			get { return _lazy.Value; }
		}

		readonly BroadcastCachedDataProvider _cachedDataProvider;
		readonly IBroadcastModelManager _modelManager;

		BroadcastDataManager() {
			AppModel.Init(() => new BroadcastModelManager(BroadcastDbContextFactory.Build, new UniqueModelCache()));
			var csB = MdbEngine.GetDbConnectionString(DB_STR_TYPE.BROADCASTBL);
			_cachedDataProvider = new BroadcastCachedDataProvider(csB);
			// The event is raised again with this manager as the sender, so subscribers never see
			// the provider object.
			_cachedDataProvider.DataChanged += (sender, args) => DataChanged?.Invoke(this, args);
			_modelManager = AppModel.BroadcastModelManagerBuilder?.Invoke();
		}

		#region IBroadcastDataManager implemetation

		public event EventHandler DataChanged;

		public void ShowBroadcastEditor(IntPtr owner_window, int network_id) {
            try {
                AppModel.BroadcastModelManager.ClearCache();
                BroadcastDialogManager.ShowDialog(new BroadcastExtendedEditorViewModel(), owner_window);
                // force_timeout skips the 15-second throttle, so a refresh of the cache starts as
                // soon as the dialog closes. The refresh runs in the background and this call does
                // not wait for it.
                _cachedDataProvider.ScheduleCheckChanges(force_timeout:true);
            }
            catch (Exception ex) {
                AppModel.DebugLog?.Error("ShowBroadcastEditor fault", ExceptionExpander.Expand(ex));
            }
		}

		public IBroadcast ShowBroadcastSelector(IntPtr owner_window, int network_id, int selected_id) {
            try {
                AppModel.BroadcastModelManager.ClearCache();
                // ToList reads the broadcasts once, and that single list serves both the lookup
                // below and the view model.
                var broadcasts = AppModel.BroadcastModelManager.GetBroadcasts(network_id, true).ToList();
                // If no broadcast has selected_id, or the match is not a Broadcast, this is null
                // and the selector opens with nothing preselected.
                var selected = broadcasts.FirstOrDefault(x => x.Id == selected_id) as Broadcast;
                var vm = new BroadcastSelectorViewModel(broadcasts, TimeSpan.Zero, selected: selected);
                // Comparing with true makes both a cancelled dialog (false) and a null result
                // return null.
                return BroadcastDialogManager.ShowDialog(vm, owner_window) == true ? vm.SelectedBroadcast : null;
            }
            catch (Exception ex) {
                AppModel.DebugLog?.Error("ShowBroadcastSelector fault", ExceptionExpander.Expand(ex));
                return null;
            }
		}

		public bool RefreshBroadcastCache() {
            try {
                // Blocks until an update pass ends. It returns true even when that pass failed,
                // because UpdateData logs and swallows its own errors.
                _cachedDataProvider.RefreshBroadcastCacheSync();
                return true;
            }
            catch (Exception ex) {
                AppModel.DebugLog?.Error("RefreshBroadcastCache fault", ExceptionExpander.Expand(ex));
                return false;
            }
		}

		public IBroadcast GetBroadcastCached(int broadcast_id) {
            try {
                // Comes only from memory: an id that has not been loaded yet gives null. The call
                // may also start a background refresh.
                return _cachedDataProvider.GetBroadcastCached(broadcast_id);
            }
            catch (Exception ex) {
                AppModel.DebugLog?.Error("GetBroadcastCached fault", ExceptionExpander.Expand(ex));
                return null;
            }
		}

		public IBroadcast GetBroadcast(int broadcast_id) {
            try {
                return _modelManager.GetBroadcast(broadcast_id);
            }
            catch (Exception ex) {
                AppModel.DebugLog?.Error("GetBroadcast fault", ExceptionExpander.Expand(ex));
                return null;
            }
        }

		public IEnumerable<IBroadcast> GetBroadcasts(int? network_id) {
            try {
                return _modelManager.GetBroadcasts(network_id);
            }
            catch (Exception ex) {
                AppModel.DebugLog?.Error("GetBroadcasts fault", ExceptionExpander.Expand(ex));
                return null;
            }
		}

		public IEnumerable<IBroadcastPosition> GetBroadcastIntervalItems(int network_id, IBroadcast broadcast, DateTime begin, DateTime end) {
            try {
                // The day count includes both ends. For example, begin 10 Mar 23:00 and end 12 Mar
                // 01:00 gives (12 − 10) + 1 = 3 days; the same date for both gives 1.
                var days =
                    (end.Date - begin.Date).Days + 1;
                return _modelManager.GetBroadcastPositions(network_id, broadcast, begin, days);
            }
            catch (Exception ex) {
                AppModel.DebugLog?.Error("GetBroadcastPositions fault", ExceptionExpander.Expand(ex));
                return null;
            }
        }

		#endregion
	}
}
