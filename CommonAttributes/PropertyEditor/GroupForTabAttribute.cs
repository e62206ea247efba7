using System;

namespace CommonAttributes.PropertyEditor
{
    /// <summary>
    /// A group of properties on the tab named Tab; its caption is the resource ResourceKey of
    /// ResourceType, and properties name the group by that key (GroupForItem).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    public class GroupForTabAttribute : Attribute
    {
        public GroupForTabAttribute(string resource_key, Type resource_type, string tab)
        {
            ResourceKey = resource_key;
            ResourceType = resource_type;
            Tab = tab;
        }

        public string ResourceKey { get; private set; }
        public Type ResourceType { get; private set; }
        public string Tab { get; private set; }
    }
}
