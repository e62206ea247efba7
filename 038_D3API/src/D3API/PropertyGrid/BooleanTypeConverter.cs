using System.ComponentModel;

namespace D3API.PropertyGrid
{
    /// <summary>
    /// Converter named on the bool properties of the property-grid settings classes. Its callers show
    /// no more than that, so it converts as BooleanConverter does (True/False drop-down).
    /// </summary>
    public class BooleanTypeConverter : BooleanConverter
    {
    }
}
