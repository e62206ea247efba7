/*
 * Connects the event bus to SkylarkClient connections. It carries out clip and record commands
 * from a titration module and acts as a camera switcher for a camera-control module. Activate
 * connects to EventManager and subscribes. OnEvent then sends titration status events to
 * ApplyData, and camera-control device-list, get and set requests to methods that reply with new
 * events. Devices are the keys of GraphicsClipMap when it has entries, otherwise the port strings
 * in Layers; every switching method makes that choice the same way. Each command opens a
 * short-lived SkylarkClient and closes it, and delayed-stop clips run on their own threads.
 */
using Solrovan.Events;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.Objects.Driver;
using System;
using System.Collections.Generic;
using Solrovan.Sys;
using System.Threading;

namespace Solrovan.ManCamSystem.Driver
{
    public class SkylarkDriverManager : IEventEndPoint
    {
        #region members

        /// <summary>
        /// Host given to every SkylarkClient this class opens.
        /// </summary>
        private string address = string.Empty;
        /// <summary>
        /// Used by the PlayMovieClip and record commands, while switching and delayed-stop commands
        /// connect to the device's own port.
        /// </summary>
        private int port;
        /// <summary>
        /// Each entry is a port number as text; Convert.ToInt32 turns it into a SkylarkClient port,
        /// so a non-numeric entry throws FormatException where it is used.
        /// </summary>
        private List<string> layers = new List<string>();
        private Dictionary<string, SkylarkClient> skylarkLayers =
            new Dictionary<string, SkylarkClient>();
        private EvtAddress titrationModuleAddr;
        private EvtAddress cameraControlModuleAddr;

        private IEventServerConnection EventSubscription;
        /// <summary>
        /// When non-empty, its keys are the device ids and it takes precedence over Layers. Each
        /// value's layer gives the port, and use records whether that device is the active one.
        /// </summary>
        private Dictionary<string, GraphicsClipMapState> graphicsClipMap =
            new Dictionary<string, GraphicsClipMapState>();

        #endregion

        #region event names
        const string GetDeviceEventName = "get_device_list";
        /// <summary>
        /// Reply to get_device_list, with one device node per camera.
        /// </summary>
        const string DevicesEventName = "devices_list";
        /// <summary>
        /// Subscribed from the titration module, and also used as the type of the active_camera
        /// reply sent to the camera-control module.
        /// </summary>
        const string StatusEventName = "status";
        const string SetActiveCameraEventName = "set_status";
        const string GetActiveCameraEventName = "get_status";
        #endregion

        #region properties

        public string Address { get => address; set => address = value; }
        public int Port { get => port; set => port = value; }
        public List<string> Layers { get => layers; set => layers = value; }
        public Dictionary<string, GraphicsClipMapState> GraphicsClipMap { get => graphicsClipMap; set => graphicsClipMap = value; }
        public EvtAddress CameraControlModuleAddr { get => cameraControlModuleAddr; set => cameraControlModuleAddr = value; }
        public EvtAddress TitrationModuleAddr { get => titrationModuleAddr; set => titrationModuleAddr = value; }

        #endregion

        #region public methods

        /// <summary>
        /// TitrationModuleAddr must be set before this call because it is dereferenced
        /// unconditionally. Without CameraControlModuleAddr, only titration events are subscribed.
        /// </summary>
        public void Activate()
        {
            EventSubscription = EventManager.Connect(this, "SkylarkDriverThread");
            EventSubscription.Subscribe(StatusEventName,
                null, TitrationModuleAddr.Module, TitrationModuleAddr.Host);
            // As the camera switcher, it answers the camera-control module as the vMix and ATEM
            // drivers do.
            if (CameraControlModuleAddr != null)
            {
                EventSubscription.Subscribe(GetDeviceEventName, null, CameraControlModuleAddr.Module, CameraControlModuleAddr.Host);
                EventSubscription.Subscribe(SetActiveCameraEventName, null, CameraControlModuleAddr.Module, CameraControlModuleAddr.Host);
                EventSubscription.Subscribe(GetActiveCameraEventName, null, CameraControlModuleAddr.Module, CameraControlModuleAddr.Host);
            }
        }

        /// <summary>
        /// Must follow Activate, since EventSubscription is only assigned there.
        /// </summary>
        public void Deactivate()
        {
            EventSubscription.UnSubscribe();
            EventSubscription.Disconnect();
            EventSubscription = null;
        }
        #endregion

