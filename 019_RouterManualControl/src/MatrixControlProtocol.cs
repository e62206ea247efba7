/*
 * Sends commands to a router matrix over an event bus and turns what comes back into typed events.
 * Each public request method builds an event carrying a command id and the caller's request id,
 * fills it with item data and fires it at the configured matrix address. Activate opens the event
 * connection and subscribes to matrix notifications and host connect and disconnect events.
 * Deactivate tears that connection down, and one lock serialises the two. Incoming replies are
 * split into errors and per-command dispatch, where Extract helpers turn child value containers
 * into item collections for the public events. Notifications follow the same extract-and-raise
 * path keyed by command id, while meter events have their own handler.
 */
using System;
using System.Collections.Generic;
using Solrovan.Events;
using MatrixTypes;
using Solrovan;
using D3API.Common.ValueContainer;
using Solrovan.Sys;

namespace RouterManualControl
{
    /// <summary>
    /// Registered with EventManager as an event end point, so its name is both the sender of every
    /// outgoing request and the filter that drops those requests if they come back.
    /// </summary>
    public class MatrixControlProtocol : IMatrixControlProtocol, IEventEndPoint
    {
        /// <summary>
        /// Non-null only between Activate and Deactivate; both read and write it under matrixLock,
        /// and its null state is what makes a repeated Activate or Deactivate do nothing.
        /// </summary>
        private IEventServerConnection eventSubscription;
        private object matrixLock = new object();
        /// <summary>
        /// Supplies the end point name, the receiver address for requests, and the event address
        /// (module and host) used for subscriptions and host matching.
        /// </summary>
        private IMatrixSettings matrixSettings;
        /// <summary>
        /// Command ids are written into the CommandId value of outgoing requests and compared with
        /// the CommandId of replies and notifications, so each string must match what the matrix
        /// side sends back exactly.
        /// </summary>
        private const string CmdId_GetStatus = "get_status";
        private const string CmdId_GetMatrixType = "get_matrix_type";
        private const string CmdId_GetConfig = "get_config";
        private const string CmdId_SetConnect = "set_connect";
        private const string CmdId_SetPinState = "set_pin_state";
        /// <summary>
        /// Notification command ids: matrix_data_changed carries item nodes named by the *Notify
        /// constants, and matrix_schedule_changed carries schedule items.
        /// </summary>
        private const string CmdId_MatrixDataChanged = "matrix_data_changed";
        private const string CmdId_MatrixScheduleChanged = "matrix_schedule_changed";
        //Presets
        private const string CmdId_CreatePreset = "create_preset";
        private const string CmdId_RemovePresets = "remove_presets";
        private const string CmdId_UpdatePreset = "update_preset";
        private const string CmdId_ExecPreset = "exec_preset";
        private const string CmdId_GetPresetsList = "get_presets_list";
        /// <summary>
        /// The Notify constants double as container names; the Extract helpers keep only child
        /// nodes whose ContainerName equals them.
        /// </summary>
        private const string CmdId_PresetNotify = "preset";
        //Macros
        private const string CmdId_CreateMacro = "create_macro";
        private const string CmdId_RemoveMacros = "remove_macros";
        private const string CmdId_UpdateMacro = "update_macro";
        private const string CmdId_ExecMacro = "exec_macro";
        private const string CmdId_GetMacrosList = "get_macros_list";
        private const string CmdId_MacroNotify = "macro";
        //Templates
        private const string CmdId_CreateTemplate = "create_template";
        private const string CmdId_RemoveTemplate = "remove_templates";
        private const string CmdId_UpdateTemplate = "update_template";
        private const string CmdId_GetTemplatesList = "get_templates";
        private const string CmdId_TemplateNotify = "template";
        //Schedule modifier
        private const string CmdId_CreateScheduleModifier = "create_schedule_modifier";
        private const string CmdId_RemoveScheduleModifier = "remove_schedule_modifier";
        private const string CmdId_UpdateScheduleModifier = "update_schedule_modifier";
        private const string CmdId_GetScheduleModifierList = "get_schedule_modifiers";
        //Schedule
        private const string CmdId_GetSchedule = "get_schedule";
        //Value Storage
        private const string CmdId_CmnSetValue = "set_value";
        private const string CmdId_CmnRemoveValue = "remove_value";
        private const string CmdId_CmnGetValuesList = "list_values";
        /// <summary>
        /// Also the name of the child node that wraps each value in set and remove requests, not
        /// only the name matched in replies and notifications.
        /// </summary>
        private const string CmdId_CmnValueNotify = "value";        
        //PflItem
        private const string CmdId_GetPflList = "get_pfl";
        private const string CmdId_SetPfl = "set_pfl";
        private const string CmdId_PflChangedNotify = "pfl_changed";
        //ConfigurationSettings
        private const string CmdId_GetConfigurationSettings = "get_settings";
        private const string CmdId_SetConfigurationSettings = "set_settings";

        
        private const string CmdId_SubscribeMeters  = "subscribe_meters";
        /// <summary>
        /// Event type of meter events; OnEvent compares evt.Type with it directly, apart from the
        /// reply and notify channels.
        /// </summary>
        private const string MatrixMeterEventName = "MTR";

