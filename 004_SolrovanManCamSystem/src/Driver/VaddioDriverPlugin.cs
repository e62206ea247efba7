using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.Threading;
using Solrovan.Plugins;
using Solrovan.AirSchedule;
using Solrovan.Sys;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.Objects.Driver;

namespace Solrovan.ManCamSystem.Driver
{
    [Browsable(false)]
    public class VaddioDriverPlugin : IBasePlugin, IConfigMember, IConfigPart
    {
        private int servicePort;
        private string serviceAddress = string.Empty;
        private IDeviceDriver deviceDriver;
        /// <summary>
        /// Accumulates devices across configuration lines, in the order those lines arrive.
        /// </summary>
        private List<VideoDevice> _deviceSettings = new List<VideoDevice>();

        private Thread ServiceHostThread;
        /// <summary>
        /// Set in ConfigFinished before the host thread starts and cleared by Shutdown; the host
        /// thread checks it once a second.
        /// </summary>
        private bool ServiceHostRunning;

        private IPluginSite PluginSite;

        public VaddioDriverPlugin()
        {
        }

        public void SetSite(IPluginSite environment)
        {
            PluginSite = environment;
        }

        /// <summary>
        /// Clearing the flag lets the host loop end within about a second, and the join waits at
        /// most 2 seconds before the driver is disposed.
        /// </summary>
        public void Shutdown()
        {
            ServiceHostRunning = false;
            if (ServiceHostThread != null)
                ServiceHostThread.Join(2000);
            if (deviceDriver != null)
                deviceDriver.Dispose();
            PluginSite = null;
        }

        /// <summary>
        /// Collects camera devices from a named schedule or from listen_ports entries, and in
        /// ConfigFinished builds a CameraControlDriver and hosts it as a net.tcp WCF service on its
        /// own thread. That thread opens the service host, idles in a one-second loop until
        /// Shutdown clears ServiceHostRunning, and then closes the host. If no devices were
        /// collected, neither the driver nor the service is created.
        /// </summary>
        public bool ProcessConfig(string[] strings)
        {
            string cmd = strings[0].ToLower();
            switch (cmd)
            {
                // Matches schedule folder names case-insensitively and uses the first match; if no
                // folder matches, no devices are added.
                case "schedule_name":
                    string scheduleName = strings[1].ToLower();
                    Schedule Sch = null;
                    IScheduleFolder[] folders = ScheduleManager.GetScheduleFolders(true);
                    for (int g = 0; g < folders.Length; g++)
                    {
                        var item = folders[g];
                        if (item.Name.ToLower() == scheduleName)
                        {
                            Sch = new Schedule(item);
                            break;
                        }
                    }
                    // Keeps camera-control devices and cameras that are not connected through
                    // camera control.
                    if (Sch != null)
                        _deviceSettings.AddRange(Sch.VideoDevices.FindAll(device => (device.DeviceType == VideoDeviceType.CameraControl) || ((device.DeviceType == VideoDeviceType.Camera) && (device.ConnectionType != CameraConnectionType.Through_CC))));
                    break;
                // The value is "name:port"; "cam1:COM3" adds a Vaddio COM device with Id and Name
                // "cam1" and Port "COM3", while values that do not split into exactly two parts,
                // such as "cam1" or "a:b:c", add nothing.
                case "listen_ports":
                    string[] cams = strings[1].Split(':');
                    if (cams.Length != 2)
                        break;
                    VideoDevice dev = new VideoDevice();
                    dev.Id = cams[0];
                    dev.Name = cams[0];
                    dev.Port = cams[1];
                    dev.ProtocolType = CameraProtocolType.Vaddio;
                    dev.ConnectionType = CameraConnectionType.Com;
                    _deviceSettings.Add(dev);
                    break;
                case "address":
                    serviceAddress = strings[1];
                    break;
                // A parse failure is logged and the port keeps its previous value, 0 if it was
                // never set.
                case "port":
                    try
                    {
                    servicePort = Convert.ToInt32(strings[1]);
                    }
                    catch (Exception ex)
                    {
                        DebugLog.DoDbgLog("VaddioDriverPlugin", "ProcessConfig", "Can`t read vaue of Device Driver Port. " + ex.Message, EVT_LOG_TYPE.DBGSTR_ERR);
                    }
                    break;
            }
            return true;
        }

        public void ConfigFinished()
        {
            // With no devices nothing is started; Shutdown copes because it checks the thread and
            // the driver for null.
            if(_deviceSettings.Count == 0)
            {
                DebugLog.DoDbgLog("CameraDriverPlugin", "ConfigFinished", "Can`t find camera devices", EVT_LOG_TYPE.DBGSTR_ERR);
                return;
            }
            deviceDriver = new CameraControlDriver(PluginSite, _deviceSettings);
            ServiceHostRunning = true;
            // The arguments travel in a fixed order (address, port, driver) that must match the
            // indices ServiceHost reads.
            var listenPar = new List<object>();
            listenPar.Add(serviceAddress);
            listenPar.Add(servicePort);
            listenPar.Add(deviceDriver);
            ServiceHostThread = new Thread(ServiceHost);
            ServiceHostThread.Name = "VaddioViscasServiceHost";
            ServiceHostThread.Start(listenPar);
        }

        private void ServiceHost(object arg)
        {
            // Returns silently if the argument has the wrong shape or the driver entry is not an
            // IDeviceDriver.
            var arglist = arg as List<object>;
            if (arglist == null)
                return;
            if (arglist.Count == 0)
                return;
            var list = arg as List<object>;
            string address = list[0] as string;
            int port = (int)list[1];
            var _deviceDriver = list[2] as IDeviceDriver;
            if (_deviceDriver == null)
                return;
            ServiceHost m_svcHost = null;
            try
            {
                m_svcHost = new ServiceHost(_deviceDriver, new Uri(string.Format("net.tcp://{0}:{1}/DeviceDriverService", address, port)));
                NetTcpBinding netTcp = new NetTcpBinding(SecurityMode.None);
                m_svcHost.AddServiceEndpoint(typeof(IDeviceDriver), netTcp, "");
                // The metadata behavior and the relative "mex" endpoint let clients fetch the
                // service description over TCP.
                m_svcHost.Description.Behaviors.Add(new System.ServiceModel.Description.ServiceMetadataBehavior());
                m_svcHost.AddServiceEndpoint(typeof(System.ServiceModel.Description.IMetadataExchange), System.ServiceModel.Description.MetadataExchangeBindings.CreateMexTcpBinding(), "mex");
                m_svcHost.Open();
            }
            catch (Exception ex)
            {
                // If opening fails, the host is aborted and the thread ends, while
                // ServiceHostRunning stays true.
                DebugLog.DoDbgLog("VaddioDriverPlugin", "ServiceHost", "Can`t open Device Driver service. " + ex.Message, EVT_LOG_TYPE.DBGSTR_ERR);
                if (m_svcHost != null)
                    m_svcHost.Abort();
                return;
            }
            // Keeps the host open until Shutdown clears the flag; the host is then closed.
            while (ServiceHostRunning)
            {
                Thread.Sleep(1000);
            }
            m_svcHost.Close();
        }
    }
}
