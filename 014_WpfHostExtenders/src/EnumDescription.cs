using System;
using Solrovan.Helpers;

namespace WpfHost.Extenders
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