        #region Events
        public event MatrixStatusEvent OnMatrixReplyStatus;
        public event MatrixConfig OnMatrixChanged;
        public event MatrixConfig OnMatrixReplyConfig;
        public event MatrixError OnMatrixError;
        public event CustomItemReplyEvent OnLoadPresetItems;
        public event CustomItemReplyEvent OnLoadMacrosItems;
        public event CustomItemReplyEvent OnLoadTemplatesItems;
        public event CustomItemReplyEvent OnLoadScheduleItems;
        public event CustomItemReplyEvent OnLoadMeterItems;
        public event CustomItemReplyEventEx OnLoadCustomValueItems;
        /// <summary>
        /// Raised with the one-item entity holding the MatrixConfiguration from get_settings
        /// replies or data-changed notifications.
        /// </summary>
        public event CustomItemReplyEvent OnLoadMatrixSettingsItem;
        public event CustomItemReplyEvent OnLoadPflItems;
        #endregion

        /// <summary>
        /// Compared with the res value of a reply. Only ResultTypeError is tested, so any other res
        /// value, including a missing one that converts to an empty string, takes the success path.
        /// </summary>
        private const string ResultTypeOk = "ok";
        private const string ResultTypeError = "error";
        
        #region Host events constant
        const string HostConnectedEvent = "HOST_CONNECTED";
        const string HostDisconnectedEvent = "HOST_DISCONNECTED";
        /// <summary>
        /// Value key in host events holding the host name, which OnEvent compares with
        /// EvtAddress.Host.
        /// </summary>
        const string HostName = "HOST_NAME";
        #endregion

        #region Events 
        public event MatrixEvent OnHostConnected;
        public event MatrixEvent OnHostDisconnected;
        /// <summary>
        /// Raised for every successful reply before per-command dispatch; its return value is
        /// handed as the context argument to OnLoadCustomValueItems for list_values replies.
        /// </summary>
        public event MatrixNormalReplyEvent OnMatrixNormalReplyEvent;
        #endregion

        #region MatrixController Construction
        /// <summary>
        /// Only stores the settings; no connection is made until Activate.
        /// </summary>
        public MatrixControlProtocol(IMatrixSettings settings)
        {
            matrixSettings = settings;
        }

        public IMatrixSettings Settings
        {
            get
            {
                return matrixSettings;
            }
        }
        #endregion

        #region Activation/Dectivation
        /// <summary>
        /// Idempotent under matrixLock: a call while already connected returns at once. The
        /// connection name embeds the matrix name; a matrix named Studio gives
        /// MatrixControlProtocolThread_Studio.
        /// </summary>
        public void Activate()
        {
            lock (matrixLock)
            {
                if(eventSubscription != null)
                {
                    return;
                }
                eventSubscription = EventManager.Connect(this, string.Format("MatrixControlProtocolThread_{0}", matrixSettings.Name));
                // Runs while the lock is still held, so Deactivate cannot clear eventSubscription
                // between connecting and subscribing.
                ReSubscribeEvents();
            }
        }

        /// <summary>
        /// Unsubscribes before disconnecting and then clears the field, which lets a later Activate
        /// connect again; when already inactive it does nothing.
        /// </summary>
        public void Deactivate()
        {
            lock (matrixLock)
            {
                if (eventSubscription == null)
                {
                    return;
                }
                eventSubscription.UnSubscribe();
                eventSubscription.Disconnect();
                eventSubscription = null;
            }
        }
        #endregion

        /// <summary>
        /// Needs eventSubscription to be non-null, which Activate ensures. With an empty Address it
        /// logs and returns without subscribing, so the connection stays open but receives nothing.
        /// Dropping all subscriptions first keeps a repeated call from stacking duplicates.
        /// Notifications are filtered by the module and host of EvtAddress; host events are
        /// subscribed without filters and narrowed later in OnEvent.
        /// </summary>
        private void ReSubscribeEvents()
        {
            if (String.IsNullOrEmpty(matrixSettings.Address))
            {
                DebugLog.DoDbgLog("RouterManualControlPlugin", 
                    "MSG", 
                    string.Format("Event address for matrix \"{0}\" was not specified", matrixSettings.Name),
                    Solrovan.Sys.EVT_LOG_TYPE.NETWORK);

                return;
            }
            eventSubscription.UnSubscribe();
            eventSubscription.Subscribe(MatrixProtocolEvents.MatrixNotifyEvent, null,
                                        matrixSettings.EvtAddress.Module,
                                        matrixSettings.EvtAddress.Host);
            eventSubscription.Subscribe(HostConnectedEvent,
                                        null,
                                        null);
            eventSubscription.Subscribe(HostDisconnectedEvent,
                                        null,
                                        null);
        }

        

        #region IEventEndPoint Members
        public string EventEndPointName
        {
            get
            {
                return matrixSettings.Name;
            }
        }

        /// <summary>
        /// Accepts every event; filtering happens through the subscriptions and inside OnEvent.
        /// </summary>
        public bool OnAcceptEvent(IEvent evt)
        {
            return true;
        }

