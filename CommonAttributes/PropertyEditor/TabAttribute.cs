using System;

namespace CommonAttributes.PropertyEditor
{
    /// <summary>
    /// A tab of the property editor; its caption is the resource ResourceKey of ResourceType.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    public class TabAttribute : Attribute
    {
        public TabAttribute(string resource_key, Type resource_type)
        {
            ResourceKey = resource_key;
            ResourceType = resource_type;
        }

        public string ResourceKey { get; private set; }
        public Type ResourceType { get; private set; }
    }
}
