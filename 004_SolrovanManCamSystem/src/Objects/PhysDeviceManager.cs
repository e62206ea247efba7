/*
 * Keeps the list of physical devices and stores it in a value container. The count is saved under
 * "PhysDeviceList\DevicesCount", followed by Id and Name keys for each index. Save and Load use
 * the same key pattern, so a saved list reloads in the same order.
 */
using System;
using System.Collections.Generic;

namespace Solrovan.ManCamSystem.Objects
{
    public class PhysDeviceManager
    {
        private string rootNodeName = "PhysDeviceList";

        private string physDeviceNodeName = "PhysDevice";

        private List<ICustomItem> physDevices = new List<ICustomItem>();

        public PhysDeviceManager()
        {
        }

        #region Properties

        public List<ICustomItem> PhysDevices
        {
            get { return physDevices; }
            // The setter swaps in a new list instance, and Load and Save then work on that list.
            set { physDevices = value; }
        }

        #endregion

        #region IO operations

        public void Load(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }

            //load the number of physical devices
            int nDeviceCount = Convert.ToInt32(container.GetValue(string.Format("{0}\\DevicesCount", rootNodeName)));

            // Loaded devices are appended to the current list, which is not cleared first.
            for (int i = 0; i < nDeviceCount; i++)
            {
                // For index 0 this gives keys such as "PhysDeviceList\PhysDevice_0\Id".
                string deviceLogickey = string.Format("{0}_{1}", physDeviceNodeName, i);

                ICustomItem item = new PhysDevice();
                item.Id = Convert.ToString(container.GetValue(string.Format("{0}\\{1}\\Id", rootNodeName, deviceLogickey)));
                item.Name = Convert.ToString(container.GetValue(string.Format("{0}\\{1}\\Name", rootNodeName, deviceLogickey)));
                this.PhysDevices.Add(item);
            }
        }

        public void Save(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }

            //save the number of physical devices
            container.SetValue(string.Format("{0}\\DevicesCount", rootNodeName), physDevices.Count);

            for (int i = 0; i < physDevices.Count; i++)
            {
                // Every entry must be a PhysDevice, or this cast throws InvalidCastException.
                PhysDevice physDevice = (PhysDevice)physDevices[i];

                string physDeviceLogickey = string.Format("{0}_{1}", physDeviceNodeName, i);

                container.SetValue(string.Format("{0}\\{1}\\Id", rootNodeName, physDeviceLogickey), physDevice.Id);

                container.SetValue(string.Format("{0}\\{1}\\Name", rootNodeName, physDeviceLogickey), physDevice.Name);
            }
        }

        #endregion
    }
}