        #region IEventEndPoint impl.
        public string EventEndPointName => "SkylarkManagerDriverPlugin";

        /// <summary>
        /// Accepts every event; all filtering happens in OnEvent.
        /// </summary>
        public bool OnAcceptEvent(IEvent evt)
        {
            return true;
        }

        public IEvent OnEvent(IEvent evt)
        {
            // Drops events this endpoint fired itself, such as its devices_list and status
            // replies, so it never reacts to its own output.
            if (evt.Sender == EventEndPointName)
            {
                return null;
            }

            // Status events of the titration module carry captions; the camera-control module
            // asks for the devices and the active one and switches; everything else is accepted
            // and ignored.
            if (evt.Sender == TitrationModuleAddr.Address)
            {
                // Other event types from the titration module fall through and are ignored.
                if (evt.Type == SkylarkDriverManager.StatusEventName)
                {
                    ApplyData(evt);
                }
            }

            if (CameraControlModuleAddr != null && evt.Sender == CameraControlModuleAddr.Address)
            {
                if (evt.Type == GetDeviceEventName)
                {
                    SendDevicesListEvent();
                }
                else if (evt.Type == GetActiveCameraEventName)
                {
                    SendActiveDeviceEvent();
                }
                else if (evt.Type == SetActiveCameraEventName)
                {
                    // The state is read back after switching, so the reply reports what
                    // GetFirstRunningDevice finds rather than the requested id.
                    SetActiveDevice(evt);
                    SendActiveDeviceEvent();
                }
            }

            // Never replies directly; answers go out as separate events through
            // EventManager.FireEvent.
            return null;
        }
        #endregion


        #region SetDevicesEvent

        /// <summary>
        /// Devices are named by enumeration order. For example, Layers ["9001", "9002"] produces id
        /// 9001 "Camera 1" and id 9002 "Camera 2".
        /// </summary>
        private void SendDevicesListEvent()
        {
            IEvent oEvt;
            oEvt = EventManager.CreateDigiEvent();
            oEvt.Sender = EventEndPointName;
            oEvt.Type = SkylarkDriverManager.DevicesEventName;
            oEvt.Receiver = CameraControlModuleAddr.Address;
            int j = 1;
            if (graphicsClipMap.Count > 0)
            {
                foreach (var item in graphicsClipMap)
                {
                    IValueContainer container = ((IValueContainer)oEvt).CreateNode("device", "");
                    container.SetValue("id", $"{item.Key}");
                    container.SetValue("name", $"Camera {j++}");
                }

            }
            else
            {
                foreach (var layer in layers)
                {
                    IValueContainer container = ((IValueContainer)oEvt).CreateNode("device", "");
                    container.SetValue("id", $"{layer}");
                    container.SetValue("name", $"Camera {j++}");
                }
            }

            EventManager.FireEvent(oEvt);
        }
        #endregion

        #region SetStateEvent

        /// <summary>
        /// In clip-map mode this only clears the use flags of the other devices and contacts
        /// nothing. In layer mode it sends StopList to every other port through a new client.
        /// </summary>
        private void ResetAllLayers(string nonGrata)
        {
            if (graphicsClipMap.Count > 0)
            {
                foreach (var item in graphicsClipMap)
                {
                    if (item.Key != nonGrata)
                        item.Value.use = false;
                }
            }
            else
            {
                foreach (var layer in layers)
                {
                    if (nonGrata == layer)
                        continue;
                    SkylarkClient client = new SkylarkClient(address, Convert.ToInt32(layer));
                    client.StopList();
                    client.Close();
                }
            }
        }

        private void SetActiveDevice(IEvent evt)
        {
            // Convert.ToString turns a missing value into an empty string, which matches no device
            // and is logged below.
            string deviceId = Convert.ToString(((IValueContainer)evt).GetValue("active_camera"));
            SetActiveDevice(deviceId);
        }

