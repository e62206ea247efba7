/*
 * Drives a matrix router through an IMatrixControlProtocol. It turns caller requests and manager
 * events into protocol calls, and tags each call with a fresh GUID request id. Each request is
 * recorded in replyMap as a ReplyItem, and its own watcher thread raises a timeout. A normal
 * reply, an error or a timeout removes that entry and reports to the manager chosen by the type of
 * the stored object. Host and status replies keep CurMatrixStatus current, and a change from
 * inactive to active loads presets and macros. A timeout restarts the whole connection, which also
 * drops every other pending request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using MatrixTypes;
using D3API.Common.Generic;

namespace RouterManualControl
{
    /// <summary>
    /// Owns seven item managers plus three setting managers and acts for them. Load and save
    /// requests from the managers go out through MatrixProtocol. Replies are routed back to the
    /// managers through GetReplyByItem.
    /// </summary>
    public class MaxtixControl : IMatrixControl
    {
        /// <summary>
        /// Every request goes through this protocol object, and its events (subscribed in the
        /// constructor) drive all state changes here.
        /// </summary>
        private IMatrixControlProtocol MatrixProtocol;

        /// <summary>
        /// Created once and never replaced; replies only overwrite its Status and Type, so a
        /// reference obtained from the Status property keeps seeing later changes.
        /// </summary>
        private IMatrixStatus CurMatrixStatus = new MatrixStatus();
        /// <summary>
        /// Pending requests keyed by their GUID id; all access is under lock(replyMap) because
        /// timeouts arrive on ReplyItem watcher threads. Because PrepareReply first removes any
        /// entry with the same RequestCmd, at most one request per command string is tracked at a
        /// time.
        /// </summary>
        private Dictionary<string, ReplyItem> replyMap = new Dictionary<string, ReplyItem>();
        /// <summary>
        /// Replaced as a whole on every config reply; GetMatrixConfig and the pin lookups read it.
        /// </summary>
        private ThreadSafeList<MatrixPin> MatrixPinItems = new ThreadSafeList<MatrixPin>();

        private ICustomItemManager PresetMan = new CustomItemManager();
        private ICustomItemManager MacrosMan = new CustomItemManager();
        private ICustomItemManager TmplMan = new CustomItemManager();
        private IClippedManager SchedMan = new ScheduleManager();
        private ISubscribeMeter MeterMan = new MeterManager();

        private ICustomItemManager ConfigMan = new CustomItemManager();
        private ICustomItemManager PflMan = new CustomItemManager();

        /// <summary>
        /// Filled with exactly three entries in the constructor, keyed by CustomValueTypeName
        /// values; GetManager throws for any other key.
        /// </summary>
        private Dictionary<string, ICustomItemManager> settingsObject = new Dictionary<string, ICustomItemManager>();

        /// <summary>
        /// These strings become ReplyItem.RequestCmd; sending a second request with the same
        /// command before the first is answered drops tracking of the first.
        /// </summary>
        private const string MatrixStatusRequestCmd = "GetMatrixStatusRequest";
        private const string ConfigRequestCmd = "GetConfigRequest";
        private const string SetPinStateCmd = "SetPinStateRequest";
        private const string SetConnectCmd = "SetConnectRequest";

        public event MatrixStatusChange OnMatrixStatusChange;
        public event MatrixConfigChange OnMatrixConfigChange;
        
        /// <summary>
        /// Subscribes to the protocol and manager events once; there is no matching unsubscribe
        /// here, so the handlers stay attached for the object's lifetime.
        /// </summary>
        public MaxtixControl(IMatrixControlProtocol controlProtocol)
        {
            MatrixProtocol = controlProtocol;
            
            MatrixProtocol.OnHostConnected += OnHostConnected;
            MatrixProtocol.OnHostDisconnected += OnHostDisconnected;
            MatrixProtocol.OnMatrixReplyStatus += OnMatrixReplyStatus;
            MatrixProtocol.OnMatrixReplyConfig += OnMatrixReplyConfig;
            // Unsolicited matrix-change notifications reuse the config handler, so they also
            // update status and replace the whole pin list.
            MatrixProtocol.OnMatrixChanged += OnMatrixReplyConfig;
            MatrixProtocol.OnMatrixError += OnMatrixError;
            MatrixProtocol.OnMatrixNormalReplyEvent += OnMatrixNormalReplyEvent;
            MatrixProtocol.OnLoadPresetItems += OnLoadPresetItems;
            MatrixProtocol.OnLoadMacrosItems += OnLoadMacrosItems;
            MatrixProtocol.OnLoadTemplatesItems += OnLoadTemplatesItems;
            MatrixProtocol.OnLoadScheduleItems += OnLoadScheduleItems;
            MatrixProtocol.OnLoadMeterItems += OnLoadMeterItems;
            MatrixProtocol.OnLoadCustomValueItems += OnLoadCustomValueItems;
            MatrixProtocol.OnLoadMatrixSettingsItem += OnLoadMatrixSettingsItem;
            MatrixProtocol.OnLoadPflItems += OnLoadPflItems;

            // Manager events are the entry points for load, save and execute; each handler turns
            // one into a tracked protocol request.
            PresetMan.OnTryLoadItems += OnTryLoadPresetItems;
            PresetMan.OnTrySaveItem += OnTrySavePresetItem;
            PresetMan.OnTrySaveItems += OnTrySavePresetItems;
            PresetMan.OnExecute += OnExecutePreset;

            MacrosMan.OnTryLoadItems += OnTryLoadMacrosItems;
            MacrosMan.OnTrySaveItem += OnTrySaveMacrosItem;
            MacrosMan.OnTrySaveItems += OnTrySaveMacrosItems;
            MacrosMan.OnExecute += OnExecuteMacros;

            TmplMan.OnTryLoadItems += OnTryLoadTemplateItems;
            TmplMan.OnTrySaveItem += OnTrySaveTemplateItem;
            TmplMan.OnTrySaveItems += OnTrySaveTemplateItems;

            SchedMan.OnTryLoadItems += OnTryLoadScheduleItems;
            SchedMan.OnTrySaveItem += OnTrySaveScheduleItem;

            MeterMan.OnSubscribeItems += OnSubscribeItems;
            
            ConfigMan.OnTryLoadItems += OnTryLoadMatrixConfigItem;
            ConfigMan.OnTrySaveItem += OnTrySaveMatrixConfigItem;
            
            PflMan.OnTryLoadItems += OnTryLoadPflItems;
            PflMan.OnTrySaveItem += OnTrySavePflItem;

            // Each setting manager receives this control. GetReplyByItem and
            // OnLoadCustomValueItems reach these managers through GetManager using a location id.
            settingsObject.Add(CustomValueTypeName.Layout, new CustomSettingManager(this, new CommonValueLocation(CustomValueTypeName.Layout)));
            settingsObject.Add(CustomValueTypeName.IndicatorSettings, new CustomSettingManager(this, new CommonValueLocation(CustomValueTypeName.IndicatorSettings)));
            settingsObject.Add(CustomValueTypeName.MatrixLayout, new CustomSettingManager(this, new CommonValueLocation(CustomValueTypeName.MatrixLayout)));

            
        }
        
        /// <summary>
        /// Read straight from the protocol each time; Activate uses its Address to decide whether
        /// to connect.
        /// </summary>
        public IMatrixSettings Settings 
        { 
            get { return MatrixProtocol.Settings; } 
        }
        
        public IMatrixStatus Status 
        {
            get { return CurMatrixStatus; } 
        }
                  
                  
        public ICustomItemManager PresetManager { get { return PresetMan; } }
        public ICustomItemManager MacrosManager { get { return MacrosMan; } }
        public ICustomItemManager TemplateManager { get { return TmplMan; } }
        public IClippedManager ScheduleManager { get { return SchedMan; } }
        public ISubscribeMeter SubscribeMeter { get { return MeterMan; } }
        
        public ICustomItemManager IndicatorLayoutManager 
        {
            get { return GetManager(CustomValueTypeName.Layout); } 
        }
        
        public ICustomItemManager IndicatorSettingsManager 
        { 
            get { return GetManager(CustomValueTypeName.IndicatorSettings); } 
        }
        
        public ICustomItemManager MatrixLayoutManager 
        { 
            get { return GetManager(CustomValueTypeName.MatrixLayout); }
        }
        
        public ICustomItemManager ConfigManager { get { return ConfigMan; } }
        public ICustomItemManager PflManager { get { return PflMan; } }
                  
        /// <summary>
        /// Pending requests from an earlier connection are dropped before the status query. Status
        /// only becomes active when the matching status reply arrives in OnMatrixReplyStatus.
        /// </summary>
        private void OnHostConnected()
        {
            ClearRequestQueue();
            
            string id = PrepareReply(MatrixStatusRequestCmd, null);
            MatrixProtocol.GetStatusRequest(id);
        }
        
        /// <summary>
        /// Clears pending requests and marks the matrix inactive. It then always raises
        /// OnMatrixStatusChange, even if the matrix was already inactive.
        /// </summary>
        private void OnHostDisconnected()
        {
            ClearRequestQueue();
            ResetMatrixState();
            if (OnMatrixStatusChange != null)
                OnMatrixStatusChange(CurMatrixStatus);
        }

        /// <summary>
        /// Several reply handlers check this flag and drop replies while it is false, so load
        /// results that arrive before the status reply are ignored.
        /// </summary>
        public bool IsActive()
        {
            return CurMatrixStatus.Status;
        }
                
        /// <summary>
        /// The request queue is cleared even when the address is null or empty. In that case the
        /// protocol is never activated, and nothing more happens until a later call.
        /// </summary>
        public void Activate()
        {
            ClearRequestQueue();
            
            if (string.IsNullOrEmpty(Settings.Address))
                return;
            MatrixProtocol.Activate();
        }

        /// <summary>
        /// Order matters: requests are cleared and listeners are told the matrix is inactive before
        /// the protocol itself is deactivated. OnRequestTimeout calls this and then Activate to
        /// restart the connection.
        /// </summary>
        public void Deactivate()
        {
            ClearRequestQueue();
            
            ResetMatrixState();
            if (OnMatrixStatusChange != null)
                OnMatrixStatusChange(CurMatrixStatus);
            MatrixProtocol.Deactivate();
        }

        private void ResetMatrixState()
        {
            CurMatrixStatus.Status = false;
        }
        
        /// <summary>
        /// The argument list is stored as the reply object, but it is neither an ICustomItem nor a
        /// List&lt;ICustomItem&gt;. A reply, error or timeout for this request therefore only
        /// removes the entry; it does not reach any manager.
        /// </summary>
        public void SetConnectRequest(List<MatrixMixArgs> mixArgsItems)
        {
            string id = PrepareReply(SetConnectCmd, mixArgsItems);
            MatrixProtocol.SetConnectRequest(id, mixArgsItems);
        }
        
        /// <summary>
        /// Wraps one action into a single-element list for the list overload. A null action is
        /// logged and nothing is sent.
        /// </summary>
        public void SetConnectRequest(ICommutationAction action)
        {
            if (action == null)
            {
                Solrovan.Sys.DebugLog.DoDbgLog("RouterManualControlPlugin", "MSG", "Can`t set connect, because communicationAction is null", Solrovan.Sys.EVT_LOG_TYPE.DBG_ERR);
                return;
            }

            List<MatrixMixArgs> mixArgsItems = new List<MatrixMixArgs>();

            MatrixMixArgs mixArgs = new MatrixMixArgs();
            mixArgs.Action = action.Action;
            mixArgs.InputPin = action.InputPin;
            mixArgs.OutputPin = action.OutputPin;

            mixArgsItems.Add(mixArgs);

            SetConnectRequest(mixArgsItems);
        }

        public void GetConfigRequest()
        {
            string id = PrepareReply(ConfigRequestCmd, null);
            MatrixProtocol.GetConfigRequest(id);
        }
        
        /// <summary>
        /// No reply object is stored, so replies to this request only clear its pending entry.
        /// </summary>
        public void SetPinState(List<MatrixStateArgs> stateArgsItems)
        {
            string id = PrepareReply(SetPinStateCmd, null);
            MatrixProtocol.SetPinState(id, stateArgsItems);
        }
        
        /// <summary>
        /// Builds a new list of Clone() results on each call, so the stored MatrixPinItems list
        /// itself is never handed out.
        /// </summary>
        public List<MatrixPin> GetMatrixConfig()
        {
            List<MatrixPin> list = new List<MatrixPin>();
            
            foreach(MatrixPin pin in MatrixPinItems)
                list.Add((MatrixPin)pin.Clone());
                
            return list;
        }

        /// <summary>
        /// Filters a fresh cloned copy, so each call walks the whole pin list once to clone and
        /// once to filter.
        /// </summary>
        public List<MatrixPin> GetInputPins()
        {
            return GetMatrixConfig().FindAll(pin => (pin.InputType == InputType.Input));
        }
        
        public List<MatrixPin> GetOutputPins()
        {
            return GetMatrixConfig().FindAll(pin => (pin.InputType == InputType.Output));
        }
        
        /// <summary>
        /// Both the id and the pin kind must match; the first match in stored order wins, and the
        /// result is the default value when nothing matches.
        /// </summary>
        public MatrixPin FindPin(string id, InputType type)
        {
            return GetMatrixConfig().Find(pin => (pin.Id == id && pin.InputType == type));
        }

        /// <summary>
        /// Any status reply first clears the pending status request, even when nothing changed. If
        /// both Status and Type match the current values, it returns without raising an event.
        /// </summary>
        private void OnMatrixReplyStatus(IMatrixStatus matrixStatus)
        {
            ClearReplyWithExistCmd(MatrixStatusRequestCmd);
            
            if (CurMatrixStatus.Status == matrixStatus.Status && CurMatrixStatus.Type == matrixStatus.Type)
                return;
                
            // Only a change from inactive to active triggers the preset and macro loads. These run
            // before Status is updated, so IsActive still returns false while they are requested.
            if (!CurMatrixStatus.Status && matrixStatus.Status)
            {
                MatrixWasActivated();
            }                
  
            CurMatrixStatus.Status = matrixStatus.Status;            
            CurMatrixStatus.Type = matrixStatus.Type;

            if (OnMatrixStatusChange != null)
                OnMatrixStatusChange(CurMatrixStatus);
        }

        /// <summary>
        /// Runs the status logic first, so a config reply can also activate the matrix. The pin
        /// list is replaced even when the status part returned early. Items is cast to
        /// IEnumerable&lt;MatrixPin&gt;, which throws if the entity holds another element type.
        /// </summary>
        private void OnMatrixReplyConfig(IMatrixEntity matrix)
        {
            OnMatrixReplyStatus(matrix);
            
            MatrixPinItems.Clear();
            MatrixPinItems.AddRange((IEnumerable<MatrixPin>)matrix.Items);

            if (OnMatrixConfigChange != null)
                OnMatrixConfigChange(this);
        }

        /// <summary>
        /// Requests the preset and macro lists through their managers; those go through the
        /// managers' OnTryLoadItems handlers below.
        /// </summary>
        private void MatrixWasActivated()
        {
            PresetMan.LoadItems();
            MacrosMan.LoadItems();
        }
        
        /// <summary>
        /// Picks the manager that should receive a reply, based on the runtime type of the stored
        /// object. The checks run in order and the first match wins, so an object that matches
        /// several interfaces goes to the earliest one listed. For a location, the outcome depends
        /// on GetManager, which throws for an unknown LocationId. Unrecognised objects and null
        /// give null.
        /// </summary>
        private IReplyEvent GetReplyByItem(object replyItem)
        {
            if (replyItem is PflItem)
                return PflMan;
            if (replyItem is PresetItem) 
                return PresetMan;
            if (replyItem is MacrosItem)
                return MacrosMan;
            if (replyItem is IScheduleTemplate) 
                return TmplMan;
            if (replyItem is IMeterItem) 
                return MeterMan;
            if (replyItem is ICommonValueLocation)
            {
                ICommonValueLocation cl = replyItem as ICommonValueLocation;
                return GetManager(cl.LocationId);
            }
            if (replyItem is IScheduleItem) 
                return SchedMan;
            if (replyItem is IMatrixConfiguration)
                return ConfigMan;
            return null;
        }
        
        /// <summary>
        /// The error is logged for every request id, even one no longer tracked. Only tracked
        /// requests get reported to a manager. For a list reply object, only the first item is
        /// passed to ReplyError.
        /// </summary>
        private void OnMatrixError(string reqId, IReplyError error)
        {
            Solrovan.Sys.DebugLog.DoDbgLog("RouterManualControlPlugin", "MSG", string.Format("OnMatrixError. RequestId:{0}, ErrorText:{1}", reqId, error.Text), Solrovan.Sys.EVT_LOG_TYPE.DBG_ERR);

            ReplyItem replyItem = ExtractReplyItem(reqId);
            if (replyItem == null)
                return;
            
            if (replyItem.ReplyObject is ICustomItem)
            {
                IReplyEvent reply = GetReplyByItem(replyItem.ReplyObject);
                if (reply != null)
                    reply.ReplyError(replyItem.ReplyObject as ICustomItem, error);
            }
            else if (replyItem.ReplyObject is List<ICustomItem>)
            {
                List<ICustomItem> items = replyItem.ReplyObject as List<ICustomItem>;
                if (items != null && items.Count > 0)
                {
                    IReplyEvent reply = GetReplyByItem(items[0]);
                    if (reply != null)
                        reply.ReplyError(items[0], error);
                }
            }
        }

        /// <summary>
        /// The entry is removed before the active check, so a reply that arrives while inactive
        /// still clears its request but notifies no manager. The removed ReplyItem is returned to
        /// the protocol, or null when inactive or when the id is unknown.
        /// </summary>
        private object OnMatrixNormalReplyEvent(string reqId)
        {
            ReplyItem replyItem = ExtractReplyItem(reqId);
            
            if (!IsActive())
                return null;
                
            // Any normal reply restarts the timeout clock of every other pending request. For
            // example, with a 30-second timeout, a request pending for 25 s gets a fresh 30 s when
            // some other reply arrives.
            ReplyItemIncreaseTime();
            
            if (replyItem == null)
                return null;
            
            if (replyItem.ReplyObject is ICustomItem)
            {
                IReplyEvent reply = GetReplyByItem(replyItem.ReplyObject);
                if (reply != null)
                    reply.ReplyValue(replyItem.ReplyObject as ICustomItem);
            }
            else if (replyItem.ReplyObject is List<ICustomItem>)
            {
                List<ICustomItem> items = replyItem.ReplyObject as List<ICustomItem>;
                if (items != null && items.Count > 0)
                {
                    // A list reply is routed by the type of its first item, and the whole list
                    // goes to ReplyValues; an empty list notifies nobody.
                    IReplyEvent reply = GetReplyByItem(items[0]);
                    if (reply != null)
                        reply.ReplyValues(items);
                }
            }

            return replyItem;
        }
        
        /// <summary>
        /// Runs on the watcher thread of the request that timed out. After the matching manager is
        /// told, the connection is restarted with Deactivate and then Activate. This clears and
        /// stops every other pending request without reporting them.
        /// </summary>
        private void OnRequestTimeout(ReplyItem replyItem)
        {
            ExtractReplyItem(replyItem.ReplyId);
            Solrovan.Sys.DebugLog.DoDbgLog("RouterManualControlPlugin", "MSG", string.Format("Request timeout for matrix {0}. Request command: {1}, id: {2}", Settings.Address, replyItem.RequestCmd, replyItem.ReplyId), Solrovan.Sys.EVT_LOG_TYPE.DBG_MSG);
            
            if (replyItem.ReplyObject is ICustomItem)
            {
                IReplyEvent reply = GetReplyByItem(replyItem.ReplyObject);
                if (reply != null)
                    reply.ReplyTimeout(replyItem.ReplyObject as ICustomItem);
            }
            else if (replyItem.ReplyObject is List<ICustomItem>)
            {
                List<ICustomItem> items = replyItem.ReplyObject as List<ICustomItem>;
                if (items != null && items.Count > 0)
                {
                    IReplyEvent reply = GetReplyByItem(items[0]);
                    if (reply != null)
                        reply.ReplyTimeout(items[0]);
                }
            }
            Deactivate();
            Activate();
        }
        
        /// <summary>
        /// A new, empty PresetItem is stored as the reply object only so that its type routes the
        /// answer to PresetMan. The loaded list itself comes back separately through
        /// OnLoadPresetItems.
        /// </summary>
        private void OnTryLoadPresetItems(ICustomItemEntity presetEntity)
        {
            string reqId = PrepareReply("OnTryLoadPresetItems", new PresetItem());
            MatrixProtocol.GetPresetsList(reqId);
        }
        
        /// <summary>
        /// Items in state None are skipped before any request is registered. The cast throws if the
        /// item does not implement ICustomItemState. The command string includes the user name, so
        /// saves of differently named presets are tracked side by side, while a second save of the
        /// same name drops tracking of the first.
        /// </summary>
        private void OnTrySavePresetItem(ICustomItem presetItem)
        {
            ICustomItemState itemState = (ICustomItemState)presetItem;

            if (itemState.State == ItemState.None)
                return;

            string reqId = PrepareReply(string.Format("OnTrySavePresetItem with name {0}", presetItem.UserName), presetItem);
            
            switch (itemState.State)
            {
                case ItemState.Creating:
                    MatrixProtocol.CreatePreset(reqId, (IItemEvent)presetItem);
                    break;
                case ItemState.Updating:
                    MatrixProtocol.UpdatePreset(reqId, (IItemEvent)presetItem);
                    break;
                case ItemState.Removing:
                    MatrixProtocol.RemovePreset(reqId, (IItemEvent)presetItem);
                    break;
                default: 
                    return;
            }
        }
        
        /// <summary>
        /// Names are joined with ';' for the command string; for items "A" and "B" it becomes
        /// "...name: A;B". Every item is then sent in one RemovePresets call, whatever its state.
        /// Replies are routed by the first item's type.
        /// </summary>
        private void OnTrySavePresetItems(List<ICustomItem> presetItems)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ICustomItem item in presetItems)
                sb.AppendFormat("{0}{1}", sb.Length == 0 ? "" : ";", item.UserName);
            
            string reqId = PrepareReply(string.Format("OnTryRemovePresetItems with name: {0}", sb.ToString()), presetItems);
            IEnumerable<IItemEvent> items = presetItems.Cast<IItemEvent>();
            MatrixProtocol.RemovePresets(reqId, items);
        }
        
        /// <summary>
        /// A null preset is only logged. Because the command is fixed, executing another preset
        /// before a reply drops tracking of the earlier one.
        /// </summary>
        private void OnExecutePreset(ICustomItem preset)
        {
            if (preset == null)
            {
                Solrovan.Sys.DebugLog.DoDbgLog("RouterManualControlPlugin", "MSG", "Can`t Execute preset, because preset is null", Solrovan.Sys.EVT_LOG_TYPE.DBG_ERR);
                return;
            }

            string reqId = PrepareReply("OnExecutePreset", preset);
            MatrixProtocol.ExecutePreset(reqId, (IItemEvent)preset);
        }
        
        /// <summary>
        /// Loaded lists are dropped while inactive; during activation this depends on the status
        /// reply having already set Status.
        /// </summary>
        private void OnLoadPresetItems(ICustomItemEntity presetEntity)
        {
            if (!IsActive())
                return;
            PresetMan.ReplyItemsLoaded(presetEntity);
        }
        
        /// <summary>
        /// Mirrors the preset load: an empty MacrosItem is stored only to route the reply to
        /// MacrosMan.
        /// </summary>
        private void OnTryLoadMacrosItems(ICustomItemEntity macrosEntity)
        {
            string reqId = PrepareReply("OnTryLoadMacrosItems", new MacrosItem());
            MatrixProtocol.GetMacrosList(reqId);
        }
        
        /// <summary>
        /// Same flow as OnTrySavePresetItem, but for macros: state None is skipped, and the
        /// name-bearing command lets differently named macros be tracked separately.
        /// </summary>
        private void OnTrySaveMacrosItem(ICustomItem item)
        {
            ICustomItemState itemState = (ICustomItemState)item;
            
            if (itemState.State == ItemState.None)
                return;
            
            string reqId = PrepareReply(string.Format("OnTrySaveMacrosItem with name {0}", item.UserName), item);
            
            switch (itemState.State)
            {
                case ItemState.Creating:
                    MatrixProtocol.CreateMacros(reqId, (IItemEvent)item);
                    break;
                case ItemState.Updating:
                    MatrixProtocol.UpdateMacros(reqId, (IItemEvent)item);
                    break;
                case ItemState.Removing:
                    MatrixProtocol.RemoveMacros(reqId, (IItemEvent)item);
                    break;
                default: 
                    return;
            }
        }
        
        /// <summary>
        /// Every item is sent for removal in one call, regardless of its state. The names are
        /// joined with ';' only to build the tracking command.
        /// </summary>
        private void OnTrySaveMacrosItems(List<ICustomItem> items)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ICustomItem item in items)
                sb.AppendFormat("{0}{1}", sb.Length == 0 ? "" : ";", item.UserName);
            
            string reqId = PrepareReply(string.Format("OnTryRemoveMacrosItems with name: {0}", sb.ToString()), items);
            IEnumerable<IItemEvent> result = items.Cast<IItemEvent>();
            MatrixProtocol.RemoveMacroses(reqId, result);
        }
        
        /// <summary>
        /// Null is logged and ignored; otherwise the item itself is the reply object, so MacrosMan
        /// receives the reply.
        /// </summary>
        private void OnExecuteMacros(ICustomItem item)
        {
            if (item == null)
            {
                Solrovan.Sys.DebugLog.DoDbgLog("RouterManualControlPlugin", "MSG", "Can`t Execute macros, because macros is null", Solrovan.Sys.EVT_LOG_TYPE.DBG_ERR);
                return;
            }

            string reqId = PrepareReply("OnExecuteMacros", item);
            MatrixProtocol.ExecuteMacros(reqId, (IItemEvent)item);
        }
        
        /// <summary>
        /// Ignored while inactive, like the other list-load handlers.
        /// </summary>
        private void OnLoadMacrosItems(ICustomItemEntity macrosEntity)
        {
            if (!IsActive())
                return;
            MacrosMan.ReplyItemsLoaded(macrosEntity);
        }
        
        /// <summary>
        /// Each watcher is stopped before the map is emptied, so none of the dropped requests
        /// raises a timeout or reaches a manager.
        /// </summary>
        private void ClearRequestQueue()
        {
            lock(replyMap)
            {
                foreach (KeyValuePair<string, ReplyItem> item in replyMap)
                    item.Value.StopWatch();
                replyMap.Clear();
            }
        }
        
        /// <summary>
        /// Only the first entry with a matching command is removed. The search runs under the lock,
        /// but the removal happens after the lock is released; ExtractReplyItem takes the lock
        /// again for it.
        /// </summary>
        private void ClearReplyWithExistCmd(string cmd)
        {
            ReplyItem existItem = null;
            lock(replyMap)
            {
                foreach (KeyValuePair<string, ReplyItem> item in replyMap)
                {
                    if (item.Value == null)
                        continue;
                    if (item.Value.RequestCmd == cmd)
                    {
                        existItem = item.Value;
                        break;
                    }
                }
            }
            
            if (existItem == null)
                return;
            
            ExtractReplyItem(existItem.ReplyId);
        }
        
        /// <summary>
        /// Order: remove any older request with the same command, create a GUID id, subscribe to
        /// its timeout, start its watcher, then publish it in the map. The returned id is what the
        /// protocol echoes back in replies and errors.
        /// </summary>
        private string PrepareReply(string requestCmd, object replyObj)
        {
            ClearReplyWithExistCmd(requestCmd);
            string id = Guid.NewGuid().ToString();
            ReplyItem replyItem = new ReplyItem(id, requestCmd, replyObj);
            replyItem.OnRequestTimeout += OnRequestTimeout;
            replyItem.StartWatch();
            lock(replyMap)
            {
                replyMap.Add(id, replyItem);
            }
            return id;
        }

        /// <summary>
        /// Returns null for ids that are not tracked, such as ids already answered, timed out or
        /// cleared. Otherwise it stops the watcher before removing the entry.
        /// </summary>
        private ReplyItem ExtractReplyItem(string reqId)
        {
            ReplyItem replyItem = null;
            lock(replyMap)
            {
                if (!replyMap.ContainsKey(reqId))
                {
                    return replyItem;
                }
                replyItem = replyMap[reqId];
                replyItem.StopWatch();
                replyMap.Remove(reqId);
            }
            return replyItem;
        }
        
        /// <summary>
        /// Called only from OnMatrixNormalReplyEvent; it resets every pending item's start time to
        /// now.
        /// </summary>
        private void ReplyItemIncreaseTime()
        {
            lock(replyMap)
            {
                foreach (KeyValuePair<string, ReplyItem> item in replyMap)
                    item.Value.UpdateStartTime();
            }
        }
        
        /// <summary>
        /// Signature of ReplyItem's timeout event; it passes the ReplyItem that expired.
        /// </summary>
        private delegate void RequestTimeout(ReplyItem replyItem);
        
        /// <summary>
        /// One pending request: its id, its command string and the object used to route its reply.
        /// Each instance runs its own background thread, which polls the elapsed time every 10 ms.
        /// </summary>
        private class ReplyItem
        {
            public event RequestTimeout OnRequestTimeout;
            private object replyItem;
            private string replyId = string.Empty;
            private string cmdName = string.Empty;
            private Thread threadTimer;
            /// <summary>
            /// Set by StopWatch from other threads; the watcher loop checks it before each poll.
            /// </summary>
            private bool stopTimer;

            /// <summary>
            /// The time the timeout is measured from. It starts at construction and is moved
            /// forward by UpdateStartTime; it is only read or written under updateTimeLocker.
            /// </summary>
            private DateTime startTime = DateTime.Now;
            object updateTimeLocker = new object();

            public ReplyItem(string itemId, string cmd, object replyObj)
            {
                replyId = itemId;
                replyItem = replyObj;
                cmdName = cmd;
            }
            
            /// <summary>
            /// Creates and starts a new thread on every call.
            /// </summary>
            public void StartWatch()
            {
                stopTimer = false;
                threadTimer = new Thread(ThreadTimer); 
                threadTimer.Start();
            }
            
            /// <summary>
            /// Asks the loop to stop and waits up to 100 ms for the thread to end. Since the loop
            /// sleeps 10 ms per pass, it normally finishes well within that wait.
            /// </summary>
            public void StopWatch()
            {
                stopTimer = true;
                threadTimer.Join(100);
            }

            public string ReplyId
            {
                get
                {
                    return replyId;
                }
                set
                {
                    replyId = value;
                }
            }
            
            public string RequestCmd
            {
                get
                {
                    return cmdName;
                }
                set
                {
                    cmdName = value;
                }
            }
            
            public object ReplyObject
            {
                get
                {
                    return replyItem;
                }
                set
                {
                    replyItem = value;
                }
            }
            
            /// <summary>
            /// Moves the deadline forward by restarting the clock; it does not add to the remaining
            /// time.
            /// </summary>
            public void UpdateStartTime()
            {
                lock(updateTimeLocker)
                {
                    startTime = DateTime.Now;
                }
            }
            
            /// <summary>
            /// The timeout is read once, when the thread starts. It defaults to 30 seconds when the
            /// settings manager or its Settings is null, so later settings changes do not affect
            /// running watchers. The event fires at most once and then the loop exits; a Timeout of
            /// 0 or less fires on the first pass.
            /// </summary>
            private void ThreadTimer()
            {
                int timeoutSeconds = 30;
                IRouterSettingsManager manager = RouterMatrixManager.SettingsManager;
                if (manager != null && manager.Settings != null)
                    timeoutSeconds = manager.Settings.Timeout;
                
                while (!stopTimer)
                {
                    TimeSpan elapsed = new TimeSpan();
                    lock(updateTimeLocker)
                    {
                        elapsed = DateTime.Now - startTime;
                    }

                    if (elapsed.TotalSeconds >= timeoutSeconds)
                    {
                        if (OnRequestTimeout != null)
                            OnRequestTimeout(this);
                        break;
                    }
                    Thread.Sleep(10);
                }
            }
        }
        
        /// <summary>
        /// Throws for any id other than the three keys added in the constructor, so a reply
        /// carrying an unknown location id surfaces as an exception in its caller.
        /// </summary>
        private ICustomItemManager GetManager(string locationId)
        {
            lock(settingsObject)
            {
                if (!settingsObject.ContainsKey(locationId))
                {
                    throw new Solrovan.DigiAssException(string.Format("settingsObject could not find location {0}", locationId));
                }
                
                return settingsObject[locationId];
            }
        }

        /// <summary>
        /// An empty ScheduleTemplate is stored so that its type decides which manager receives the
        /// reply.
        /// </summary>
        private void OnTryLoadTemplateItems(ICustomItemEntity templateEntity)
        {
            string reqId = PrepareReply("OnTryLoadTemplateItems", new ScheduleTemplate());
            MatrixProtocol.GetTemplatesList(reqId);
        }
        
        /// <summary>
        /// Same state-driven create, update and remove flow as presets, but the item is cast to
        /// IDefaultItemEvent for the template calls.
        /// </summary>
        private void OnTrySaveTemplateItem(ICustomItem tmplItem)
        {
            ICustomItemState itemState = (ICustomItemState)tmplItem;
            if (itemState.State == ItemState.None)
                return;
            
            string reqId = PrepareReply(string.Format("OnTrySaveScheduleTemplateItem with name {0}", tmplItem.UserName), tmplItem);
            
            switch (itemState.State)
            {
                case ItemState.Creating:
                    MatrixProtocol.CreateTemplate(reqId, (IDefaultItemEvent)tmplItem);
                    break;
                case ItemState.Updating:
                    MatrixProtocol.UpdateTemplate(reqId, (IDefaultItemEvent)tmplItem);
                    break;
                case ItemState.Removing:
                    MatrixProtocol.RemoveTemplate(reqId, (IDefaultItemEvent)tmplItem);
                    break;
                default:
                    return;
            }
        }
        
        /// <summary>
        /// Every item is sent for removal in one RemoveTemplates call; the joined names serve only
        /// for tracking.
        /// </summary>
        private void OnTrySaveTemplateItems(List<ICustomItem> items)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ICustomItem item in items)
                sb.AppendFormat("{0}{1}", sb.Length == 0 ? "" : ";", item.UserName);

            string reqId = PrepareReply(string.Format("OnTryRemoveScheduleTemplateItems with name: {0}", sb.ToString()), items);
            IEnumerable<IDefaultItemEvent> result = items.Cast<IDefaultItemEvent>();
            MatrixProtocol.RemoveTemplates(reqId, result);
        }

        /// <summary>
        /// Template lists are dropped while the matrix is inactive.
        /// </summary>
        private void OnLoadTemplatesItems(ICustomItemEntity templateEntity)
        {
            if (!IsActive())
                return;
                
            TmplMan.ReplyItemsLoaded(templateEntity);
        }

        /// <summary>
        /// The requesting entity is passed on as the schedule scope; the cast throws if it does not
        /// implement IScheduleBase.
        /// </summary>
        private void OnTryLoadScheduleItems(ICustomItemEntity entity)
        {
            string reqId = PrepareReply("OnTryLoadScheduleItems", new ScheduleItem());
            MatrixProtocol.GetSchedule(reqId, (IScheduleBase)entity);
        }
        
        /// <summary>
        /// All schedule saves share one command string. A second save before the first is answered
        /// therefore removes the first from tracking, and that earlier request can no longer time
        /// out or be reported.
        /// </summary>
        private void OnTrySaveScheduleItem(ICustomItem item)
        {
            ICustomItemState itemState = (ICustomItemState)item;
            if (itemState.State == ItemState.None)
                return;
            
            string reqId = PrepareReply("OnTrySaveModifierItem", item);
            
            switch (itemState.State)
            {
                case ItemState.Creating:
                    MatrixProtocol.CreateScheduleModifier(reqId, (IDefaultItemEvent)item);
                    break;
                case ItemState.Updating:
                    MatrixProtocol.UpdateScheduleModifier(reqId, (IDefaultItemEvent)item);
                    break;
                case ItemState.Removing:
                    MatrixProtocol.RemoveScheduleModifier(reqId, (IDefaultItemEvent)item);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Schedule items are dropped while the matrix is inactive.
        /// </summary>
        private void OnLoadScheduleItems(ICustomItemEntity scheduleEntity)
        {
            if (!IsActive())
                return;
            SchedMan.ReplyItemsLoaded(scheduleEntity);
        }
        
        /// <summary>
        /// Copies the entity's item collections into a new list for the subscription. An empty
        /// MeterItem is stored to route the reply to MeterMan.
        /// </summary>
        private void OnSubscribeItems(ICustomItemEntity entity)
        {
            string reqId = PrepareReply("OnSubscribeItems", new MeterItem());
            MatrixProtocol.SubscribeMeters(reqId, new List<ICustomItem>(entity.Items.Collections()));
        }

        /// <summary>
        /// Meter results are dropped while the matrix is inactive.
        /// </summary>
        private void OnLoadMeterItems(ICustomItemEntity entity)
        {
            if (!IsActive())
                return;
            MeterMan.ReplyItemsLoaded(entity);
        }
        
        
        /// <summary>
        /// The location itself is the reply object, so GetReplyByItem can find the setting manager
        /// through its LocationId. Because the command is fixed, a request for another location
        /// before the reply drops tracking of the first.
        /// </summary>
        internal void GetValuesList(ICommonValueLocation location)
        {
            string reqId = PrepareReply("OnTryLoadSettingItems", location);
            MatrixProtocol.GetValuesList(reqId, location);
        }
        
        /// <summary>
        /// The None check comes before the location check, so an item in state None never throws.
        /// For removal, the item is passed as ICommonValueLocationPath using 'as', which gives null
        /// if it does not implement that interface.
        /// </summary>
        internal void SaveValue(ICustomItem item)
        {
            ICustomItemState itemState = (ICustomItemState)item;
            
            if (itemState.State == ItemState.None)
                return;

            if (!(item is ICommonValueLocation))
                throw new Solrovan.DigiAssException("CustomItem need ICommonValueLocation interface");

            ICommonValueLocation location = item as ICommonValueLocation;

            string reqId = PrepareReply(string.Format("OnTrySaveSettingItem with name {0}", item.UserName), location);
            
            switch (itemState.State)
            {
                case ItemState.Creating:
                    MatrixProtocol.SetValue(reqId, (IDefaultItemSaveEvent2)item);
                    break;
                case ItemState.Updating:
                    MatrixProtocol.UpdateValue(reqId, (IDefaultItemSaveEvent2)item);
                    break;
                case ItemState.Removing:
                    MatrixProtocol.RemoveValue(reqId, item as ICommonValueLocationPath);
                    break;
                default:
                    return;
            }
        }
                
        /// <summary>
        /// Every item is sent to RemoveValues, whatever its state. The cast to
        /// ICommonValueLocationPath throws if any item lacks that interface.
        /// </summary>
        internal void SaveValues(List<ICustomItem> items)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ICustomItem item in items)
                sb.AppendFormat("{0}{1}", sb.Length == 0 ? "" : ";", item.UserName);

            string reqId = PrepareReply(string.Format("OnTrySaveSettingItem with name: {0}", sb.ToString()), items);
            IEnumerable<ICommonValueLocationPath> result = items.Cast<ICommonValueLocationPath>();
            MatrixProtocol.RemoveValues(reqId, result);
        }

        /// <summary>
        /// If the entity has no location, the location stored with the request fills it in; 'reply'
        /// is used only when it is a ReplyItem. With no location from either source, the result is
        /// dropped. Otherwise it is sent to the manager for that LocationId, which throws for
        /// unknown ids.
        /// </summary>
        private void OnLoadCustomValueItems(object reply, ICustomItemEntity entity)
        {
            if (!IsActive())
                return;
            if (!(entity is ICustomItemEntityEx))
                throw new Solrovan.DigiAssException("entity need ICustomItemEntityEx interface");

            ICustomItemEntityEx entityEx = entity as ICustomItemEntityEx;

            ReplyItem replyItem = reply as ReplyItem;
            if (entityEx.Location == null && replyItem != null)
                entityEx.Location = replyItem.ReplyObject as ICommonValueLocation;
            if (entityEx.Location == null)
                return;

            GetManager(entityEx.Location.LocationId).ReplyItemsLoaded(entity);
        }

        /// <summary>
        /// An empty MatrixConfiguration is stored so that the reply is routed to ConfigMan.
        /// </summary>
        private void OnTryLoadMatrixConfigItem(ICustomItemEntity entity)
        {
            string reqId = PrepareReply("OnTryLoadMatrixConfigItem", new MatrixConfiguration());
            MatrixProtocol.GetConfiguration(reqId);
        }

        /// <summary>
        /// Unlike the other single-item saves, there is no state check; the item is always sent to
        /// SetConfiguration.
        /// </summary>
        private void OnTrySaveMatrixConfigItem(ICustomItem item)
        {
            string reqId = PrepareReply(string.Format("OnTrySaveMatrixConfigItem with name {0}", item.UserName), item);
            MatrixProtocol.SetConfiguration(reqId, (IDefaultItemSaveEvent)item);
        }

        /// <summary>
        /// Unlike the other load handlers, this one forwards the result even while the matrix is
        /// inactive.
        /// </summary>
        private void OnLoadMatrixSettingsItem(ICustomItemEntity entity)
        {
            ConfigMan.ReplyItemsLoaded(entity);
        }

        /// <summary>
        /// PFL lists are dropped while the matrix is inactive.
        /// </summary>
        private void OnLoadPflItems(ICustomItemEntity entity)
        {
            if (!IsActive())
                return;
            PflMan.ReplyItemsLoaded(entity);
        }

        private void OnTryLoadPflItems(ICustomItemEntity entity)
        {
            string reqId = PrepareReply("OnTryLoadPflItems", new PflItem());
            MatrixProtocol.GetPflList(reqId);
        }

        /// <summary>
        /// The reply object is a new PflItem rather than the saved item, so a reply, error or
        /// timeout reaches PflMan with that empty item. The fixed command also means only the
        /// latest PFL save is tracked.
        /// </summary>
        private void OnTrySavePflItem(ICustomItem item)
        {
            string reqId = PrepareReply("OnTrySetPflItem", new PflItem());
            MatrixProtocol.SetPfl(reqId, (IDefaultItemSaveEvent)item);
        }
        
    }
}
