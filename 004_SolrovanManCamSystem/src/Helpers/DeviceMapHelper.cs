/*
 * Maps each DetectorPriority value to its display text from the project's resource strings. Any
 * value outside the five listed cases yields an empty string.
 */
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.Properties;

namespace Solrovan.ManCamSystem.Helpers
{
    public class DeviceMapHelper
    {
        /// <summary>
        /// The constructor is private, so the class is used only through its static method.
        /// </summary>
        private DeviceMapHelper()
        {            
        }

        public static string GetPriorityNameByType(DetectorPriority priority)
        {
            switch (priority)
            {
                case DetectorPriority.Low:
                    return Resources.Str_PriorityLow;

                case DetectorPriority.BelowMiddle:
                    return Resources.Str_PriorityBelowMiddle;

                case DetectorPriority.Middle:
                    return Resources.Str_PriorityMiddle;

                case DetectorPriority.AboveMiddle:
                    return Resources.Str_PriorityAboveMiddle;

                case DetectorPriority.High:
                    return Resources.Str_PriorityHigh;
                
                // Values not covered above, such as a number cast to the enum, fall back to an
                // empty string rather than throwing.
                default:
                    return "";
            }
        }
    }
}
