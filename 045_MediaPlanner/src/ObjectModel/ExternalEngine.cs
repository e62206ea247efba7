/*
 * Thin bridge to the Solrovan host. It covers media database browsing, playback and editing, debug
 * logging under the MEDIA_PLANNER source, and permission checks.
 */
using Solrovan;
using Solrovan.Sys;

namespace MediaPlanner.ObjectModel {
	public class ExternalEngine {
		IMediaElem mediaElem;

		public ExternalEngine() {
			// Registers the MEDIA_PLANNER log source that both SendMessage overloads write to.
			DebugLog.Register("MEDIA_PLANNER", Properties.Resources.Str_PluginName, true);
		}

		public int[] GetTrailers(int parentWnd, MediaType type) {
			int[] result = null;
			SolrovanEnvironment.MdbEngineImpl.BrowseForDbItems(parentWnd, type, out result);
			return result;
		}

		public void PlayTrailer(int parentWnd, int dbItemId) {
			MdbEngine.PlayDbItem(parentWnd, dbItemId);
		}

		public void SendMessage(int importance, string msg) {
			// Logs at WARNING level whatever importance number is passed.
			DebugLog.DoDbgLog("MEDIA_PLANNER", "MSG", msg, EVT_LOG_TYPE.WARNING);
		}

		public void SendMessage(EVT_LOG_TYPE importance, string msg) {
			DebugLog.DoDbgLog("MEDIA_PLANNER", "MSG", msg, importance);
		}

		public bool EditTrailer(int parentWnd, int dbItemId) {
			return MdbEngine.EditDbItem(parentWnd, dbItemId);
		}

		public uint GetDefaultFrequency() {
			// Creates the media element on first use and reuses it for later calls.
			if (mediaElem == null)
				mediaElem = MdbEngine.CreateNewMediaElem();
			return mediaElem.SamplingFrequency;
		}

		public bool GetPermission(int permission) {
			// The integer is cast straight to RIGHTS, so callers must pass a valid RIGHTS value.
			return Administration.CheckPermission((RIGHTS)permission, null, null);
		}
	}
}
