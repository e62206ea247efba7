/*
 * Holds the three meter settings shown in a property grid: a peak hold time and two fall rates in
 * dB per second. The parameterless constructor gives each property the same constant used in its
 * DefaultValue attribute. It also registers the project's resource manager under the key
 * "MeterData", which every Localized attribute here passes as its second argument to look up the
 * display name, description and category.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using D3API.Common.Serializable;
using D3API.PropertyGrid;
using NetHelpers.Localized;

namespace D3API.Common
{
    [Serializable]
    public class MeterDataSettings : BaseSettings, ICloneable
    {
        /// <summary>
        /// Each constant feeds both the constructor and a DefaultValue attribute, so a new object
        /// shows as unmodified in a property grid.
        /// </summary>
        private const int PeakHoldTimeDefault = 3;
        private const float PeakFallDbSecDefault = 15f;
        private const float BarFallDbSecDefault = 25f;

        public MeterDataSettings()
        {
            PeakHoldTime = PeakHoldTimeDefault;
            PeakFallDbSec = PeakFallDbSecDefault;
            BarFallDbSec = BarFallDbSecDefault;

            LocalizedDisplayNameAttribute.SetResourceManager("MeterData", Properties.Resources.ResourceManager);
            LocalizedDescriptionAttribute.SetResourceManager("MeterData", Properties.Resources.ResourceManager);
            LocalizedCategoryAttribute.SetResourceManager("MeterData", Properties.Resources.ResourceManager);
        }
        /// <summary>
        /// Copies the three values and nothing else; Clone relies on it.
        /// </summary>
        public MeterDataSettings(MeterDataSettings settings)
        {
            PeakHoldTime = settings.PeakHoldTime;
            PeakFallDbSec = settings.PeakFallDbSec;
            BarFallDbSec = settings.BarFallDbSec;
        }

        /// <summary>
        /// Deserialization is handled entirely by the base constructor.
        /// </summary>
        protected MeterDataSettings(SerializationInfo info, StreamingContext context) : base(info, context)
        { }

        public object Clone() { return new MeterDataSettings(this); }

        /// <summary>
        /// This key starts with a double S; it must match the resource name exactly, and the
        /// Resources class lists it that way.
        /// </summary>
        [LocalizedDisplayName("SStrRes_PeakHoldTime_UserName", "MeterData")]
        [LocalizedDescription("StrRes_PeakHoldTime", "MeterData")]
        [LocalizedCategory("StrRes_MeterDataCategoryName", "MeterData")]
        [DefaultValue(PeakHoldTimeDefault)]
        public int PeakHoldTime { get; set; }

        [LocalizedDisplayName("StrRes_PeakFallDbSec_UserName", "MeterData")]
        [LocalizedDescription("StrRes_PeakFallDbSec", "MeterData")]
        [LocalizedCategory("StrRes_MeterDataCategoryName", "MeterData")]
        [DefaultValue(PeakFallDbSecDefault)]
        public float PeakFallDbSec { get; set; }

        [LocalizedDisplayName("StrRes_BarFallDbSec_UserName", "MeterData")]
        [LocalizedDescription("StrRes_BarFallDbSec", "MeterData")]
        [LocalizedCategory("StrRes_MeterDataCategoryName", "MeterData")]
        [DefaultValue(BarFallDbSecDefault)]
        public float BarFallDbSec { get; set; }
    }
}
