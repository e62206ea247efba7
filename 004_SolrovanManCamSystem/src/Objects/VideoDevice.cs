/*
 * Describes one video source of a schedule: its identity, owning schedule, device type, camera
 * protocol and connection, and network endpoint. UniqId combines the id, IP address and port into
 * one key, and DeviceTypeName gives a resource-string label for the type. Every field starts as
 * null or as its enum's zero value until it is set.
 */
namespace Solrovan.ManCamSystem.Objects
{
    public class VideoDevice : ICustomItem
    {
        public VideoDevice()
        {
        }

        string id;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Appends the IP address and the port, each only when it is non-empty, separated by
        /// underscores. For example, id Host with no IP address and port 5000 gives Host_5000. With
        /// neither set, the result is just the id, which may be null.
        /// </summary>
        public string UniqId
        {
            get
            {
                string name = id;
                if (!string.IsNullOrEmpty(ipAddress))
                {
                    name += string.Format("_{0}", ipAddress);
                }
                if (!string.IsNullOrEmpty(port))
                {
                    name += string.Format("_{0}", port);
                }
                return name;
            }
        }

        string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        string scheduleId;
        public string ScheduleId
        {
            get { return scheduleId; }
            set { scheduleId = value; }
        }

        string scheduleName;
        public string ScheduleName
        {
            get { return scheduleName; }
            set { scheduleName = value; }
        }

        VideoDeviceType deviceType;
        public VideoDeviceType DeviceType
        {
            get { return deviceType; }
            set { deviceType = value; }
        }

        CameraProtocolType protocolType;
        public CameraProtocolType ProtocolType
        {
            get { return protocolType; }
            set { protocolType = value; }
        }

        CameraConnectionType connectionType;
        public CameraConnectionType ConnectionType
        {
            get { return connectionType; }
            set { connectionType = value; }
        }

        string ipAddress;
        public string IpAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

        string port;
        public string Port
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary>
        /// Only Camera, Player and CameraControl have their own labels. Every other type, including
        /// ExternalSource and any unknown value, shows the external source string.
        /// </summary>
        public string DeviceTypeName
        {
            get
            {
                if (DeviceType == VideoDeviceType.Camera)
                {
                    return Properties.Resources.Str_CameraName;
                }
                else if (DeviceType == VideoDeviceType.Player)
                {
                    return Properties.Resources.Str_PlayerName;
                }
                else if (DeviceType == VideoDeviceType.CameraControl)
                {
                    return Properties.Resources.Str_CameraControl;
                }
                else
                {
                    return Properties.Resources.Str_ExternalSource;
                }
            }
        }
    }
}
