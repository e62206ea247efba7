using System.Collections.Generic;

namespace Solrovan.ExtProperty
{
    /// <summary>
    /// A "MediaElemFields" extender: extended properties of media items (target), read and set
    /// by the host, loaded with the item and saved with it (SaveInternal with the item's data,
    /// SaveExternal to stores of the provider's own).
    /// </summary>
    public interface IExtPropertyProvider
    {
        IEnumerable<IExtPropertyInfo> Properties { get; }
        object GetProperty(object target, IExtPropertyInfo prop_info);
        void SetProperty(object target, IExtPropertyInfo prop_info, object value);
        void Load(object target);
        void SaveInternal(object target, ISerializeOptions opt);
        void SaveExternal(object target);
    }
}