        private void SetActiveDevice(string deviceId)
        {
            if (graphicsClipMap.Count > 0)
            {
                if (!graphicsClipMap.ContainsKey(deviceId))
                {
                    DebugLog.DoDbgLog("SkylarkClient", "SkylarkDriverManager",
                            $"Can`t find layer with port number of {deviceId}",
                                EVT_LOG_TYPE.LOG_ERROR);
                    return;
                }

                SkylarkClient client = new SkylarkClient(address, Convert.ToInt32(graphicsClipMap[deviceId].layer));
                // A failed Start is logged, but the clip is still requested and the other layers
                // are still reset.
                if (!client.Start())
                {
                    DebugLog.DoDbgLog("SkylarkClient", "SkylarkDriverManager",
                            $"Can`t start layer with port number of {deviceId}",
                                EVT_LOG_TYPE.LOG_ERROR);
                }

                // The device key itself is passed as the clip name. If PlaySetClip fails, use is
                // false, and once ResetAllLayers clears the others no device is marked active.
                graphicsClipMap[deviceId].use = client.PlaySetClip(deviceId);
                client.Close();
                ResetAllLayers(deviceId);
            }
            else
            {
                if (!layers.Contains(deviceId))
                {
                    DebugLog.DoDbgLog("SkylarkClient", "SkylarkDriverManager",
                            $"Can`t find layer with port number of {deviceId}",
                                EVT_LOG_TYPE.LOG_ERROR);
                    return;
                }

                // In layer mode the id is the port. After Start, StopList is sent to every other
                // layer.
                SkylarkClient client = new SkylarkClient(address, Convert.ToInt32(deviceId));
                if (!client.Start())
                {
                    DebugLog.DoDbgLog("SkylarkClient", "SkylarkDriverManager",
                            $"Can`t start layer with port number of {deviceId}",
                                EVT_LOG_TYPE.LOG_ERROR);
                }

                client.Close();
                ResetAllLayers(deviceId);
            }
        }