        /// <summary>
        /// Each type check is a separate if, so one event is tested against all of them. Events
        /// whose Sender is this end point's own name are dropped first, so requests built by
        /// MatrixRequest are never handled as incoming traffic. The method always returns null.
        /// </summary>
        public IEvent OnEvent(IEvent evt)
        {
            if (evt.Sender == EventEndPointName)
            {
                return null;
            }

            // Host events are raised only when a handler is attached and the HOST_NAME value
            // equals EvtAddress.Host; a missing name loads as an empty string and matches only an
            // empty configured host.
            if (evt.Type == HostConnectedEvent && OnHostConnected != null)
            {
                string connectedHost = VCLoader.Load(evt, HostName, string.Empty);
                if (this.matrixSettings.EvtAddress != null && this.matrixSettings.EvtAddress.Host == connectedHost)
                {
                    this.OnHostConnected();
                }
            }
            if (evt.Type == HostDisconnectedEvent && OnHostDisconnected != null)
            {
                string disconnectedHost = VCLoader.Load(evt, HostName, string.Empty);
                if (this.matrixSettings.EvtAddress != null && this.matrixSettings.EvtAddress.Host == disconnectedHost)
                {
                    this.OnHostDisconnected();
                }
            }

            if (evt.Type == MatrixProtocolEvents.MatrixReplyEvent)
            {
                OnMatrixReply(evt);
            }
            if (evt.Type == MatrixProtocolEvents.MatrixNotifyEvent)
            {
                OnMatrixNotify(evt);
            }
            if (evt.Type == MatrixMeterEventName)
            {
                OnMatrixMeterEvent(evt);
            }
            
            return null;
        }
        #endregion

        /// <summary>
        /// Falls back to Axia when the MatrixType value is absent or is anything other than
        /// Synapse, compared without regard to case.
        /// </summary>
        private IMatrixType ExtractMatrixType(IEvent evt, EventType eventType)
        {
            IMatrixType matrixType = new MatrixType();
            matrixType.Type = MatrixTypes.MatrixTypes.Axia;

            if (VCLoader.Load(evt, "MatrixType", MatrixTypes.Constants.Axia).Equals(MatrixTypes.Constants.Synapse, StringComparison.OrdinalIgnoreCase))
            {
                matrixType.Type = MatrixTypes.MatrixTypes.Synapse;
            }

            return matrixType;
        }

        private IMatrixStatus ExtractStatus(IEvent evt, EventType eventType)
        {
            IMatrixStatus matrixStatus = new MatrixStatus();
            // Any nonzero Status counts as true; a missing value loads as 0 and gives false.
            int status = VCLoader.Load(evt, "Status", 0);
            matrixStatus.Status = (status != 0);

            if (VCLoader.Load(evt, "MatrixType", MatrixTypes.Constants.Axia).Equals(MatrixTypes.Constants.Synapse, StringComparison.OrdinalIgnoreCase))
            {
                matrixStatus.Type = MatrixTypes.MatrixTypes.Synapse;
            }
            else
            {
                matrixStatus.Type = MatrixTypes.MatrixTypes.Axia;
            }
            return matrixStatus;
        }
        
        /// <summary>
        /// Matrix.Load reads the whole event, so one helper serves both get_config replies and
        /// matrix-changed notifications.
        /// </summary>
        private IMatrixEntity ExtractMatrixConfig(IEvent evt, EventType eventType)
        {
            Matrix matrixConfig = new Matrix();
            matrixConfig.Load(evt);
            
            return matrixConfig;
        }

        /// <summary>
        /// Every request gets the end point name as Sender, which OnEvent uses to ignore it. It
        /// also carries the caller's reqId, which OnMatrixReply reads back from replies and passes
        /// to OnMatrixError and OnMatrixNormalReplyEvent. Callers add their data and fire the
        /// returned event themselves.
        /// </summary>
        private IEvent MatrixRequest(string cmdId, string reqId)
        {
            IEvent evt = EventManager.CreateDigiEvent();
            evt.Sender = EventEndPointName;
            evt.Type = MatrixTypes.MatrixProtocolEvents.MatrixRequestEvent;
            evt.Receiver = matrixSettings.Address;
            evt.SetValue(MatrixTypes.MatrixProtocolValue.CommandId, cmdId);
            evt.SetValue(MatrixTypes.MatrixProtocolValue.RequestId, reqId);
            return evt;
        }
        
        /// <summary>
        /// Returns without waiting; the reply arrives later through OnEvent and is raised as
        /// OnMatrixReplyStatus.
        /// </summary>
        public void GetStatusRequest(string reqId)
        {
            IEvent evt = MatrixRequest(CmdId_GetStatus, reqId);
            EventManager.FireEvent(evt);
        }

        /// <summary>
        /// OnMatrixReply has no case for get_matrix_type, so this reply reaches only
        /// OnMatrixNormalReplyEvent.
        /// </summary>
        public void GetMatrixTypeRequest(string reqId)
        {
            IEvent evt = MatrixRequest(CmdId_GetMatrixType, reqId);
            EventManager.FireEvent(evt);
        }

        public void GetConfigRequest(string reqId)
        {
            IEvent evt = MatrixRequest(CmdId_GetConfig, reqId);
            EventManager.FireEvent(evt);
        }

