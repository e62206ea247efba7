/*
 * Holds the devices that take part in automatic camera switching and answers lookups over them by
 * device id, detector id, device map, concrete type and state. Every instance method takes the
 * same lock. CheckState first lets each device advance its own timed state. It then looks at the
 * devices tied for the top priority, and when two or more of them have been active long enough, it
 * moves them to ActiveSwitch. The static helpers sort by priority and reduce a list to its
 * top-priority group. CheckState applies them to the live list, so that list gets reordered.
 */
using System;
using System.Collections.Generic;
using Solrovan.Sys;

namespace Solrovan.ManCamSystem.Objects
{
    public class CameraControlManager
    {
        private object locker = new object();
        /// <summary>
        /// Add does not check Ids for uniqueness, so Remove and FindAll act on every match, while
        /// Find returns only the first in current list order.
        /// </summary>
        public List<IDevice> devicesList = new List<IDevice>();   

        public CameraControlManager()
        {
        }

        public void Add(IDevice device)
        {
            lock (locker)
            {
                devicesList.Add(device);
            }
        }

        public void Remove(string deviceId)
        {
            lock (locker)
            {
                devicesList.RemoveAll(dev => dev.Id == deviceId);
            }
        }

        public void Clear()
        {
            lock (locker)
            {
                devicesList.Clear();
            }
        }

        public IDevice Find(string deviceId)
        {
            lock (locker)
            {
                return devicesList.Find(dev => dev.Id == deviceId);
            }
        }

        /// <summary>
        /// List.FindAll builds a new list, so callers may add to or sort the result without
        /// changing devicesList.
        /// </summary>
        public List<IDevice> FindAll(string deviceId)
        {
            lock (locker)
            {
                return devicesList.FindAll(dev => dev.Id == deviceId);
            }
        }

        /// <summary>
        /// Matches through DetectorExists, so a CommonView, which always answers false, is never
        /// returned here.
        /// </summary>
        public List<IDevice> FindAllByDetectorId(string detectorId)
        {
            lock (locker)
            {
                return devicesList.FindAll(dev => dev.DetectorExists(detectorId));
            }
        }

        /// <summary>
        /// Compares map Ids, not references; a null devMap or a device without a map never matches,
        /// giving null.
        /// </summary>
        public IDevice FindByMap(DeviceMap devMap)
        {
            lock (locker)
            {
                return devicesList.Find(dev => dev.DeviceMap != null && devMap != null && dev.DeviceMap.Id == devMap.Id);
            }
        }

        public List<IDevice> FindCmnViews()
        {
            lock (locker)
            {
                return devicesList.FindAll(dev => dev is CommonView);
            }
        }

        /// <summary>
        /// Least-switched CommonView, or null if there is none; the strict comparison keeps the
        /// earlier item on ties, e.g. counts 3, 1, 1 return the first device with 1.
        /// </summary>
        public IDevice FindMinCmnView()
        {
            lock (locker)
            {
                IDevice foundItem = null;

                foreach (IDevice item in devicesList)
                {
                    if (item is CommonView)
                    {
                        if (foundItem == null)
                            foundItem = item;
                        else
                        {
                            foundItem = foundItem.SwitchCount > item.SwitchCount ? item : foundItem;
                        }
                    }
                }

                return foundItem;
            }
        }

        public IDevice FindPlayer()
        {
            lock (locker)
            {
                return devicesList.Find(dev => dev is PlayerView);
            }
        }

        public List<IDevice> FindMicrophonesView()
        {
            lock (locker)
            {
                return devicesList.FindAll(dev => dev is MicrophoneView);
            }
        }

        public void CheckState(ViewLogicParam param)
        {
            lock (locker)
            {
                foreach (var dev in devicesList)
                {
                    dev.CheckState(param);
                }

                // SelectPriorityDevices sorts its argument in place, so devicesList itself is
                // reordered here, highest priority first.
                var pryori = SelectPriorityDevices(devicesList);

                if(!CheckSeveralActiveMics(param, pryori))
                    return;

                pryori.ForEach(dev =>
                {
                    // Only devices that passed the several-mics filter and are not Deactivating
                    // are switched; e.g. a 3000 ms threshold becomes 3.0 s, so mics active 4.2 s
                    // and 3.5 s both move to ActiveSwitch.
                    if(dev.State != DetectorState.Deactivating){
                        if(param.IsSwitchToCmnViewWhenSeveralActiveMics 
                            && (param.SwitchToCmnViewWhenSeveralActiveMics / 1000.0) <= dev.FullActiveTime)
                        {
                            dev.UpdateState(DetectorState.ActiveSwitch);
                        }
                    }
                });
            }
        }

        public List<IDevice> FindByState(DetectorState state)
        {
            lock(locker)
            {
                return devicesList.FindAll(dev => dev.State == state);
            }
        }

        #region Static

        /// <summary>
        /// Sorts in place by descending integer priority; on equal priority a PlayerView scores one
        /// higher and goes first, e.g. PlayerView and mic at 2 score 3 and 2. Nulls compare as
        /// equal.
        /// </summary>
        public static void Sort(List<IDevice> devices)
        {
            try{
                devices.Sort((itemLeft, itemRight) =>
                {
                    if(itemLeft == null || itemRight == null)
                        return 0;
                    if (itemLeft.Priority == itemRight.Priority)
                    {
                        int leftValue = itemLeft is PlayerView ? (int)itemLeft.Priority + 1 : (int)itemLeft.Priority;
                        int rightValue = itemRight is PlayerView ? (int)itemRight.Priority + 1 : (int)itemRight.Priority;

                        if (leftValue == rightValue)
                            return 0;
                        return leftValue >= rightValue ? -1 : 1;
                    }
                    if((int)itemLeft.Priority >= (int)itemRight.Priority)
                        return -1;
                    return 1;
                });
            }catch(Exception ex){
                // A comparer failure is logged and not rethrown, so callers continue with the list
                // as Sort left it.
                DebugLog.DoDbgLog("ManCamSystem", "SortException", ex.Message);
            }
        }

        /// <summary>
        /// An empty list comes back as the same instance; otherwise the argument is sorted in place
        /// and a new list returns every device sharing the first one's priority.
        /// </summary>
        public static List<IDevice> SelectPriorityDevices(List<IDevice> devices)
        {
            if(devices.Count == 0)
                return devices;
            Sort(devices);
            var highPriority = devices[0].Priority;
            return devices.FindAll(device => device.Priority == highPriority);
        }

        /// <summary>
        /// Needs at least two devices active for the configured milliseconds, compared in seconds;
        /// with the option off nothing qualifies.
        /// </summary>
        public static bool CheckSeveralActiveMics(ViewLogicParam param, List<IDevice> devices)
        {
            return devices.FindAll(dev => param.IsSwitchToCmnViewWhenSeveralActiveMics && param.SwitchToCmnViewWhenSeveralActiveMics / 1000d <= dev.FullActiveTime).Count >= 2;
        }
        
        #endregion
    }
}
