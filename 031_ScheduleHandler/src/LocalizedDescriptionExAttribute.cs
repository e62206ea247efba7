/*
 * Description attribute whose text comes from one of two resource keys, picked by the component
 * license check.
 */
using System;
using System.ComponentModel;
using Solrovan.Helpers;
using NetHelpers.Localized;

namespace ScheduleHandler
{
    public class LocalizedDescriptionExAttribute : DescriptionAttribute
    {
        private readonly LocalizedResourceString resource;

        /// <summary>
        /// The license is checked once, when the attribute object is constructed; the chosen
        /// resource never changes afterwards.
        /// </summary>
        public LocalizedDescriptionExAttribute(string resourceKey1, string resourceKey2, Type resourceType)
        {
            if (Solrovan.Sys.Configuration.CheckLicense("component:ScheduleHandler.BlockHandlerPlugin") > 0)
                resource = new LocalizedResourceString(resourceKey1, resourceType);
            else
                resource = new LocalizedResourceString(resourceKey2, resourceType);
        }

        public override string Description => resource.Value;
    }
}