        /// <summary>
        /// Builds one mix_args node per list entry in a single request, and an empty list still
        /// sends set_connect with no nodes. A null InputPin is sent as an empty InputPinId, while
        /// OutputPin must be set or the loop throws. Action is sent as its integer value.
        /// </summary>
        public void SetConnectRequest(string reqId, List<MatrixMixArgs> mixArgsItems)
        {
            IEvent evt = MatrixRequest(CmdId_SetConnect, reqId);
            foreach (MatrixMixArgs mixArgs in mixArgsItems)
            {
                IValueContainer mix_args_node = evt.CreateNode("mix_args", string.Empty);
                mix_args_node.SetValue("InputPinId", (mixArgs.InputPin != null ? mixArgs.InputPin.Id : string.Empty).ToString());
                mix_args_node.SetValue("OutputPinId", mixArgs.OutputPin.Id.ToString());
                mix_args_node.SetValue("Action", Convert.ToInt32(mixArgs.Action));
                mix_args_node.SetValue("CurrentGainLevel", mixArgs.CurrentGainLevel);
            }

            EventManager.FireEvent(evt);
        }
        
        /// <summary>
        /// One state_args node per entry; a null MatrixPin gives an empty Id, and ActionBits is
        /// sent as an integer mask.
        /// </summary>
        public void SetPinState(string reqId, List<MatrixStateArgs> stateArgsItems)
        {
            IEvent evt = MatrixRequest(CmdId_SetPinState, reqId);
            foreach (MatrixStateArgs stateArgs in stateArgsItems)
            {
                IValueContainer state_args_node = evt.CreateNode("state_args", string.Empty);
                state_args_node.SetValue("Id", stateArgs.MatrixPin != null ? stateArgs.MatrixPin.Id : string.Empty);
                state_args_node.SetValue("ActionMask", Convert.ToInt32(stateArgs.ActionBits));
            }
            EventManager.FireEvent(evt);
        }

        #region Presets        
        /// <summary>
        /// Scans the top-level child containers of the event and loads only those named preset. An
        /// event with none gives an empty list, still tagged with eventType.
        /// </summary>
        private ICustomItemEntity ExtractPresetItems(IEvent evt, EventType eventType)
        {
            ICustomItemEntity presetsList = new CustomItemEntity();
            presetsList.EventType = eventType;
            foreach (IValueContainer node in evt)
            {
                if (node.ContainerName == CmdId_PresetNotify)
                {
                    PresetItem preset = new PresetItem();
                    preset.Load(node);
                    presetsList.Items.Add(preset);
                }
            }
            return presetsList;
        }

        /// <summary>
        /// The item writes its own fields into the request through Save; create and update differ
        /// only in the command id.
        /// </summary>
        public void CreatePreset(string reqId, IItemEvent itemEvent)
        {
            IEvent evt = MatrixRequest(CmdId_CreatePreset, reqId);
            itemEvent.Save(evt);
            EventManager.FireEvent(evt);
        }

        /// <summary>
        /// Sets exclude_from_macros to 1 on every preset removal, single or batched, and lets the
        /// item add its removal data through Remove.
        /// </summary>
        public void RemovePreset(string reqId, IItemEvent itemEvent)
        {
            IEvent evt = MatrixRequest(CmdId_RemovePresets, reqId);
            evt.SetValue("exclude_from_macros", 1);
            itemEvent.Remove(evt);
            EventManager.FireEvent(evt);
        }

        /// <summary>
        /// All presets go into one request under one reqId, so a single reply or error covers the
        /// whole batch.
        /// </summary>
        public void RemovePresets(string reqId, IEnumerable<IItemEvent> itemEvents)
        {
            IEvent evt = MatrixRequest(CmdId_RemovePresets, reqId);
            evt.SetValue("exclude_from_macros", 1);
            foreach (IItemEvent itemEvent in itemEvents)
            {
                itemEvent.Remove(evt);
            }
            EventManager.FireEvent(evt);
        }

        public void UpdatePreset(string reqId, IItemEvent itemEvent)
        {
            IEvent evt = MatrixRequest(CmdId_UpdatePreset, reqId);
            itemEvent.Save(evt);
            EventManager.FireEvent(evt);
        }

        /// <summary>
        /// Execute lets the item write what the exec command needs, in place of the Save used by
        /// create and update.
        /// </summary>
        public void ExecutePreset(string reqId, IItemEvent itemEvent)
        {
            IEvent evt = MatrixRequest(CmdId_ExecPreset, reqId);
            itemEvent.Execute(evt);
            EventManager.FireEvent(evt);
        }

        public void GetPresetsList(string reqId)
        {
            IEvent evt = MatrixRequest(CmdId_GetPresetsList, reqId);
            EventManager.FireEvent(evt);
        }
        #endregion

        #region Macros
        private ICustomItemEntity ExtractMacrosItems(IEvent evt, EventType eventType)
        {
            ICustomItemEntity macrosList = new CustomItemEntity();
            macrosList.EventType = eventType;
            foreach (IValueContainer node in evt)
            {
                if (node.ContainerName == CmdId_MacroNotify)
                {
                    MacrosItem macros = new MacrosItem();
                    macros.Load(node);
                    macrosList.Items.Add(macros);
                }
            }
            return macrosList;
        }

        public void CreateMacros(string reqId, IItemEvent itemEvent)
        {
            IEvent evt = MatrixRequest(CmdId_CreateMacro, reqId);
            itemEvent.Save(evt);
            EventManager.FireEvent(evt);
        }

        /// <summary>
        /// Unlike preset removal, no exclude_from_macros flag is added here or in the batched form.
        /// </summary>
        public void RemoveMacros(string reqId, IItemEvent itemEvent)
        {
            IEvent evt = MatrixRequest(CmdId_RemoveMacros, reqId);
            itemEvent.Remove(evt);
            EventManager.FireEvent(evt);
        }

