using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Solrovan.Plugins;
using Solrovan.Sys;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// Driver of one VISCA camera (address 1): on a serial port when the device is connected by
    /// COM (Port names the port, 9600-8-N-1), otherwise over TCP at IpAddress:Port. Commands are
    /// the packets of VISCAPacketHelper with the header and terminator added here; replies are
    /// split by VISCAReceivePacketAggregator, and inquiries wait for the completed reply. Presets
    /// keep the positions the camera reports and are stored in the CAMERA_PRESETS table; a recall
    /// drives the camera to them.
    /// </summary>
    public class ViscaCameraDriver : IDeviceDriver, IDeviceDriverPreset, IDisposable
    {
        private const int CameraAddress = 1;
        private const int InquiryTimeoutMs = 1000;

        private readonly ICamera camera;
        private readonly VideoDevice deviceSettings;
        private readonly ICallbackReceived callbackReceived;
        private readonly CameraPresetManager<ViscaPreset> presetManager;
        private readonly Dictionary<CameraEngineType, EngineValue> engineValues = new Dictionary<CameraEngineType, EngineValue>();
        private readonly VISCAReceivePacketAggregator aggregator = new VISCAReceivePacketAggregator((byte)(0x80 | ((CameraAddress + 8) << 4)));
        private readonly object sendLock = new object();
        private readonly AutoResetEvent replyReceived = new AutoResetEvent(false);

        private readonly SafeObject<StateMode> stateMode = new SafeObject<StateMode>(StateMode.Auto);
        private readonly SafeObject<CameraIrisType> irisType = new SafeObject<CameraIrisType>(CameraIrisType.Auto);
        private readonly SafeObject<CameraShutterType> shutterType = new SafeObject<CameraShutterType>(CameraShutterType.Auto);
        private readonly SafeObject<CameraGainType> gainType = new SafeObject<CameraGainType>(CameraGainType.Auto);
        private readonly SafeObject<CameraFocusType> focusType = new SafeObject<CameraFocusType>(CameraFocusType.Auto);
        private readonly SafeObject<CameraWhiteBalanceType> whiteBalanceType = new SafeObject<CameraWhiteBalanceType>(CameraWhiteBalanceType.Auto);

        private TcpClient tcpClient;
        private SerialPort serialPort;
        private Stream stream;
        private Thread readThread;
        private volatile bool disposed;

        public ViscaCameraDriver(IPluginSite plugSite, ICallbackReceived callback, VideoDevice device_settings)
        {
            callbackReceived = callback;
            deviceSettings = device_settings;

            camera = new Camera();
            camera.Id = device_settings.UniqId;
            camera.DriverId = camera.Id;
            camera.Name = device_settings.Name;
            camera.CameraType = device_settings.ProtocolType;

            engineValues.Add(CameraEngineType.Pan, new EngineValue(1, 24, 12));
            engineValues.Add(CameraEngineType.Tilt, new EngineValue(1, 20, 10));
            engineValues.Add(CameraEngineType.ZoomSpeed, new EngineValue(0, 7, 3));
            engineValues.Add(CameraEngineType.FocusSpeed, new EngineValue(0, 7, 3));

            presetManager = new CameraPresetManager<ViscaPreset>(camera.Id);
            presetManager.LoadPresets();
        }

        #region connection

        /// <summary>
        /// Opens the line on first use and again after it broke.
        /// </summary>
        private Stream Line()
        {
            if (stream != null)
                return stream;

            if (deviceSettings.ConnectionType == CameraConnectionType.Com)
            {
                serialPort = new SerialPort(deviceSettings.Port, 9600, Parity.None, 8, StopBits.One);
                serialPort.Open();
                stream = serialPort.BaseStream;
            }
            else
            {
                tcpClient = new TcpClient();
                tcpClient.Connect(deviceSettings.IpAddress, Convert.ToInt32(deviceSettings.Port));
                stream = tcpClient.GetStream();
            }

            var line = stream;
            readThread = new Thread(() => ReadReplies(line)) { IsBackground = true, Name = "ViscaCameraDriver_Read" };
            readThread.Start();
            return stream;
        }

        private void CloseLine()
        {
            stream = null;
            if (tcpClient != null)
                tcpClient.Close();
            tcpClient = null;
            if (serialPort != null)
                serialPort.Close();
            serialPort = null;
        }

        private void ReadReplies(Stream line)
        {
            var buffer = new byte[256];
            try
            {
                int count;
                while (!disposed && (count = line.Read(buffer, 0, buffer.Length)) > 0)
                {
                    var received = new byte[count];
                    Array.Copy(buffer, received, count);
                    lock (aggregator)
                        aggregator.Aggregate(received);
                    replyReceived.Set();
                }
            }
            catch (Exception)
            {
                // the line was closed
            }
        }

        /// <summary>
        /// Sends the packet with the camera's header byte and the terminator. False when the line
        /// can't be had.
        /// </summary>
        private bool Send(VISCAPacket packet)
        {
            lock (sendLock)
            {
                try
                {
                    var line = Line();
                    packet.Bytes[0] = (byte)(0x80 | CameraAddress);
                    VISCAPacketHelper.AppendByte(packet, 0xFF);
                    lock (aggregator)
                        aggregator.Clear();
                    line.Write(packet.Bytes, 0, packet.Length);
                    line.Flush();
                    return true;
                }
                catch (Exception e)
                {
                    DebugLog.DoDbgLog("ViscaCameraDriver", "Send", e.Message, EVT_LOG_TYPE.Error);
                    CloseLine();
                    return false;
                }
            }
        }

        /// <summary>
        /// Sends an inquiry and gives the data bytes of its completed reply (between y0 50 and
        /// FF), or null when none came in time.
        /// </summary>
        private byte[] Inquire(VISCAPacket packet)
        {
            lock (sendLock)
            {
                if (!Send(packet))
                    return null;

                DateTime end = DateTime.Now.AddMilliseconds(InquiryTimeoutMs);
                while (DateTime.Now < end)
                {
                    lock (aggregator)
                    {
                        var reply = aggregator.GetLastCompleted();
                        if (reply != null)
                            return reply.Packet.GetRange(2, reply.Packet.Count - 3).ToArray();
                        if (aggregator.GetLastError() != null)
                            return null;
                    }
                    replyReceived.WaitOne(50);
                }
                return null;
            }
        }

        /// <summary>
        /// A value sent as nibbles (0p 0q 0r 0s), high nibble first.
        /// </summary>
        private static int Nibbles(byte[] data, int start, int count)
        {
            int value = 0;
            for (int i = start; i < start + count && i < data.Length; i++)
                value = (value << 4) | (data[i] & 0x0F);
            return value;
        }

        private void SendCallbackResult(DeviceCommand command, bool sent)
        {
            var result = new CmdResult(command, sent ? DeviceCommandResult.CommandComplete : DeviceCommandResult.DeviceDisabled);
            Task.Run(() => callbackReceived.CallbackReceivedData(result));
        }

        #endregion

        #region IDeviceDriver

        public void RefreshDevicesList()
        {
            SendCallbackResult(DeviceCommand.RefreshCameraList, true);
        }

        public ICamera[] GetDevices()
        {
            return new[] { camera };
        }

        public void SetActiveCamera(ICamera device)
        {
            SendCallbackResult(DeviceCommand.SetCamera, true);
        }

        public ICamera GetActiveCamera()
        {
            return camera;
        }

        /// <summary>
        /// The camera answers the power inquiry with 02 (on) or 03 (off).
        /// </summary>
        public State GetPowerState()
        {
            var data = Inquire(VISCAPacketHelper.PrepareGetPowerPacket());
            if (data == null || data.Length == 0)
                return State.None;
            return data[0] == VISCA_DEFINITIONS.VISCA_ON ? State.On : data[0] == VISCA_DEFINITIONS.VISCA_OFF ? State.Off : State.None;
        }

        public void SetPower(State power)
        {
            SendCallbackResult(DeviceCommand.Power, Send(VISCAPacketHelper.PreparePowerPacket(power)));
        }

        public void SetStateMode(StateMode mode)
        {
            stateMode.Item = mode;
            SendCallbackResult(DeviceCommand.StateMode, Send(VISCAPacketHelper.PrepareStateModePacket(mode)));
        }

        public StateMode GetStateMode()
        {
            return stateMode.Item;
        }

        public void SetIris(CameraIrisType iris)
        {
            if (iris == CameraIrisType.Auto || iris == CameraIrisType.Manual)
                irisType.Item = iris;
            SendCallbackResult(DeviceCommand.Iris, Send(VISCAPacketHelper.PrepareIrisPacket(iris)));
        }

        public CameraIrisType GetIris()
        {
            return irisType.Item;
        }

        public void SetShutter(CameraShutterType shutter)
        {
            if (shutter == CameraShutterType.Auto || shutter == CameraShutterType.Manual)
                shutterType.Item = shutter;
            SendCallbackResult(DeviceCommand.Shutter, Send(VISCAPacketHelper.PrepareShutterPacket(shutter)));
        }

        public CameraShutterType GetShutter()
        {
            return shutterType.Item;
        }

        public void SetGain(CameraGainType gain)
        {
            if (gain == CameraGainType.Auto || gain == CameraGainType.Manual)
                gainType.Item = gain;
            SendCallbackResult(DeviceCommand.Gain, Send(VISCAPacketHelper.PrepareGainPacket(gain)));
        }

        public CameraGainType GetGain()
        {
            return gainType.Item;
        }

        public void SetFocus(CameraFocusType focus)
        {
            if (focus == CameraFocusType.Auto || focus == CameraFocusType.Manual)
                focusType.Item = focus;
            SendCallbackResult(DeviceCommand.Focus, Send(VISCAPacketHelper.PrepareFocusPacket(focus)));
        }

        public CameraFocusType GetFocus()
        {
            return focusType.Item;
        }

        public void SetWhiteBalance(CameraWhiteBalanceType wb)
        {
            if (wb == CameraWhiteBalanceType.Auto || wb == CameraWhiteBalanceType.Manual)
                whiteBalanceType.Item = wb;
            SendCallbackResult(DeviceCommand.WhiteBalance, Send(VISCAPacketHelper.PrepareWhiteBalancePacket(wb)));
        }

        public CameraWhiteBalanceType GetWhiteBalance()
        {
            return whiteBalanceType.Item;
        }

        public EngineValue GetEngineValue(CameraEngineType engineType)
        {
            EngineValue value;
            return engineValues.TryGetValue(engineType, out value) ? value : new EngineValue(0, 0, 0);
        }

        public string GetCustomValue(CameraEngineType engineType)
        {
            EngineValue value;
            return engineValues.TryGetValue(engineType, out value) ? value.Value.ToString() : string.Empty;
        }

        public void SetSpeed(CameraEngineType engineType, int speed)
        {
            EngineValue value;
            if (engineValues.TryGetValue(engineType, out value))
                value.Value = speed;
        }

        public void Zoom(CameraZoomType zoomType)
        {
            int speed = engineValues[CameraEngineType.ZoomSpeed].Value;
            VISCAPacket packet;
            switch (zoomType)
            {
                case CameraZoomType.In:
                    packet = VISCAPacketHelper.PrepareZomeTeleSpeedPacket(speed);
                    break;
                case CameraZoomType.Out:
                    packet = VISCAPacketHelper.PrepareZomeWideSpeedPacket(speed);
                    break;
                default:
                    packet = VISCAPacketHelper.PrepareZomeStopPacket();
                    break;
            }
            SendCallbackResult(DeviceCommand.Zoom, Send(packet));
        }

        public void MoveDevice(CameraMoveType moveType)
        {
            var packet = VISCAPacketHelper.PrepareMovePacket(moveType, engineValues[CameraEngineType.Pan].Value, engineValues[CameraEngineType.Tilt].Value);
            SendCallbackResult(moveType == CameraMoveType.Home ? DeviceCommand.Home : DeviceCommand.Move, Send(packet));
        }

        public void CheckState()
        {
        }

        public void ResetCamerasState()
        {
            SetFocus(CameraFocusType.Auto);
            SetIris(CameraIrisType.Auto);
            MoveDevice(CameraMoveType.Home);
        }

        public void CallbackSubscribe()
        {
        }

        public void CallbackUnsubscribe()
        {
        }

        public void PrepareStateCache()
        {
        }

        public void ReleaseStateCache()
        {
        }

        #endregion

        #region IDeviceDriverPreset

        public int GetMaxAvailablePresets()
        {
            return presetManager.MaxAvailablePresets;
        }

        public IDevicePreset[] GetDevicePresets()
        {
            return presetManager.Presets.ToArray();
        }

        public IDevicePreset[] GetAllDevicePresets()
        {
            return GetDevicePresets();
        }

        /// <summary>
        /// Drives the camera to the preset: pan/tilt at the preset's speeds, zoom, then focus and
        /// iris, each in auto or at the stored position.
        /// </summary>
        public void SelectPreset(IDevicePreset dev_preset)
        {
            var preset = (ViscaPreset)dev_preset;

            bool sent = Send(VISCAPacketHelper.PrepareSetPanTiltPacket(preset.PanSpeed, preset.TiltSpeed, preset.PanPosition, preset.TiltPosition))
                && Send(VISCAPacketHelper.PrepareZomePacket(preset.ZoomPosition))
                && Send(VISCAPacketHelper.PrepareFocusPacket(preset.FocusAuto ? CameraFocusType.Auto : CameraFocusType.Manual))
                && (preset.FocusAuto || Send(VISCAPacketHelper.PrepareFocusValuePacket(preset.FocusPosition)))
                && Send(VISCAPacketHelper.PrepareIrisPacket(preset.IrisAuto ? CameraIrisType.Auto : CameraIrisType.Manual))
                && (preset.IrisAuto || Send(VISCAPacketHelper.PrepareIrisValuePacket(preset.IrisPosition)));

            SendCallbackResult(DeviceCommand.SetPreset, sent);
        }

        public void SelectPresetById(string presetId)
        {
            IDevicePreset preset = presetManager.Presets.Find(x => x.Id == presetId);
            if (preset == null)
                return;

            SelectPreset(preset);
        }

        /// <summary>
        /// Stores the camera's current positions and the driver's speeds in the preset.
        /// </summary>
        public void SavePreset(IDevicePreset dev_preset)
        {
            var preset = (ViscaPreset)dev_preset;
            preset.ScheduleId = Convert.ToInt32(deviceSettings.ScheduleId);

            var panTilt = Inquire(VISCAPacketHelper.PrepareGetPanTiltPacket());
            if (panTilt != null && panTilt.Length >= 8)
            {
                preset.PanPosition = (short)Nibbles(panTilt, 0, 4);
                preset.TiltPosition = (short)Nibbles(panTilt, 4, 4);
            }
            var zoom = Inquire(VISCAPacketHelper.PrepareGetZoomValuePacket());
            if (zoom != null && zoom.Length >= 4)
                preset.ZoomPosition = Nibbles(zoom, 0, 4);
            var focusMode = Inquire(VISCAPacketHelper.PrepareGetFocusModePacket());
            preset.FocusAuto = focusMode == null || focusMode.Length == 0 || focusMode[0] == VISCA_COMMANDS.VISCA_FOCUS_AUTO_ON;
            var focus = Inquire(VISCAPacketHelper.PrepareGetFocusValuePacket());
            if (focus != null && focus.Length >= 4)
                preset.FocusPosition = Nibbles(focus, 0, 4);
            var iris = Inquire(VISCAPacketHelper.PrepareGetIrisValuePacket());
            if (iris != null && iris.Length >= 4)
                preset.IrisPosition = Nibbles(iris, 0, 4);
            preset.IrisAuto = irisType.Item == CameraIrisType.Auto;

            preset.PanSpeed = engineValues[CameraEngineType.Pan].Value;
            preset.TiltSpeed = engineValues[CameraEngineType.Tilt].Value;
            preset.ZoomSpeed = engineValues[CameraEngineType.ZoomSpeed].Value;
            preset.FocusSpeed = engineValues[CameraEngineType.FocusSpeed].Value;

            presetManager.UpdatePreset(preset);
            RefreshPresetList();
        }

        public void RemovePreset(IDevicePreset preset)
        {
            presetManager.RemovePreset(preset);
            RefreshPresetList();
        }

        public void RefreshPresetList()
        {
            presetManager.LoadPresets();
            SendCallbackResult(DeviceCommand.RefreshPresetsList, true);
        }

        public void ClearAllPresets()
        {
            presetManager.ClearAll();
            RefreshPresetList();
        }

        #endregion

        public void Dispose()
        {
            disposed = true;
            lock (sendLock)
                CloseLine();
            presetManager.Dispose();
        }
    }
}
