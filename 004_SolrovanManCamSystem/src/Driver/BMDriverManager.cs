/*
 * Connects a BlackMagicATEM switcher to the event bus on behalf of the camera control module.
 * Activate subscribes to three request types from that module and starts a background thread that
 * keeps calling Connect every 5 seconds until it succeeds or the manager is deactivated, then
 * caches the device list. OnEvent answers list requests from that cache, status requests with the
 * current active camera, and set requests by switching the program output. Program changes
 * reported by the driver go out as "status" events, and a lost connection starts a new connect
 * thread. CameraControlModuleAddr must be set before Activate, because Activate and OnEvent
 * dereference it.
 */
using System;
using System.Collections.Generic;
using Solrovan.Events;
using Solrovan.Plugins;
using Solrovan.Sys;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.Objects.Driver;
using System.Threading;

namespace Solrovan.ManCamSystem.Driver
{
    public class BMDriverManager : IEventEndPoint
    {
		/// <summary>
		/// Created in Activate and set to null again by Deactivate.
		/// </summary>
		private IEventServerConnection EventSubscription;
        private String address = String.Empty;
        private BlackMagicATEM DeviceDriver;

        private const string GetDeviceEventName = "get_device_list";
        private const string DevicesEventName = "devices_list";
        private const string StatusEventName = "status";
        private const string SetActiveCameraEventName = "set_status";
        private const string GetActiveCameraEventName = "get_status";
        private EvtAddress cameraControlModuleAddr;

		public string Address
		{
			get { return address; }
			set { address = value; }
		}

        public EvtAddress CameraControlModuleAddr
        {
            get { return cameraControlModuleAddr; }
            set { cameraControlModuleAddr = value; }
        }

        public BMDriverManager()
        {
            DeviceDriver = new BlackMagicATEM();

            // Program changes from the switcher are forwarded as status events, so the camera
            // control module is updated without having to ask.
            DeviceDriver.OnProgramChanged += new ProgramChangedEventHandler(OnProgramChanged);
            DeviceDriver.OnDeviceDisconnected += DeviceDriver_OnDeviceDisconnected;
        }

        /// <summary>
        /// Waits up to 5 seconds for a connect thread that is still running, then starts a new one
        /// with the same retry loop as Activate.
        /// </summary>
        void DeviceDriver_OnDeviceDisconnected()
        {
            if ((connectingThread != null) && (connectingThread.ThreadState == ThreadState.Running))
            {
                connectingThread.Join(5000);
            }
            DebugLog.DoDbgLog("ManCamSystem", "BlackMagicDriver", "Connection with BlackMagic lost", EVT_LOG_TYPE.DBGSTR_DEBUG);
            connectingThread = new Thread(ConnectWithDevice);
            connectingThread.Start();
        }

        public void Activate()
        {
            // Subscribes only to these three request types, each limited to the camera control
            // module's module and host.
            EventSubscription = EventManager.Connect(this, "BMDriverThread+");
            EventSubscription.Subscribe(GetDeviceEventName, null, CameraControlModuleAddr.Module, CameraControlModuleAddr.Host);
            EventSubscription.Subscribe(SetActiveCameraEventName, null, CameraControlModuleAddr.Module, CameraControlModuleAddr.Host);
            EventSubscription.Subscribe(GetActiveCameraEventName, null, CameraControlModuleAddr.Module, CameraControlModuleAddr.Host);

            // The flag must be set before the thread starts, otherwise the connect loop would exit
            // at once.
            isActive = true;
            connectingThread = new Thread(ConnectWithDevice);
            connectingThread.Start();
        }

        public void Deactivate()
        {
            // Clearing the flag lets the connect loop stop at its next check, and the join waits
            // at most 5 seconds for that.
            isActive = false;
            if ((connectingThread != null) && (connectingThread.ThreadState == ThreadState.Running))
            {
                connectingThread.Join(5000);
            }
            connectingThread = null;
           
            EventSubscription.UnSubscribe();
            EventSubscription.Disconnect();
            EventSubscription = null;
        }

        private Thread connectingThread;
        /// <summary>
        /// Marked volatile so that the connect thread sees the change made by Deactivate on another
        /// thread.
        /// </summary>
        private volatile bool isActive;

        [MTAThread]
        private void ConnectWithDevice()
        {
            // Retries Connect with the configured Address and sleeps 5 seconds after each failure;
            // the loop exits when a connection succeeds or the manager is deactivated.
            while (isActive && !DeviceDriver.Connect(this.Address))
            {
                Thread.Sleep(5000);
            }
            // If deactivation ended the loop, no device list is fetched.
            if (!isActive)
                return;
            Devices = DeviceDriver.GetDevicesList();
        }

        #region IEventEndPoint Members

        public string EventEndPointName
        {
            get
            {
                return "BMDriverManagerPlugin";
            }
        }

        public bool OnAcceptEvent(IEvent evt)
        {
            // Accepts every event; the filtering by sender and type happens in OnEvent.
            return true;
        }

        /// <summary>
        /// Replaced as a whole by the connect thread and read by event handlers; stays null until
        /// the first successful connect.
        /// </summary>
        private List<PhysDevice> Devices;

        /// <summary>
        /// Drops its own echoed events and anything not sent by the camera control module, and
        /// ignores unknown types; it returns null in every case, because replies are fired as
        /// separate events.
        /// </summary>
        public IEvent OnEvent(IEvent evt)
        {
            if (evt.Sender == EventEndPointName)
                return null;

            if (evt.Sender == CameraControlModuleAddr.Address)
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
                    SetActiveDevice(evt);
                }
            }
            return null;
        }

        private void SendDevicesListEvent()
        {
            // A local copy keeps the loop on one list even if the connect thread replaces Devices
            // meanwhile; while it is still null, a devices_list event with no device nodes is
            // sent.
            var localDevs = Devices;
            var devEvent = EventManager.CreateDigiEvent();
            devEvent.Sender = EventEndPointName;
            devEvent.Type = DevicesEventName;
            devEvent.Receiver = CameraControlModuleAddr.Address;
            if (localDevs != null)
                foreach (var dev in localDevs)
                {
                    // Each device becomes one "device" node carrying its id and name.
                    IValueContainer devcont = devEvent.CreateNode("device", "");
                    devcont.SetValue("id", dev.Id);
                    devcont.SetValue("name", dev.Name);
                }
            EventManager.FireEvent(devEvent);
        }

        private void SendActiveDeviceEvent()
        {
            // Reuses OnProgramChanged so that a requested status has the same shape as an
            // unsolicited change.
            var id = DeviceDriver.GetActiveDeviceId();
            OnProgramChanged(id);
        }

        private void SetActiveDevice(IEvent evt)
        {
            // The requested camera id is read from the "active_camera" value and switched onto the
            // program output.
            string id = Convert.ToString(evt.GetValue("active_camera"));
            DeviceDriver.SwitchDevice(id, SwitchType.Program);
        }

        /// <summary>
        /// Runs both from the driver's change notification and from SendActiveDeviceEvent.
        /// </summary>
        private void OnProgramChanged(string active_camera_id)
        {
            IEvent stateEvt = EventManager.CreateDigiEvent();
            stateEvt.Sender = this.EventEndPointName;
            stateEvt.Type = StatusEventName;
            stateEvt.Receiver = CameraControlModuleAddr.Address;
            stateEvt.SetValue("active_camera", active_camera_id);
            EventManager.FireEvent(stateEvt);
        }
        #endregion
    }
}