        public void RemoveMacroses(string reqId, IEnumerable<IItemEvent> itemEvents)
        {
            IEvent evt = MatrixRequest(CmdId_RemoveMacros, reqId);
            foreach (IItemEvent itemEvent in itemEvents)
            {
                itemEvent.Remove(evt);
            }
            EventManager.FireEvent(evt);
        }

        public void UpdateMacros(string reqId, IItemEvent itemEvent)
        {
            IEvent evt = MatrixRequest(CmdId_UpdateMacro, reqId);
            itemEvent.Save(evt);
            EventManager.FireEvent(evt);
        }

        public void ExecuteMacros(string reqId, IItemEvent itemEvent)
        {
            IEvent evt = MatrixRequest(CmdId_ExecMacro, reqId);
            itemEvent.Execute(evt);
            EventManager.FireEvent(evt);
        }

        public void GetMacrosList(string reqId)
        {
            IEvent evt = MatrixRequest(CmdId_GetMacrosList, reqId);
            EventManager.FireEvent(evt);
        }
        #endregion

        #region Templates
        public void CreateTemplate(string reqId, IDefaultItemEvent item)
        {
            IEvent evt = MatrixRequest(CmdId_CreateTemplate, reqId);
            item.Save(evt);
            EventManager.FireEvent(evt);
        }

        /// <summary>
        /// Templates are removed by writing them with Save, the same call that create and update
        /// use, rather than through a Remove call.
        /// </summary>
        public void RemoveTemplate(string reqId, IDefaultItemEvent item)
        {
            IEvent evt = MatrixRequest(CmdId_RemoveTemplate, reqId);
            item.Save(evt);
            EventManager.FireEvent(evt);
        }

        public void RemoveTemplates(string reqId, IEnumerable<IDefaultItemEvent> items)
        {
            IEvent evt = MatrixRequest(CmdId_RemoveTemplate, reqId);
            foreach (IDefaultItemEvent item in items)
            {
                item.Save(evt);
            }
            EventManager.FireEvent(evt);
        }

        public void UpdateTemplate(string reqId, IDefaultItemEvent item)
        {
            IEvent evt = MatrixRequest(CmdId_UpdateTemplate, reqId);
            item.Save(evt);
            EventManager.FireEvent(evt);
        }

        public void GetTemplatesList(string reqId)
        {
            IEvent evt = MatrixRequest(CmdId_GetTemplatesList, reqId);
            EventManager.FireEvent(evt);
        }

        /// <summary>
        /// Each node named template becomes a ScheduleTemplate loaded from that node; other nodes
        /// are skipped.
        /// </summary>
        private ICustomItemEntity ExtractTemplatesItems(IEvent evt, EventType eventType)
        {
            ICustomItemEntity templatesList = new CustomItemEntity();
            templatesList.EventType = eventType;
            foreach (IValueContainer node in evt)
            {
                if (node.ContainerName == CmdId_TemplateNotify)
                {
                    IScheduleTemplate schedule = new ScheduleTemplate();
                    schedule.Load(node);
                    templatesList.Items.Add(schedule);
                }
            }
            return templatesList;
        }
        #endregion

        #region Schedule modifier
        /// <summary>
        /// Create, update and remove for schedule modifiers differ only in command id;
        /// OnMatrixReply has no case for their replies.
        /// </summary>
        public void CreateScheduleModifier(string reqId, IDefaultItemEvent item)
        {
            IEvent evt = MatrixRequest(CmdId_CreateScheduleModifier, reqId);
            item.Save(evt);
            EventManager.FireEvent(evt);
        }

        public void UpdateScheduleModifier(string reqId, IDefaultItemEvent item)
        {
            IEvent evt = MatrixRequest(CmdId_UpdateScheduleModifier, reqId);
            item.Save(evt);
            EventManager.FireEvent(evt);
        }

        public void RemoveScheduleModifier(string reqId, IDefaultItemEvent item)
        {
            IEvent evt = MatrixRequest(CmdId_RemoveScheduleModifier, reqId);
            item.Save(evt);
            EventManager.FireEvent(evt);
        }
        #endregion

        #region Schedule
        /// <summary>
        /// Sends the interval as a schedule_interval node. StartTime and EndTime are schedule.Begin
        /// and End converted from .NET ticks to file-time ticks, and ExtractScheduleItems applies
        /// the reverse conversion to TimeFrom and TimeTo.
        /// </summary>
        public void GetSchedule(string reqId, IScheduleBase schedule)
        {
            IEvent evt = MatrixRequest(CmdId_GetSchedule, reqId);
            IValueContainer timeNode = evt.CreateNode("schedule_interval", string.Empty);
            timeNode.SetValue("StartTime", Converter.FromTicksToFileTimeTicks(schedule.Begin.Ticks));
            timeNode.SetValue("EndTime", Converter.FromTicksToFileTimeTicks(schedule.End.Ticks));
            EventManager.FireEvent(evt);
        }

