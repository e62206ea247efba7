using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading.Tasks;
using Solrovan.ManCamSystem.Objects.Driver;

namespace ManCam.Tests
{
    /// <summary>
    /// Stand-in for the camera-control server (VaddioDriverPlugin, whose WCF host can't open under
    /// Mono): a camera-control service on net.tcp at 127.0.0.1 that lists the presets it is given,
    /// reports a refreshed list to its subscriber and keeps the ids of the presets it is asked to
    /// recall. The scene manager reaches it at the address of its module PhysCameraControlPlugin.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class CameraControlPeer : IDeviceDriver
    {
        private readonly ServiceHost _host;
        private readonly IDevicePreset[] _presets;
        private IDeviceDriverCallback _subscriber;
        public readonly BlockingCollection<string> Recalled = new BlockingCollection<string>();
        public readonly string Address;
        public int ListsServed;

        public CameraControlPeer(params IDevicePreset[] presets)
        {
            _presets = presets;
            // One list is served first, by a host of its own: the first one under Mono takes seconds
            // to cross the wire, and a test waits for the scene manager's only by its call. The
            // service's host gets no aborted session: under load, the session opened after one was
            // seen to wait for good.
            var warmUp = Open(FreeAddress());
            var factory = new DuplexChannelFactory<IDeviceDriver>(new InstanceContext(new Silent()), new NetTcpBinding(SecurityMode.None));
            factory.CreateChannel(new EndpointAddress(warmUp.BaseAddresses[0])).GetAllDevicePresets();
            factory.Abort();
            warmUp.Abort();
            Address = FreeAddress();
            _host = Open(Address);
            ListsServed = 0;
        }

        private static string FreeAddress()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var address = "net.tcp://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/DeviceDriverService";
            free.Stop();
            return address;
        }

        private ServiceHost Open(string address)
        {
            var host = new ServiceHost(this, new Uri(address));
            host.AddServiceEndpoint(typeof(IDeviceDriver), new NetTcpBinding(SecurityMode.None), "");
            host.Open();
            return host;
        }

        private class Silent : IDeviceDriverCallback
        {
            public void Receive(DeviceCommand devCmd, DeviceCommandResult cmdResult) { }
        }

        /// <summary>
        /// The module address the scene manager's settings give it.
        /// </summary>
        public void SetAddressIn(ManCamHost host)
        {
            var root = "User\\SceneManagerSettings\\";
            host.Host.Settings.SetValue(root + "CountOfModuleAddress", 1);
            host.Host.Settings.SetValue(root + "Module_0\\Id", 100);
            host.Host.Settings.SetValue(root + "Module_0\\ModuleName", "PhysCameraControlPlugin");
            host.Host.Settings.SetValue(root + "Module_0\\Address", Address);
            host.Host.Settings.SetValue(root + "Module_0\\ModuleAddressType", 0);
        }

        /// <summary>
        /// The next preset recalled; null when none is within 10 s.
        /// </summary>
        public string NextRecalled()
        {
            string id = null;
            ManCamHost.PumpUntil(() => Recalled.TryTake(out id), 10000);
            return id;
        }

        public void CallbackSubscribe() { _subscriber = OperationContext.Current.GetCallbackChannel<IDeviceDriverCallback>(); }
        public void CallbackUnsubscribe() { _subscriber = null; }
        public void RefreshPresetList()
        {
            var subscriber = _subscriber;
            Task.Run(() => subscriber.Receive(DeviceCommand.RefreshPresetsList, DeviceCommandResult.CommandComplete));
        }
        public IDevicePreset[] GetAllDevicePresets() { ListsServed++; return _presets; }
        public void SelectPresetById(string presetId) { Recalled.Add(presetId); }

        public void Dispose() { _host.Abort(); }

        // Nothing of the scene manager calls the rest.
        public void RefreshDevicesList() { }
        public ICamera[] GetDevices() { return new ICamera[0]; }
        public void SetActiveCamera(ICamera device) { }
        public ICamera GetActiveCamera() { return null; }
        public State GetPowerState() { return default(State); }
        public void SetPower(State power) { }
        public void SetStateMode(StateMode stateMode) { }
        public StateMode GetStateMode() { return default(StateMode); }
        public void SetIris(CameraIrisType irisType) { }
        public CameraIrisType GetIris() { return default(CameraIrisType); }
        public void SetShutter(CameraShutterType shutterType) { }
        public CameraShutterType GetShutter() { return default(CameraShutterType); }
        public void SetGain(CameraGainType gainType) { }
        public CameraGainType GetGain() { return default(CameraGainType); }
        public void SetFocus(CameraFocusType focusType) { }
        public CameraFocusType GetFocus() { return default(CameraFocusType); }
        public void SetWhiteBalance(CameraWhiteBalanceType wbType) { }
        public CameraWhiteBalanceType GetWhiteBalance() { return default(CameraWhiteBalanceType); }
        public EngineValue GetEngineValue(CameraEngineType engineType) { return null; }
        public string GetCustomValue(CameraEngineType engineType) { return null; }
        public void SetSpeed(CameraEngineType engineType, int speed) { }
        public void Zoom(CameraZoomType zoomType) { }
        public void MoveDevice(CameraMoveType moveType) { }
        public void CheckState() { }
        public void ResetCamerasState() { }
        public void PrepareStateCache() { }
        public void ReleaseStateCache() { }
        public int GetMaxAvailablePresets() { return _presets.Length; }
        public IDevicePreset[] GetDevicePresets() { return _presets; }
        public void SelectPreset(IDevicePreset preset) { }
        public void SavePreset(IDevicePreset preset) { }
        public void RemovePreset(IDevicePreset preset) { }
        public void ClearAllPresets() { }
    }
}
