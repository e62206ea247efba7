/*
 * Represents one scene: an id, name, description, schedule id, active flag, device maps, titration
 * items and view parameters, stored as flat keys plus numbered child nodes. LoadSettings reads
 * these fields and finds the schedule folder whose DbId matches ScheduleId. It then loads the
 * device maps and syncs them against that schedule's video devices before loading the titration
 * items. The Sync methods replace the placeholder objects that DeviceMap.LoadSettings creates with
 * live devices, detectors and presets. The Find and Get methods return the first matching map, or
 * null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Solrovan.ManCamSystem.Objects.Driver;
using Solrovan.ManCamSystem.Properties;
using Solrovan.AirSchedule;

namespace Solrovan.ManCamSystem.Objects
{
    public class SceneItem : ISceneItem, ICustomItem
    {
        private string id = string.Empty;
        private string name = string.Empty;
        private string description = string.Empty;
        private UInt32 scheduleId;
        private bool active;
        private List<DeviceMap> deviceMapItems = new List<DeviceMap>();
        private List<TitrationItem> titrationItems = new List<TitrationItem>();
        /// <summary>
        /// Created up front and loaded from the scene's own container rather than from a child
        /// node.
        /// </summary>
        private ViewLogicParam viewLogicParam = new ViewLogicParam();

        public SceneItem()
        {
        }

        #region Properties

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public UInt32 ScheduleId
        {
            get { return scheduleId; }
            set { scheduleId = value; }
        }

        public bool Active
        {
            get { return active;}
            set { active = value; }
        }

        public List<DeviceMap> DeviceMapItems
        {
            get { return deviceMapItems; }
            set { deviceMapItems = value; }
        }

        public List<TitrationItem> TitrationItems
        {
            get { return titrationItems; }
            set { titrationItems = value; }
        }

        public ViewLogicParam ViewLogicParam
        {
            get { return viewLogicParam; }
            set { viewLogicParam = value; }
        }

        /// <summary>
        /// Returns the green resource image when Active is true and the gray one otherwise.
        /// </summary>
        public Image ActiveStateImage
        {
            get
            {
                if(!Active)
                {
                    return Resources.gray_item;
                }
                else
                {
                    return Resources.green_item;
                }
            }
        }

        #endregion

        public void LoadSettings(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }

            Id = Convert.ToString(container.GetValue("Id"));
            Name = Convert.ToString(container.GetValue("Name"));
            Description = Convert.ToString(container.GetValue("Description"));
            // Active is stored as an integer string, and any non-zero value loads as true.
            Active = Convert.ToBoolean(Convert.ToInt32(container.GetValue("Active")));
            ScheduleId = Convert.ToUInt32(container.GetValue("ScheduleId"));

            Schedule schedule = null;
            // Only the first folder whose DbId equals ScheduleId is used, and
            // CheckVersion.IsSynergy() decides whether it becomes a SynergySchedule or a plain
            // Schedule. If no folder matches, schedule stays null and the virtual-device sync
            // below is skipped.
            foreach (IScheduleFolder folder in ScheduleManager.GetScheduleFolders(true))
            {
                if (folder.DbId == this.ScheduleId)
                {
                    if (CheckVersion.IsSynergy()) schedule = new SynergySchedule(folder);
                    else schedule = new Schedule(folder);
                    break;
                }
            }

            int nDevicesMappingCount = Convert.ToInt32(container.GetValue("DevicesMappingCount"));
            for (int i = 0; i < nDevicesMappingCount; i++)
            {
                string logickey = string.Format("DeviceMap_{0}", i);

                // FindNode may return null for a missing DeviceMap_i node. DeviceMap.LoadSettings
                // then returns at once, and an empty map with a fresh Id is still added.
                IValueContainer devMapContainer = container.FindNode(logickey);

                DeviceMap devMap = new DeviceMap();
                devMap.LoadSettings(devMapContainer);
                
                DeviceMapItems.Add(devMap);
            }

            // The sync runs after all maps are loaded, so it can add maps for unmapped devices and
            // drop maps whose device is gone. Because titration items are read afterwards, its
            // titration cleanup does not touch the items loaded below.
            if (schedule != null)
            {
                this.SyncWithVirtualDevices(schedule.VideoDevices);
            }

            //load titration items
            int nTitrationItemsCount = Convert.ToInt32(container.GetValue("TitrationItemsCount"));

            for(int i = 0; i < nTitrationItemsCount; i++)
            {
                string logickey = string.Format("TitrationItem_{0}", i);

                IValueContainer titrationItemContainer = container.FindNode(logickey);

                TitrationItem titrationItem = new TitrationItem();
                titrationItem.LoadSettings(titrationItemContainer);

                this.TitrationItems.Add(titrationItem);
            }

            // The view parameters are read from the scene container itself, alongside the scene's
            // own keys.
            this.viewLogicParam.LoadSettings(container);
        }

        public void SaveSettings(IValueContainer container)
        {
            // There is no null check here, so the container must not be null. Counts are written
            // before the nodes so that LoadSettings knows how many DeviceMap_i and TitrationItem_i
            // nodes to read.
            container.SetValue("Id", Id);
            container.SetValue("Name", Name);
            container.SetValue("Description", Description);
            container.SetValue("Active", Convert.ToInt32(Active).ToString());
            container.SetValue("ScheduleId", ScheduleId.ToString());
            container.SetValue("DevicesMappingCount", DeviceMapItems.Count);

            for (int i = 0; i < DeviceMapItems.Count; i++ )
            {
                DeviceMap devMap = DeviceMapItems[i];
                
                string logickey = string.Format("DeviceMap_{0}", i);
                // Each map gets a child node named by its index, so list order decides which map
                // becomes DeviceMap_0 on reload.
                IValueContainer devMapContainer = container.CreateNode(logickey, logickey);
                devMap.SaveSettings(devMapContainer);
            }

            //save titration items
            container.SetValue("TitrationItemsCount", this.TitrationItems.Count);

            for (int i = 0; i < this.TitrationItems.Count; i++)
            {
                TitrationItem titrationItem = this.TitrationItems[i];

                string logickey = string.Format("TitrationItem_{0}", i);
                IValueContainer titrationItemContainer = container.CreateNode(logickey, logickey);
                titrationItem.SaveSettings(titrationItemContainer);
            }

            this.viewLogicParam.SaveSettings(container);
        }

        public DeviceMap FindDevice(string deviceId)
        {
            // Matches the DeviceMap's own generated Id, not the id of a device.
            return DeviceMapItems.Find(devMap => devMap.Id == deviceId);
        }

        public DeviceMap GetDeviceByName(string deviceName)
        {
            // Mappings without a VirtualDevice are skipped, and the first map whose device name
            // matches is returned.
            return DeviceMapItems.Find(devMap => devMap.VirtualDevice != null && devMap.VirtualDevice.Name == deviceName);
        }

        public DeviceMap GetVirtualDevice(string virtualDeviceId)
        {
            // Mappings with a null VirtualDevice are skipped, as in GetDeviceByName.
            return DeviceMapItems.Find(devMap => devMap.VirtualDevice != null && devMap.VirtualDevice.Id == virtualDeviceId);
        }

        public DeviceMap GetPhysicalDevice(string physDeviceId)
        {
            // Searches by the physical device's Id, skips maps with no physical device and returns
            // the first match.
            return DeviceMapItems.Find(devMap => devMap.PhysDevice != null && devMap.PhysDevice.Id == physDeviceId);
        }

        public List<DeviceMap> GetDevicesByPlanType(VideoSourceType planType)
        {
            return DeviceMapItems.FindAll(devMap => devMap.SourceType == planType);
        }

        /// <summary>
        /// Returns the first map in list order that lists the detector, or null when none does.
        /// </summary>
        public DeviceMap GetFirstDeviceForDetector(string detectorId)
        {
            List<DeviceMap> devices = GetDevicesForDetector(detectorId);

            if(devices.Count == 0)
            {
                return null;
            }
            else
            {
                return devices[0];
            }
        }

        public List<DeviceMap> GetDevicesForDetector(string detectorId)
        {
            // Detectors are matched by Id; maps with an empty detector list are rejected before
            // the search.
            return DeviceMapItems.FindAll(
                    delegate(DeviceMap devMap)
                    {
                        if(devMap.DeviceDetectors.Count == 0)
                        {
                            return false;
                        }
                        else
                        {
                            return devMap.DeviceDetectors.Exists(item => item.Id == detectorId);
                        }
                    });
        }

        /// <summary>
        /// Runs four steps in order. It adds a map for each device that has no map of the same
        /// name. It relinks every map's VirtualDevice to the same-named device in the list, or to
        /// null if none matches. It removes maps left with null. Finally it removes titration items
        /// whose DeviceId matches no remaining map's device Id. For maps CamA and CamB and
        /// non-camera-control devices CamA and CamC, CamC gets a new map, CamB's map is dropped,
        /// and CamA's map points at the new CamA object.
        /// </summary>
        public void SyncWithVirtualDevices(List<VideoDevice> videoDevices)
        {
            //add missed devices to mapping
            foreach (VideoDevice switcherDevice in videoDevices)
            {
                // Camera control devices never get a new map here, but an existing map with the
                // same name is still relinked to them in the next step.
                if (switcherDevice.DeviceType == VideoDeviceType.CameraControl) continue;

                // Names, not ids, decide whether a device is already mapped.
                if (!DeviceMapItems.Exists(map => map.VirtualDevice != null && map.VirtualDevice.Name == switcherDevice.Name))
                {
                    DeviceMap map = new DeviceMap();
                    map.VirtualDevice = switcherDevice;
                    DeviceMapItems.Add(map);
                }
            }

            //renew references to db objects
            DeviceMapItems.ForEach(map => map.VirtualDevice = videoDevices.Find(device => map.VirtualDevice != null && map.VirtualDevice.Name == device.Name));

            //clear mappings without a virtual device
            DeviceMapItems.RemoveAll(map => map.VirtualDevice == null);

            //clear unused titration items
            TitrationItems.RemoveAll(item => !DeviceMapItems.Exists(x => x.VirtualDevice != null && x.VirtualDevice.Id == item.DeviceId));
        }

        public void SyncWithDeviceDetectors(List<ICustomItem> detectors)
        {
            DeviceMapItems.ForEach(
                delegate(DeviceMap deviceMap)
                {
                    foreach (ICustomItem detector in detectors)
                    {
                        // Only detectors already listed in the map are replaced, matched by Id;
                        // entries whose Id is not in the given list are kept unchanged.
                        int index = deviceMap.DeviceDetectors.FindIndex(item => detector.Id == item.Id);

                        if (index >= 0)
                        {
                            deviceMap.DeviceDetectors[index] = detector;
                        }
                    }
                });
        }

        public void SyncWithPhysDevices(List<ICustomItem> physDevices)
        {
            // Each map's PhysDevice becomes the list entry with the same Id, or null when there is
            // none or the map had no device. Maps are never removed here.
            DeviceMapItems.ForEach(deviceMap => deviceMap.PhysDevice = physDevices.Find(device => deviceMap.PhysDevice != null && device.Id == deviceMap.PhysDevice.Id));
        }

        public void SyncWithCameraPresets(List<IDevicePreset> cameraPresets)
        {
            DeviceMapItems.ForEach(
                    delegate(DeviceMap deviceMap)
                    {
                        foreach (IDevicePreset devPreset in cameraPresets)
                        {
                            int index = deviceMap.CameraPresets.FindIndex(presetItem => presetItem.Id == devPreset.Id);

                            if (index >= 0)
                            {
                                // A matched preset is rewrapped in a new proxy built from the live
                                // preset.
                                deviceMap.CameraPresets[index] = new DevicePresetProxyDynamic(devPreset);
                            }

                        }

                        // After the replacements, presets whose Id is not in the given list are
                        // removed; DefaultCameraPreset is left untouched.
                        deviceMap.CameraPresets.RemoveAll(presetItem => !cameraPresets.Exists(x => x.Id == presetItem.Id));
                    });
        }
    }
}
