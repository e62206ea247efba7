/*
 * Links one virtual video device to a physical device, a set of detectors, a set of camera presets
 * with an optional default preset, a priority and a source type. It reads and writes those links
 * as flat keys and numbered child nodes in a value container. LoadSettings fills placeholder
 * objects that carry only ids and names, and the SceneItem sync methods later replace those
 * placeholders with live objects. SaveSettings writes the same keys and node names that
 * LoadSettings reads, so the two must change together.
 */
using Solrovan.ManCamSystem.Objects.Driver;
using Solrovan.ManCamSystem.Properties;
using System;
using System.Collections.Generic;

namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Class representing the mapping between io query modules and video sources
    /// </summary>
    public class DeviceMap
    {
        /// <summary>
        /// Set to a fresh GUID in the constructor and never loaded or saved, so a map gets a new Id
        /// every time it is loaded.
        /// </summary>
        private string id = string.Empty;
        private VideoSourceType sourceType;
        private ICustomItem virtualDevice;
        private ICustomItem physDevice;
        private List<ICustomItem> deviceDetectors = new List<ICustomItem>();
        private List<ICustomItem> cameraPresets = new List<ICustomItem>();
        /// <summary>
        /// This default applies when a map is created in code; LoadSettings overwrites it from the
        /// stored integer.
        /// </summary>
        private DetectorPriority priority = DetectorPriority.Low;

        public DeviceMap()
        {
            id = Guid.NewGuid().ToString();
        }

        #region Properties

        public string Id
        {
            get { return id; }
        }

        public DetectorPriority Priority
        {
            get { return priority; }
            set { priority = value; }
        }

        public VideoSourceType SourceType
        {
            get { return sourceType; }
            set { sourceType = value; }
        }

        public ICustomItem VirtualDevice
        {
            get { return virtualDevice; }
            set { virtualDevice = value; }
        }

        /// <summary>
        /// The setter replaces the whole list; LoadSettings appends to whichever list is current.
        /// </summary>
        public List<ICustomItem> DeviceDetectors
        {
            get { return deviceDetectors; }
            set { deviceDetectors = value; }
        }

        public List<ICustomItem> CameraPresets
        {
            get { return cameraPresets; }
            set { cameraPresets = value; }
        }

        public ICustomItem DefaultCameraPreset { get; set; }

        public ICustomItem PhysDevice
        {
            get { return physDevice; }
            set { physDevice = value; }
        }

        #endregion

        /// <summary>
        /// Loads device maps from xml in given container
        /// </summary>
        /// <param name="container"></param>
        public void LoadSettings(IValueContainer container)
        {
            if (container == null)
                return;

            Priority = (DetectorPriority)Convert.ToInt32(container.GetValue("Priority"));
            SourceType = (VideoSourceType)Convert.ToInt32(container.GetValue("CameraPlanType"));

            // These are placeholders holding only an Id and a Name; SceneItem's
            // SyncWithPhysDevices and SyncWithVirtualDevices swap them for the matching objects.
            PhysDevice = new PhysDevice();
            PhysDevice.Id = Convert.ToString(container.GetValue("PhysDeviceId"));
            PhysDevice.Name = Convert.ToString(container.GetValue("PhysDeviceName"));

            VirtualDevice = new VideoDevice();
            VirtualDevice.Id = Convert.ToString(container.GetValue("VideoDeviceId"));
            VirtualDevice.Name = Convert.ToString(container.GetValue("VideoDeviceName"));

            // Each detector is read from a child node named Detector_0, Detector_1 and so on. An
            // index whose node is missing is skipped, so the list can end up shorter than the
            // stored count.
            int nCount = Convert.ToInt32(container.GetValue("DetectorsCount"));
            for (int i = 0; i < nCount; i++)
            {
                string logicKey = string.Format("Detector_{0}", i);

                IValueContainer deviceContainer = container.FindNode(logicKey);
                if (deviceContainer != null)
                {
                    // Only the Id is restored; SceneItem.SyncWithDeviceDetectors later replaces
                    // this object with the full detector that has the same Id.
                    ICustomItem detectorid = new DeviceDetector();
                    detectorid.Id = Convert.ToString(deviceContainer.GetValue("DetectorId"));
                    DeviceDetectors.Add(detectorid);
                }
            }

            //load vaddio camera presets associated with the mapping
            nCount = Convert.ToInt32(container.GetValue("VaddioCameraPresetsCount"));
            for (int i = 0; i < nCount; i++)
            {
                string logicKey = string.Format("VaddioCameraPreset_{0}", i);

                IValueContainer deviceContainer = container.FindNode(logicKey);
                if (deviceContainer != null)
                {
                    string presetId = Convert.ToString(deviceContainer.GetValue("CameraPresetId"));
                    // Presets are wrapped by id only. SceneItem.SyncWithCameraPresets swaps in
                    // proxies built from the live presets and drops ids that no longer exist.
                    CameraPresets.Add(new DevicePresetProxyDynamic(presetId));
                }
            }

            //load vaddio default preset
            string defaultPreset = "VaddioCameraDefaultPreset";
            IValueContainer defPresetnContainer = container.FindNode(defaultPreset);
            if(defPresetnContainer != null)
            {
                string cameraPresetId = Convert.ToString(defPresetnContainer.GetValue("CameraPresetId"));
                // An empty stored id, which SaveSettings writes when there is no default, leaves
                // DefaultCameraPreset unchanged.
                if(!String.IsNullOrEmpty(cameraPresetId))
                {
                    DefaultCameraPreset = new DevicePresetProxyDynamic(cameraPresetId);
                }
            }
        }

        /// <summary>
        /// Saves device map in xml to given container
        /// </summary>
        /// <param name="container"></param>
        public void SaveSettings(IValueContainer container)
        {
            // Unlike LoadSettings there is no null check here, so the container must not be null.
            // Enums are written as integer strings; for example, a priority whose numeric value is
            // 2 is stored as "2".
            container.SetValue("Priority", Convert.ToInt32(Priority).ToString());
            // A missing device is written as an empty id and name, so LoadSettings later creates a
            // placeholder with those empty values rather than leaving the device null.
            container.SetValue("PhysDeviceId", PhysDevice == null ? "" : PhysDevice.Id);
            container.SetValue("PhysDeviceName", PhysDevice == null ? "" : PhysDevice.Name);
            container.SetValue("VideoDeviceId", VirtualDevice == null ? "" : VirtualDevice.Id);
            container.SetValue("VideoDeviceName", VirtualDevice == null ? "" : VirtualDevice.Name);
            container.SetValue("CameraPlanType", Convert.ToInt32(SourceType).ToString());
            
            //save detectors of device map
            int nCount = 0;
            // The count is written before the nodes so that LoadSettings knows how many Detector_i
            // nodes to look for.
            container.SetValue("DetectorsCount", DeviceDetectors.Count.ToString());
            foreach (ICustomItem detectorItem in DeviceDetectors)
            {
                string logicKey = string.Format("Detector_{0}", nCount++);

                IValueContainer deviceContainer = container.CreateNode(logicKey, logicKey);
                deviceContainer.SetValue("DetectorId", detectorItem.Id);
            }

            //save vaddio camera presets of device map
            nCount = 0;
            container.SetValue("VaddioCameraPresetsCount", CameraPresets.Count.ToString());
            foreach (ICustomItem deviceItem in CameraPresets)
            {
                string logicKey = string.Format("VaddioCameraPreset_{0}", nCount++);

                IValueContainer deviceContainer = container.CreateNode(logicKey, logicKey);
                deviceContainer.SetValue("CameraPresetId", deviceItem.Id);
            }

            //save default preset
            string defaultPreset = "VaddioCameraDefaultPreset";
            // This node is always created, even when there is no default preset, so LoadSettings
            // finds it after any save.
            IValueContainer defPresetnContainer = container.CreateNode(defaultPreset, defaultPreset);
            defPresetnContainer.SetValue("CameraPresetId", DefaultCameraPreset == null ? string.Empty : DefaultCameraPreset.Id);
        }
    }
}
