using System;
using Solrovan.Base;

namespace Solrovan.Helpers
{
    public static class EnumDescriptionExtension
    {
        /// <summary>
        /// The enum member's description, as Attributes.GetEnumDescription gives it.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            return Attributes.GetEnumDescription(value);
        }
    }
}
