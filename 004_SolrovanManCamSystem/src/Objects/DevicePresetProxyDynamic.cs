/*
 * Preset proxy that counts how often it was used and stamps the time of the last count.
 */
using System;
using Solrovan.ManCamSystem.Objects.Driver;

namespace Solrovan.ManCamSystem.Objects
{
    public class DevicePresetProxyDynamic : DevicePresetProxy
    {
        private long presetSwitchCount;

        public DevicePresetProxyDynamic(IDevicePreset devPreset) : base(devPreset)
        {
            LastExecuteTime = DateTime.Now;
        }

        /// <summary>
        /// LastExecuteTime stays DateTime.MinValue until SwitchCount is first set.
        /// </summary>
        public DevicePresetProxyDynamic(string id) : base(id) 
        {}

        public long SwitchCount
        {
            get => presetSwitchCount;
            set
            {
                presetSwitchCount = value;
                LastExecuteTime = DateTime.Now;
            }
        }

        public DateTime LastExecuteTime{get;private set;}
    }
}
