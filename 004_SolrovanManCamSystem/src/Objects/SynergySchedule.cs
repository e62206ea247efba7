/*
 * Schedule variant whose video devices are a fixed set of four external sources instead of devices
 * read from the folder's parameters.
 */
using Solrovan.AirSchedule;

namespace Solrovan.ManCamSystem.Objects
{
    public class SynergySchedule : Schedule
    {
        public SynergySchedule(IScheduleFolder folder) : base(folder)
        {        
        }

        /// <summary>
        /// Returns the same literal on every read, so callers can compare a device's Id against it
        /// to pick out the fourth device.
        /// </summary>
        public static string WideshortCameraId
        {
            get { return "Wideshot"; }
        }

        /// <summary>
        /// Runs from the base constructor, after Id and Name are set, and ignores advancedParams.
        /// Every device gets type ExternalSource, with protocol and connection set to None.
        /// </summary>
        protected override void UpdateVideoDevices(IValueContainer advancedParams)
        {
            VideoDevice[] devices = new VideoDevice[] { 
                new VideoDevice{Name = "GUEST1", Id = "Guest1"},
                new VideoDevice{Name = "GUEST2", Id = "Guest2"},
                new VideoDevice{Name = "HOST", Id = "Host"},
                new VideoDevice{Name = "WIDESHOT CAMERA", Id = WideshortCameraId}
            };
            foreach (VideoDevice item in devices)
            {
                item.ScheduleId = Id.ToString();
                item.ScheduleName = Name;
                item.DeviceType = VideoDeviceType.ExternalSource;
                item.ProtocolType = CameraProtocolType.None;
                item.ConnectionType = CameraConnectionType.None;
                this.VideoDevices.Add(item);
            }
        }
    }
}
