/*
 * Client side of the camera driver service: it opens a duplex net.tcp channel to a remote
 * IDeviceDriver and registers itself as the callback target. Open must be called before
 * DeviceDriver returns a channel. A background thread calls CheckState every two minutes and
 * reconnects every five seconds while the channel is faulted. Results pushed by the service arrive
 * in Receive and are raised to handlers on a task. Close stops the thread, unsubscribes, then
 * closes the channel and factory, aborting whatever does not close in time.
 */
using Solrovan.Sys;
using System;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    public class DeviceDriverProxy : IDeviceDriverCallback, IDisposable
    {
        /// <summary>
        /// Set by a successful Connect and cleared by a fault, a failed connect or Close; it gates
        /// both DeviceDriver and Receive.
        /// </summary>
        private bool isOpen = false;
        private bool checkConnectionThreadRunning = false;
        private Thread checkConnectionThread;
        
        public event DeviceDriverCallBackEvent OnDeviceDriverCallBackEvent;
        public event DeviceDriverConnected OnDeviceDriverConnected;

        private IDeviceDriver deviceDriver;
        private DuplexChannelFactory<IDeviceDriver> channelFactory;
        private EndpointAddress endpointAddress;
        
        public DeviceDriverProxy(string uriAddress)
        {
            endpointAddress = new EndpointAddress(uriAddress);
        }

        public DeviceDriverProxy(string address, int servicePort)
        {
            // Builds a net.tcp URI of the form host:port followed by the fixed DeviceDriverService
            // path.
            Uri uri = new Uri(string.Format("net.tcp://{0}:{1}/DeviceDriverService",address, servicePort));
            endpointAddress = new EndpointAddress(uri);
        }

        /// <summary>
        /// The InstanceContext wraps this object, so the service's callbacks land in Receive.
        /// Message, buffer and pool limits are each 256 * 1024 = 262144 bytes, and security is off.
        /// The check thread starts even if the first Connect failed.
        /// </summary>
        public void Open()
        {
            var instanceContext = new InstanceContext(this);
            NetTcpBinding tcpBinding = new NetTcpBinding(SecurityMode.None);
            tcpBinding.MaxReceivedMessageSize = 256 * 1024L;
            tcpBinding.MaxBufferSize = 256 * 1024;
            tcpBinding.MaxBufferPoolSize = 256 * 1024L;

            channelFactory = new DuplexChannelFactory<IDeviceDriver>(instanceContext, tcpBinding);
            Connect();

            checkConnectionThreadRunning = true;
            checkConnectionThread = new Thread(OnCheckConnectionThread);
            checkConnectionThread.Name = "DeviceDriverProxy_CheckConnectionThread";
            checkConnectionThread.Start();
        }

        public bool IsOpen
        {
            get { return isOpen; }
        }

        /// <summary>
        /// isOpen is set before CallbackSubscribe; if subscribing throws it is cleared again. The
        /// Faulted handler is attached to each new channel, and OnDeviceDriverConnected is raised
        /// only after subscribing succeeds.
        /// </summary>
        private void Connect()
        {
            try
            {
                deviceDriver = channelFactory.CreateChannel(endpointAddress);
                (deviceDriver as ICommunicationObject).Faulted += DeviceDriverProxy_Faulted;
                isOpen = true;
                deviceDriver.CallbackSubscribe();

                if (OnDeviceDriverConnected != null)
                {
                    OnDeviceDriverConnected();
                }
            }
            catch (Exception e)
            {
                isOpen = false;
                DebugLog.DoDbgLog("DeviceDriverProxy", "Connect", e.Message, EVT_LOG_TYPE.EL_ERROR);
            }
        }

        private void DeviceDriverProxy_Faulted(object sender, EventArgs e)
        {
            isOpen = false;
        }

        /// <summary>
        /// The stop flag is cleared first and the check thread gets up to one second to finish,
        /// which matches its one-second sleep. The service subscription is removed only while the
        /// channel is Opened. Channel and factory each get five seconds to close gracefully and are
        /// aborted on a timeout or communication error; a faulted channel is aborted.
        /// </summary>
        public void Close()
        {
            isOpen = false;

            checkConnectionThreadRunning = false;
            if (checkConnectionThread != null)
            {
                checkConnectionThread.Join(1000);
            }

            var channel = deviceDriver as ICommunicationObject;
            if (deviceDriver != null && channel.State == CommunicationState.Opened)
            {
                deviceDriver.CallbackUnsubscribe();
            }

            if (channel != null && channel.State == CommunicationState.Opened)
            {
                try
                {
                    channel.Close(new TimeSpan(0, 0, 0, 5));
                }
                catch (TimeoutException)
                {
                    channel.Abort();
                }
                catch (CommunicationException)
                {
                    channel.Abort();
                }
            }

            if (channel != null && channel.State == CommunicationState.Faulted)
            {
                channel.Abort();
            }

            if (channelFactory != null)
            {
                try
                {
                    channelFactory.Close(new TimeSpan(0, 0, 0, 5));
                }
                catch (TimeoutException)
                {
                    channelFactory.Abort();
                }
                catch (CommunicationException)
                {
                    channelFactory.Abort();
                }
            }

            channel = null;
            channelFactory = null;
        }

        /// <summary>
        /// Returns null whenever the connection is not open, so callers must check for null before
        /// each use.
        /// </summary>
        public IDeviceDriver DeviceDriver
        {
            get
            {
                if(!IsOpen)
                    return null;

                return deviceDriver;
            }
        }

        /// <summary>
        /// Results are dropped when no handler is attached or the connection is not open. The
        /// handler runs on a task so this callback returns to the service without waiting for it.
        /// </summary>
        public void Receive(DeviceCommand devCmd, DeviceCommandResult cmdResult)
        {
            if (OnDeviceDriverCallBackEvent == null)
                return;

            if (!isOpen)
                return;

            Task.Factory.StartNew(() => OnDeviceDriverCallBackEvent(devCmd, cmdResult));
            return;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Checks once per second. CheckState runs when at least 120 seconds have passed since the
        /// last check and the channel is not faulted, so the first one comes two minutes after
        /// Open. A reconnect runs only when a channel exists and is Faulted, at most every 5
        /// seconds; a channel that was never created is not retried.
        /// </summary>
        private void OnCheckConnectionThread()
        {
            int checkTimeSec = 120; //2 min
            int reconnectTimeSec = 5; //5 sec
            DateTime checkState = DateTime.Now;
            DateTime reconnectState = DateTime.Now;

            while (checkConnectionThreadRunning)
            {
                var checkInterval = DateTime.Now - checkState;
                var reconnectInterval = DateTime.Now - reconnectState;

                var isClose = deviceDriver as ICommunicationObject;
                if (deviceDriver != null && isClose != null && isClose.State != CommunicationState.Faulted && checkInterval.TotalSeconds >= checkTimeSec)
                {
                    try
                    {
                        deviceDriver.CheckState();
                    }
                    catch (Exception e)
                    {
                        DebugLog.DoDbgLog("DeviceDriverProxy", "CheckState", e.Message, EVT_LOG_TYPE.EL_ERROR);
                    }
                    checkState = DateTime.Now;
                }

                if (isClose != null && isClose.State == CommunicationState.Faulted && reconnectInterval.TotalSeconds >= reconnectTimeSec)
                {
                    Connect();
                    reconnectState = DateTime.Now;
                }

                Thread.Sleep(1000);
            }
        }
    }
}
