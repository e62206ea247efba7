/*
 * Sends VISCA packets to one camera over TCP and collects its replies. Both send methods hold a
 * lock, start a new ViscaResult, clear the shared aggregator and connect on demand before
 * preparing the packet with the camera address. Replies arrive through the socket's OnReceiveData
 * event and are fed into the aggregator. Once an error or completed frame is seen, they release
 * the wait in SendSyncCommand. Socket errors also release it. Warnings are logged only when the
 * config enables error logging.
 */
using System;
using System.Threading;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using System.Linq;
using Solrovan.Sys;

namespace VisualRadioPlugin.Drivers.Visca
{
    public class ViscaTcpExplorer : IViscaExplorer
    {
        private readonly int _cameraAddress;
        private readonly IDebugLog _logger;
        private readonly SocketClient _socketClient;
        private readonly bool _errorLog;
        private readonly ViscaReceivePacketAggregator _receivePacketAggregator;
        private readonly object _syncObj = new object();
        /// <summary>
        /// Created unsignalled. The receive and error handlers set it, which ends the one-second
        /// wait in SendSyncCommand early.
        /// </summary>
        private readonly AutoResetEvent _autoEvent = new AutoResetEvent(false);

        private ViscaResult _viscaResult = new ViscaResult();

        public ViscaTcpExplorer(DeviceConfig config, IDebugLog logger)
        {
            _logger = logger;
            _cameraAddress = config.CameraId;
            _receivePacketAggregator = new ViscaReceivePacketAggregator(_cameraAddress);

            _socketClient = new SocketClient(config.IpAddress, Convert.ToInt32(config.Port));
            _socketClient.OnReceiveData += OnReceiveData;
            _socketClient.OnErrorMessage += OnErrorMessage;
            _errorLog = config.ErrorLog;

        }

        /// <summary>
        /// Connects lazily: returns true at once when already connected; otherwise it makes one
        /// Connect attempt and logs a warning if it fails.
        /// </summary>
        private bool CheckConnection()
        {
            if (_socketClient.IsConnected)
                return true;

            var result = _socketClient.Connect();
            if (!result)
            {
                LogWarning(string.Format("Can`t connect to camera with address:{0}, port:{1}", _socketClient.Host, _socketClient.Port));
            }

            return result;
        }

        public ViscaResult SendSyncCommand(ViscaPacket packet)
        {
            lock (_syncObj)
            {
                _viscaResult = new ViscaResult(packet);
                // Drops frames collected for the previous command, so they are not taken as this
                // command's answer.
                _receivePacketAggregator.Clear();
                if (!CheckConnection())
                {
                    return _viscaResult;
                }

                packet.Prepare(_cameraAddress);
                if (!_socketClient.SendData(packet.Bytes, packet.Length))
                    return _viscaResult;

                _autoEvent.Reset();
                // Waits at most 1000 ms. If no completed frame arrived by then, Results stays the
                // empty array, which callers read as no answer.
                _autoEvent.WaitOne(1000);
                
                var r = _receivePacketAggregator.GetLastCompleted();
                if (r != null)
                {
                    _viscaResult.Results = r.Packet.ToArray();
                }

                return _viscaResult;
            }
        }

        /// <summary>
        /// Fire and forget: the send result is ignored and nothing waits. Replies are still
        /// aggregated until the next command clears them.
        /// </summary>
        public void SendAsyncCommand(ViscaPacket packet)
        {
            lock (_syncObj)
            {
                _viscaResult = new ViscaResult(packet);
                _receivePacketAggregator.Clear();
                if (!CheckConnection())
                {
                    return;
                }

                packet.Prepare(_cameraAddress);
                _socketClient.SendData(packet.Bytes, packet.Length);
            }
        }

        public bool IsConnected()
        {
            return CheckConnection();
        }

        /// <summary>
        /// An error frame is checked before a completed one, so an error reply logs a warning and
        /// wakes the waiter. The waiter then still looks only for a completed frame.
        /// </summary>
        private void OnReceiveData(byte[] data)
        {
            _receivePacketAggregator.Aggregate(data);

            var err = _receivePacketAggregator.GetLastError();
            if (err != null)
            {
                LogWarning($"Camera receive error pack: 0x {err} for Command: {_viscaResult}");
                _autoEvent.Set();
                return;
            }
            var completedPacket = _receivePacketAggregator.GetLastCompleted();
            if (completedPacket != null)
            {
                _autoEvent.Set();
            }
        }

        private void OnErrorMessage(string message)
        {
            LogWarning($"Camera tcp error: {message}");
            _autoEvent.Set();
        }

        public void Dispose()
        {
            // Unhooks both handlers before disconnecting and disposing the event, since both
            // handlers call Set on it.
            _socketClient.OnErrorMessage -= OnErrorMessage;
            _socketClient.OnReceiveData -= OnReceiveData;
            _socketClient.Disconnect();
            _autoEvent.Dispose();
        }

        private void LogWarning(string message)
        {
            if (_errorLog)
            {
                _logger.DoDbgLog(nameof(ViscaTcpExplorer), nameof(ViscaTcpExplorer), message,
                    EVT_LOG_TYPE.ELT_FAIL);
            }

        }
    }
}
