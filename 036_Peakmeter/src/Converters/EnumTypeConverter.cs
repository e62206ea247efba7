using System;

namespace Peakmeter.Converters
{
    /// <summary>
    /// Shows an enum in a property grid by its members' display names (EnumDisplayName), as
    /// D3API's LocalizedEnumConverter does; used for ScaleType here and in 039, and for 019's
    /// ButtonType.
    /// </summary>
    public class EnumTypeConverter : D3API.PropertyGrid.LocalizedEnumConverter
    {
        public EnumTypeConverter(Type type) : base(type)
        {
        }
    }
}
