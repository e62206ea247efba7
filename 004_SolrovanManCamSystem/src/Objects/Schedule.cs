/*
 * Wraps a schedule folder's id and name and builds the list of video devices attached to it. The
 * folder constructor copies DbId and Name first and then calls the virtual UpdateVideoDevices, so
 * an override in a subclass runs from the base constructor but already sees Id and Name. Device
 * data comes from a video_channel node in the folder's advanced parameters. Each video_device
 * child there becomes a VideoDevice stamped with this schedule's id and name.
 */
using System.Collections.Generic;
using Solrovan.AirSchedule;
using Solrovan.Sys;

namespace Solrovan.ManCamSystem.Objects
{
    public class Schedule
    {
        uint id;
        string name;
        /// <summary>
        /// Created by its initializer before any constructor body runs, so UpdateVideoDevices can
        /// add to it even when it is called from the base constructor.
        /// </summary>
        List<VideoDevice> videoDevices = new List<VideoDevice>();

        public Schedule(IScheduleFolder folder) 
        {
            id = folder.DbId;
            name = folder.Name;
            UpdateVideoDevices(folder.AdvancedNode);
        }

        /// <summary>
        /// Leaves VideoDevices empty, because this constructor reads no advanced parameters.
        /// </summary>
        public Schedule(uint id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public uint Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public List<VideoDevice> VideoDevices
        {
            get { return videoDevices; }
            protected set { videoDevices = value; }
        }

        /// <summary>
        /// Appends to the current list without clearing it. A null parameter tree or a missing
        /// video_channel node leaves the list unchanged.
        /// </summary>
        protected virtual void UpdateVideoDevices(IValueContainer advancedParams)
        {
            if (advancedParams == null)
            {
                return;
            }
            IValueContainer container = advancedParams.FindNode("video_channel");
            if (container == null)
            {
                return;
            }
            // Children with any other container name are skipped, so unrelated nodes under
            // video_channel are ignored.
            foreach (IValueContainer item in container)
            {
                //<video_device>
                if (item.ContainerName != "video_device")
                {
                    continue;
                }
                VideoDevice wrapper = new VideoDevice();
                wrapper.ScheduleId = id.ToString();
                wrapper.ScheduleName = name;
                try
                {
                    foreach (IValue value in item.Values)
                    {
                        if (value.Name == "name")
                        {
                            wrapper.Name = System.Convert.ToString(value.Value);
                        }
                        if (value.Name == "id")
                        {
                            wrapper.Id = System.Convert.ToString(value.Value);
                        }
                        if (value.Name == "type")
                        {
                            // A value that cannot be converted to Int32 throws here, which
                            // abandons this device: the outer catch logs the error and the device
                            // is not added.
                            wrapper.DeviceType = (VideoDeviceType)System.Convert.ToInt32(value.Value);
                        }
                        if (value.Name == "protocol_type")
                        {
                            try
                            {
                                // Unlike type, a bad protocol_type or connection_type value does
                                // not drop the device; the inner catch falls back to None.
                                wrapper.ProtocolType = (CameraProtocolType)System.Convert.ToInt32(value.Value);
                            }
                            catch
                            {
                                wrapper.ProtocolType = CameraProtocolType.None;
                            }
                        }
                        if (value.Name == "connection_type")
                        {
                            try
                            {
                                wrapper.ConnectionType = (CameraConnectionType)System.Convert.ToInt32(value.Value);
                            }
                            catch
                            {
                                wrapper.ConnectionType = CameraConnectionType.None;
                            }
                        }
                        if (value.Name == "ip_address")
                        {
                            wrapper.IpAddress = System.Convert.ToString(value.Value);
                        }
                        if (value.Name == "port")
                        {
                            wrapper.Port = System.Convert.ToString(value.Value);
                        }
                    }
                    // Reached only if every value converted. A device with no name or id values is
                    // still added, with those fields left null.
                    videoDevices.Add(wrapper);
                }
                catch (System.Exception e)
                {
                    DebugLog.DoDbgLog("CameraManagerPlugin", "MSG", string.Format("{0}\n{1}", e.Message, e.StackTrace), EVT_LOG_TYPE.LOG_ERROR);
                }
            }
        }
    }
}