        /// <summary>
        /// In clip-map mode this picks the first key whose use is true, in dictionary order. In
        /// layer mode it asks each port IsRunning in list order. It returns an empty string when
        /// nothing matches, and that empty string is sent as active_camera.
        /// </summary>
        private string GetFirstRunningDevice()
        {
            if (graphicsClipMap.Count > 0)
            {

                foreach (var item in graphicsClipMap)
                {
                    if(item.Value.use)
                    {
                        return item.Key;
                    }
                }

            }
            else
            {
                foreach (var layer in layers)
                {
                    SkylarkClient client = new SkylarkClient(address, Convert.ToInt32(layer));
                    if (client.IsRunning())
                    {
                        client.Close();
                        return layer;
                    }
                    client.Close();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Reached only from OnEvent's camera-control branch, where CameraControlModuleAddr is
        /// known to be non-null.
        /// </summary>
        private void SendActiveDeviceEvent()
        {
            string activeCamera = GetFirstRunningDevice();

            IEvent oEvt;
            oEvt = EventManager.CreateDigiEvent();
            oEvt.Sender = EventEndPointName;
            oEvt.Type = SkylarkDriverManager.StatusEventName;
            oEvt.Receiver = CameraControlModuleAddr.Address;
            ((IValueContainer)oEvt).SetValue("active_camera", activeCamera);
            EventManager.FireEvent(oEvt);
        }

        #endregion

        #region Taration events

        private void ApplyData(IEvent evt)
        {
            // Each simple action is handled on its own, and a failed check skips only that action.
            var titrationActions = TitrationAction.PopFromEvent(evt);
            foreach (SimpleTitrationAction titrationAction in titrationActions.SimpleActions)
            {
                Dictionary<string, string> valuesToSend = new Dictionary<string, string>();
                foreach (KeyValuePair<string, string> par in titrationAction.Params)
                    valuesToSend.Add(par.Key, par.Value);

                Dictionary<string, string> unrecValues = new Dictionary<string, string>();
                // Parameters missing from this list become text fields for the delayed-stop clip.
                // For example, if Title is not among them, it ends up in unrecValues and is
                // appended with AppendText.
                List<string> RecIds = TitrationParams.GetAvailableParams();
                foreach (KeyValuePair<string, string> par in valuesToSend)
                {
                    if (!RecIds.Contains(par.Key))
                        unrecValues.Add(par.Key, par.Value);
                }

                switch (titrationAction.Cmd)
                {
                    case "StartElementWithDelayedStop":
                        {
                            // continue leaves the switch and moves on to the next action.
                            if (!valuesToSend.ContainsKey("DelayDuration"))
                            {
                                DebugLog.DoDbgLog("SkylarkClient", "SkylarkDriverManager",
                                        $"Can`t find {"DelayDuration"} value ",
                                            EVT_LOG_TYPE.LOG_ERROR);
                                continue;
                            }

                            if (!valuesToSend.ContainsKey("ClipName"))
                            {
                                DebugLog.DoDbgLog("SkylarkClient", "SkylarkDriverManager",
                                        $"Can`t find {"ClipName"} value ",
                                            EVT_LOG_TYPE.LOG_ERROR);
                                continue;
                            }

                            List<object> objs = new List<object>();
                            objs.Add(titrationAction.DeviceId);
                            objs.Add(valuesToSend["ClipName"]);
                            // Converted on the event thread, so a non-numeric DelayDuration throws
                            // out of ApplyData before any thread starts.
                            objs.Add(Convert.ToInt32(valuesToSend["DelayDuration"]));
                            objs.Add(unrecValues);

                            // Runs on its own thread so the delay's sleep does not block event
                            // handling. The list order (device id, clip, delay, text fields) must
                            // match what DoStartElementWithDelayedStop reads.
                            System.Threading.Thread t = new Thread(DoStartElementWithDelayedStop);
                            t.Name = "DoStartElementWithDelayedStopThread";
                            t.Start(objs);

                        }
                        break;
                    case "PlayMovieClip":
                        // Uses the manager-wide port and passes the device id to PlayClip. A Video
                        // parameter must be present, because the indexer throws
                        // KeyNotFoundException when the key is absent.
                        SkylarkClient client = new SkylarkClient(address, port);
                        client.PlayClip(titrationAction.DeviceId, valuesToSend["Video"]);
                        client.Close();
                        break;
                    case "StartRecord":
                        {
                            SkylarkClient c = new SkylarkClient(address, port);
                            // Recording is started only when AppendItem succeeds.
                            if (c.AppendItem(titrationAction.DeviceId))
                                c.StartRecord(titrationAction.DeviceId);
                            c.Close();
                        }
                        break;
                    case "StopRecord":
                        {
                            SkylarkClient c = new SkylarkClient(address, port);
                            c.StopRecord(titrationAction.DeviceId);
                            c.Close();
                        }
                        break;
                    // Unknown commands are ignored.
                    default:
                        break;
                } 
            }


        }

        /// <summary>
        /// Plays a clip on the port named by the device id, appends the extra text fields, waits,
        /// then clears the clip. Every exception is caught and logged here, because an exception
        /// escaping a thread's start method ends the .NET process.
        /// </summary>
        private void DoStartElementWithDelayedStop(object arg)
        {
            try
            {
                if (arg == null)
                {
                    DebugLog.DoDbgLog("SkylarkClient", "SkylarkDriverManager",
                   $"DoStartElementWithDelayedStop args is empty",
                       EVT_LOG_TYPE.LOG_CRITICAL);
                    return;
                }
                // A wrong argument type throws InvalidCastException, which the catch below logs.
                List<object> args = (List<object>)arg;
                if (args.Count != 4)
                {
                    DebugLog.DoDbgLog("SkylarkClient", "SkylarkDriverManager",
                     $"DoStartElementWithDelayedStop args list count fail",
                         EVT_LOG_TYPE.LOG_CRITICAL);
                    return;
                }

                string devId = Convert.ToString(args[0]);
                if (string.IsNullOrEmpty(devId))
                {
                    DebugLog.DoDbgLog("SkylarkClient", "SkylarkDriverManager",
                     $"DoStartElementWithDelayedStop device ID is null or empty",
                         EVT_LOG_TYPE.LOG_CRITICAL);
                    return;
                }

                string clipName = Convert.ToString(args[1]);
                int delay = Convert.ToInt32(args[2]);
                Dictionary<string, string> featureList = (Dictionary<string, string>)args[3];

                SkylarkClient client = new SkylarkClient(Address, Convert.ToInt32(devId));
                client.PlaySetClip(clipName);
                // A failed append is logged and the remaining fields are still sent.
                foreach (var prop in featureList)
                    if (!client.AppendText(prop.Key, prop.Value))
                        DebugLog.DoDbgLog("SkylarkClient", "SkylarkDriverManager",
                            $"Can`t AppendText to feed {prop.Key} with port {devId} ",
                                EVT_LOG_TYPE.LOG_ERROR);
                // The delay is in milliseconds; a DelayDuration of 5000 keeps the clip set for
                // five seconds.
                Thread.Sleep(delay);

                // An empty clip name after the delay is the stop half of the command.
                client.PlaySetClip(string.Empty);
                client.Close();
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName,
                                 $"Exception in DoStartElementWithDelayedStop:{ex.Message}",
                                     EVT_LOG_TYPE.LOG_CRITICAL);
            }
        }

        #endregion
    }
}