        private ICustomItemEntity ExtractScheduleItems(IEvent evt, EventType eventType)
        {
            ICustomItemEntity scheduleItems = new CustomItemEntity();
            scheduleItems.EventType = eventType;

            // The explicit cast needs the stored value to be a boxed long or null; a missing value
            // gives null.
            long? timeFrom = (long?)evt.GetValue("TimeFrom");
            long? timeTo = (long?)evt.GetValue("TimeTo");

            // Zero counts as absent: TimeFrom or TimeTo is added to CustomParams only when present
            // and nonzero, after conversion from file-time ticks back to .NET ticks.
            long? defaultValue = (long?)0;
            if (timeFrom.HasValue && timeFrom.Value != defaultValue)
            {
                scheduleItems.CustomParams.Add("TimeFrom",
                                               Converter.FromFileTimeTicksToTicks(timeFrom.Value));
            }
            if (timeTo.HasValue && timeTo.Value != defaultValue)
            {
                scheduleItems.CustomParams.Add("TimeTo",
                                               Converter.FromFileTimeTicksToTicks(timeTo.Value));
            }            

            // Only schedule_item nodes become ScheduleItem entries.
            foreach (IValueContainer node in evt)
            {
                if (node.ContainerName == "schedule_item")
                {
                    IScheduleItem scheduleEvent = new ScheduleItem();
                    scheduleEvent.Load(node);
                    scheduleItems.Items.Add(scheduleEvent);
                }
            }
            return scheduleItems;
        }
        #endregion

        #region Meter
        /// <summary>
        /// One pin node per item, each holding the item's Id, all in a single subscribe_meters
        /// request.
        /// </summary>
        public void SubscribeMeters(string reqId, List<ICustomItem> items)
        {
            IEvent evt = MatrixRequest(CmdId_SubscribeMeters, reqId);
            foreach(ICustomItem item in items)
            {
                IValueContainer val = evt.CreateNode("pin", string.Empty);
                val.SetValue("Id", item.Id);
            }
            EventManager.FireEvent(evt);
        }


        /// <summary>
        /// Unlike the other extractors this one has no container-name filter, so every child node
        /// of a meter event is loaded as a MeterItem.
        /// </summary>
        private ICustomItemEntity ExtractMeterItems(IEvent evt, EventType eventType)
        {
            ICustomItemEntity meterItems = new CustomItemEntity();
            meterItems.EventType = eventType;

            foreach (IValueContainer node in evt)
            {
                IMeterItem mitem = new MeterItem();
                mitem.Load(node);
                meterItems.Items.Add(mitem);
            }

            return meterItems;
        }
        #endregion

        #region Value storage
        /// <summary>
        /// The item saves into a value child node rather than the event root, the same node name
        /// that ExtractValuesItems looks for.
        /// </summary>
        public void SetValue(string reqId, IDefaultItemSaveEvent2 item)
        {
            IEvent evt = MatrixRequest(CmdId_CmnSetValue, reqId);
            IValueContainer val = evt.CreateNode(CmdId_CmnValueNotify, string.Empty);
            item.Save(val);
            EventManager.FireEvent(evt);
        }

        /// <summary>
        /// Names the value by its LocationPath inside a value node; RemoveValues puts one such node
        /// per path into a single request.
        /// </summary>
        public void RemoveValue(string reqId, ICommonValueLocationPath commonValue) 
        {
            IEvent evt = MatrixRequest(CmdId_CmnRemoveValue, reqId);
            IValueContainer val = evt.CreateNode(CmdId_CmnValueNotify, string.Empty);
            val.SetValue("Id", commonValue.LocationPath);
            EventManager.FireEvent(evt);
        }

        public void RemoveValues(string reqId, IEnumerable<ICommonValueLocationPath> commonValues)
        {
            IEvent evt = MatrixRequest(CmdId_CmnRemoveValue, reqId);
            foreach (ICommonValueLocationPath commonValue in commonValues)
            {
                IValueContainer val = evt.CreateNode(CmdId_CmnValueNotify, string.Empty);
                val.SetValue("Id", commonValue.LocationPath);
            }
            EventManager.FireEvent(evt);
        }

        /// <summary>
        /// Updates reuse set_value; there is no separate update command.
        /// </summary>
        public void UpdateValue(string reqId, IDefaultItemSaveEvent2 item)
        {
            SetValue(reqId, item);
        }

        /// <summary>
        /// Unlike removal, the Id here is a LocationId on the event root and names the location
        /// whose values are listed.
        /// </summary>
        public void GetValuesList(string reqId, ICommonValueLocation commonValue)
        {
            IEvent evt = MatrixRequest(CmdId_CmnGetValuesList, reqId);
            evt.SetValue("Id", commonValue.LocationId);
            EventManager.FireEvent(evt);
        }

