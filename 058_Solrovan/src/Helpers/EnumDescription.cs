using System;
using Solrovan.Base;

namespace Solrovan.Helpers
{
    /// <summary>
    /// An enum member's description ([Description], [LocalizedDescription]) or its name, as
    /// Attributes.GetEnumDescription gives it; called as EnumDescription.GetDescription(value).
    /// </summary>
    public static class EnumDescription
    {
        public static string GetDescription(Enum value)
        {
            return Attributes.GetEnumDescription(value);
        }
    }
}
