/*
 * Holds the list of device detectors and persists it to a value container under keys rooted at
 * "DetectorList". Load reads a count, then reads one set of keys per index, builds a
 * DeviceDetector for each and appends it through AddDetector. Save writes the count and the same
 * per-index keys back, so the two methods must agree on key names and order. Lookups and the name
 * list read the same in-memory list that the add and remove methods change.
 */
using System.ServiceModel.Channels;
using System.Collections.Generic;
using System;
using Solrovan.ManCamSystem.Properties;

namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Device detectors manager.
    /// </summary>
    public class DetectorManager
    {
        private const string RootNodeName = "DetectorList";
        private const string DetectorNodeName = "Detector";

        /// <summary>
        /// Every item is expected to be a DeviceDetector, because Find and Save treat items as that
        /// type.
        /// </summary>
        private List<ICustomItem> detectorsList = new List<ICustomItem>();

        /// <summary>
        /// Ctor.
        /// </summary>
        public DetectorManager()
        {           
        }

        /// <summary>
        /// Returns the live list, so changes made by callers affect this manager directly.
        /// </summary>
        public List<ICustomItem> Detectors
        {
            get { return detectorsList; }
        }

        /// <summary>
        /// Builds a new list on each call, in the same order as Detectors; editing it does not
        /// change the stored detectors.
        /// </summary>
        public List<string> DetectorNameList
        {
            get
            {
                List<string> detectorNameList = new List<string>();
                foreach (var item in detectorsList)
                {
                    detectorNameList.Add(item.Name);
                }

                return detectorNameList;
            }
        }

        public void AddDetector(ICustomItem detector)
        {          
            this.detectorsList.Add(detector);            
        }

        public void UpdateDetector(ICustomItem detector)
        {
            if(this.detectorsList.Find(item => item == detector) == null)
            {
                return;
            }
        }

        public void RemoveDetector(ICustomItem detector)
        {                   
            // Removes the first matching entry and returns quietly if none matches.
            this.detectorsList.Remove(detector);            
        }

        #region IO operations

        /// <summary>
        /// Matches on DetectorId, not on Id, and returns null when no detector has that value.
        /// </summary>
        public ICustomItem Find(string detectorId)
        {          
            return detectorsList.Find(item => (item as DeviceDetector).DetectorId == detectorId);
        }

        public void Load(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }

            //load the number of detectors
            int nDetectorCount = Convert.ToInt32(container.GetValue(string.Format("{0}\\DetectorsCount", DetectorManager.RootNodeName)));

            // Items are appended to whatever is already in the list, which is not cleared first,
            // so loading twice yields duplicates.
            for (int i = 0; i < nDetectorCount; i++)
            {
                // For index 0 the keys take the form "DetectorList\Detector_0\Name", matching the
                // layout Save writes.
                string detectorLogickey = string.Format("{0}_{1}", DetectorManager.DetectorNodeName, i);

                ICustomItem item = new DeviceDetector();
                (item as DeviceDetector).Id = Convert.ToString(container.GetValue(string.Format("{0}\\{1}\\Id", DetectorManager.RootNodeName, detectorLogickey)));
                (item as DeviceDetector).Name = Convert.ToString(container.GetValue(string.Format("{0}\\{1}\\Name", DetectorManager.RootNodeName, detectorLogickey)));
                (item as DeviceDetector).DetectorId = Convert.ToString(container.GetValue(string.Format("{0}\\{1}\\DetectorId", DetectorManager.RootNodeName, detectorLogickey)));
                (item as DeviceDetector).DetectorType = (DetectorType)Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}\\DetectorType", DetectorManager.RootNodeName, detectorLogickey)));
                this.AddDetector(item);
            }
        }

        public void Save(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }

            //Save the number of detectors
            container.SetValue(string.Format("{0}\\DetectorsCount", DetectorManager.RootNodeName), detectorsList.Count);

            for (int i = 0; i < detectorsList.Count; i++)
            {
                // This is a direct cast, so an item that is not a DeviceDetector throws
                // InvalidCastException here.
                DeviceDetector detector = (DeviceDetector)detectorsList[i];

                string detectorLogickey = string.Format("{0}_{1}", DetectorManager.DetectorNodeName, i);

                container.SetValue(string.Format("{0}\\{1}\\Id",
                    DetectorManager.RootNodeName, detectorLogickey), detector.Id.ToString());

                container.SetValue(string.Format("{0}\\{1}\\Name",
                    DetectorManager.RootNodeName, detectorLogickey), detector.Name);

                container.SetValue(string.Format("{0}\\{1}\\DetectorId",
                    DetectorManager.RootNodeName, detectorLogickey), detector.DetectorId);

                // The enum is stored as its integer value, which Load casts back to DetectorType.
                container.SetValue(string.Format("{0}\\{1}\\DetectorType",
                    DetectorManager.RootNodeName, detectorLogickey), (int)detector.DetectorType);
            }
        }

        #endregion
    }
}