        /// <summary>
        /// Chooses the item type from the prefix of each value node's Id: an Id that starts with
        /// the Layout type name plus a backslash becomes a LayoutItem, and the same rule applies
        /// for indicator settings and matrix layout. Ids with no known prefix are skipped.
        /// </summary>
        private ICustomItemEntity ExtractValuesItems(IEvent evt, EventType eventType)
        {
            ICustomItemEntityEx valuesList = new CustomItemEntityEx();
            valuesList.EventType = eventType;
            foreach (IValueContainer node in evt)
            {
                if (node.ContainerName == CmdId_CmnValueNotify)
                {
                    string id = VCLoader.Load(node, "Id", string.Empty);
                    IDefaultItemLoadEvent item = null;
                    // IndexOf returning 0 means the Id starts with the prefix. Because of the
                    // trailing backslash, a type name matches only as a whole path segment, not as
                    // the start of a longer name.
                    if (id.IndexOf(string.Format(@"{0}\", CustomValueTypeName.Layout)) == 0)
                    {
                        item = new LayoutItem();
                        // Location is overwritten on each recognised node, so when prefixes are
                        // mixed the entity keeps the location of the last recognised one.
                        valuesList.Location = new CommonValueLocation(CustomValueTypeName.Layout);
                    }
                    else if (id.IndexOf(string.Format(@"{0}\", CustomValueTypeName.IndicatorSettings)) == 0)
                    {
                        item = new CommonIndicatorSettings();
                        valuesList.Location = new CommonValueLocation(CustomValueTypeName.IndicatorSettings);
                    }
                    else if (id.IndexOf(string.Format(@"{0}\", CustomValueTypeName.MatrixLayout)) == 0)
                    {
                        item = new MatrixLayoutItem();
                        valuesList.Location = new CommonValueLocation(CustomValueTypeName.MatrixLayout);
                    }

                    if(item != null)
                    {
                        item.Load(node);
                        ICustomItem customItem = item as ICustomItem;
                        // Every type chosen above must implement ICustomItem; if one does not, the
                        // whole extraction throws DigiAssException instead of skipping that node.
                        if(customItem == null)
                            throw new DigiAssException("ICustomItem could not be null");

                        valuesList.Items.Add(customItem);                        
                    }
                }
            }
            return valuesList;
        }
        #endregion

        #region ConfigurationSettings
        public void GetConfiguration(string reqId)
        {
            IEvent evt = MatrixRequest(CmdId_GetConfigurationSettings, reqId);
            EventManager.FireEvent(evt);
        }

        public void SetConfiguration(string reqId, IDefaultItemSaveEvent item)
        {
            IEvent evt = MatrixRequest(CmdId_SetConfigurationSettings, reqId);
            item.Save(evt);
            EventManager.FireEvent(evt);
        }

        /// <summary>
        /// Loads the whole event into one MatrixConfiguration, so the result always holds exactly
        /// one item whatever the event contains.
        /// </summary>
        private ICustomItemEntity ExtractMatrixSettingsItem(IEvent evt, EventType eventType)
        {
            CustomItemEntity itemEntity = new CustomItemEntity();
            itemEntity.EventType = eventType;

            IMatrixConfiguration matrixSetting = new MatrixConfiguration();
            matrixSetting.Load(evt);

            itemEntity.Items.Add(matrixSetting);
           
            return itemEntity;
        }
        #endregion

        #region PflItems
        public void GetPflList(string reqId)
        {
            IEvent evt = MatrixRequest(CmdId_GetPflList, reqId);
            EventManager.FireEvent(evt);
        }

        public void SetPfl(string reqId, IDefaultItemSaveEvent item)
        {
            IEvent evt = MatrixRequest(CmdId_SetPfl, reqId);
            item.Save(evt);
            EventManager.FireEvent(evt);
        }

        /// <summary>
        /// Keeps only pfl nodes whose DstPin.Id equals the destination pin of the current PFL in
        /// the global router settings. When those settings or the current PFL are null, nothing is
        /// kept and the list is empty. The settings are read again for each node.
        /// </summary>
        private ICustomItemEntity ExtractPflItems(IEvent evt, EventType eventType)
        {
            ICustomItemEntity pflItems = new CustomItemEntity();
            pflItems.EventType = eventType;
            foreach (IValueContainer node in evt)
            {
                if (node.ContainerName == "pfl")
                {
                    IRouterControlSettings settings = RouterMatrixManager.SettingsManager.Settings;
                    if (settings != null)
                    {
                        IPflItem currentPflSetting = settings.CurrentPfl;
                        if (currentPflSetting != null)
                        {
                            IPflItem pflItem = new PflItem();
                            pflItem.Load(node);

                            if (pflItem.DstPin.Id == currentPflSetting.DstPin.Id)
                                pflItems.Items.Add(pflItem);
                        }
                    }
                }
            }
            return pflItems;
        }
        #endregion
        #region Handle messages events

        /// <summary>
        /// Error replies stop here: error_id 1 is dropped with no callback, and any other error
        /// raises OnMatrixError with the reqId and the text stored under the error key. Successful
        /// replies first raise OnMatrixNormalReplyEvent and then at most one typed event chosen by
        /// cmdId. A command with no case, or with no handler attached, ends after the normal-reply
        /// event.
        /// </summary>
        private void OnMatrixReply(IEvent evt)
        {            
            // Convert.ToString turns a missing value into an empty string, so a reply without a
            // CommandId matches no case.
            string cmdId = Convert.ToString(evt.GetValue(MatrixTypes.MatrixProtocolValue.CommandId));
            string reqId = Convert.ToString(evt.GetValue(MatrixTypes.MatrixProtocolValue.RequestId));

            if (Convert.ToString(evt.GetValue("res")) == ResultTypeError)
            {
                int error_id = VCLoader.Load(evt, "error_id", 0);
                if (error_id == 1)
                    return;

                string error = Convert.ToString(evt.GetValue(ResultTypeError));
                if (OnMatrixError != null)
                {
                    IReplyError replyError = new ReplyError(error);
                    OnMatrixError(reqId, replyError);
                }
                return;
            }

            // Context returned by the normal-reply handler. Only the list_values case forwards it,
            // and it stays null when no handler is attached.
            object replyContext = null;
            if (OnMatrixNormalReplyEvent != null)
            {
                replyContext = OnMatrixNormalReplyEvent(reqId);
            }

            // Leaving a case by return or by break has the same result, because nothing follows
            // the switch.
            switch (cmdId)
            {
                case CmdId_GetStatus:
                    {
                        if (OnMatrixReplyStatus != null)
                        {
                            OnMatrixReplyStatus(ExtractStatus(evt, EventType.Reply));
                            return;
                        }
                        break;
                    }
                case CmdId_GetConfig:
                    {
                        if (OnMatrixReplyConfig != null)
                        {
                            OnMatrixReplyConfig(ExtractMatrixConfig(evt, EventType.Reply));
                            return;
                        }
                        break;
                    }
                case CmdId_GetPresetsList:
                    {
                        if (OnLoadPresetItems != null)
                        {
                            OnLoadPresetItems(ExtractPresetItems(evt, EventType.Reply));
                            return;
                        }
                        break;
                    }
                case CmdId_GetMacrosList:
                    {
                        if (OnLoadMacrosItems != null)
                        {
                            OnLoadMacrosItems(ExtractMacrosItems(evt, EventType.Reply));
                            return;
                        }
                        break;
                    }
                case CmdId_GetTemplatesList:
                    {
                        if (OnLoadTemplatesItems != null)
                        {
                            OnLoadTemplatesItems(ExtractTemplatesItems(evt, EventType.Reply));
                            return;
                        }
                        break;
                    }
                case CmdId_GetSchedule:
                    {
                        if (OnLoadScheduleItems != null)
                        {
                            OnLoadScheduleItems(ExtractScheduleItems(evt, EventType.Reply));
                            return;
                        }
                        break;
                    }
                case CmdId_CmnGetValuesList:
                    {
                        if (OnLoadCustomValueItems != null)
                        {
                            OnLoadCustomValueItems(replyContext, ExtractValuesItems(evt, EventType.Reply));
                            return;
                        }
                        break;
                    }
                case CmdId_GetConfigurationSettings:
                    {
                        if (OnLoadMatrixSettingsItem != null)
                            OnLoadMatrixSettingsItem(ExtractMatrixSettingsItem(evt, EventType.Reply));
                        break;
                    }
            }
        }

        /// <summary>
        /// Only the first two branches return early; the rest fall through to the end. For
        /// matrix_data_changed each recognised node re-extracts the whole event: a notification
        /// with two preset nodes raises OnLoadPresetItems twice, each time with both presets.
        /// </summary>
        private void OnMatrixNotify(IEvent evt)
        {   
            string cmdId = Convert.ToString(evt.GetValue(MatrixTypes.MatrixProtocolValue.CommandId));
            if (cmdId == MatrixTypes.MatrixProtocolCmd.MatrixChangedCmd)
            {
                if (OnMatrixChanged != null)
                {
                    OnMatrixChanged(ExtractMatrixConfig(evt, EventType.Notify));
                    return;
                }
            }
            else if (cmdId == CmdId_MatrixDataChanged)
            {
                foreach (IValueContainer node in evt)
                {
                    if (node.ContainerName == CmdId_PresetNotify)
                    {
                        if (OnLoadPresetItems != null)
                        {
                            OnLoadPresetItems(ExtractPresetItems(evt, EventType.Notify));
                        }
                    }
                    else if (node.ContainerName == CmdId_MacroNotify)
                    {
                        if (OnLoadMacrosItems != null)
                        {
                            OnLoadMacrosItems(ExtractMacrosItems(evt, EventType.Notify));
                        }
                    }
                    else if (node.ContainerName == CmdId_TemplateNotify)
                    {
                        if (OnLoadTemplatesItems != null)
                        {
                            OnLoadTemplatesItems(ExtractTemplatesItems(evt, EventType.Notify));
                        }
                    }
                    else if (node.ContainerName == CmdId_CmnValueNotify)
                    {
                        if (OnLoadCustomValueItems != null)
                        {
                            // Notifications pass a null context, since no request started them.
                            OnLoadCustomValueItems(null, ExtractValuesItems(evt, EventType.Notify));
                        }
                    }
                    else if (node.ContainerName == CmdId_GetConfigurationSettings)
                    {
                        if (OnLoadMatrixSettingsItem != null)
                            OnLoadMatrixSettingsItem(ExtractMatrixSettingsItem(evt, EventType.Notify));
                    }
                }

            }
            else if (cmdId == CmdId_MatrixScheduleChanged)
            {
                if (OnLoadScheduleItems != null)
                {
                    OnLoadScheduleItems(ExtractScheduleItems(evt, EventType.Notify));
                    return;
                }
            }
            else if (cmdId == CmdId_PflChangedNotify)
            {
                // ExtractPflItems narrows the list to the current PFL destination, so a handler
                // can receive an empty entity.
                if (OnLoadPflItems != null)
                {
                    OnLoadPflItems(ExtractPflItems(evt, EventType.Notify));
                }
            }
        }

        /// <summary>
        /// Raised with EventType.MTR, and every child node of the event becomes a meter item.
        /// </summary>
        private void OnMatrixMeterEvent(IEvent evt)
        {
            if (OnLoadMeterItems != null)
            {
                OnLoadMeterItems(ExtractMeterItems(evt, EventType.MTR));
            }
        }
        #endregion
    }
}
