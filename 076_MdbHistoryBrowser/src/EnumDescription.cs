using System;
using Solrovan.Helpers;

namespace MdbHistoryBrowser
{
    /// <summary>
    /// An enum value's description as a plain static call (EnumDescriptionExtension.GetDescription).
    /// </summary>
    internal static class EnumDescription
    {
        public static string GetDescription(Enum value)
        {
            return value.GetDescription();
        }
    }
}
