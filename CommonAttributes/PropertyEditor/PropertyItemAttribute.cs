using System;

namespace CommonAttributes.PropertyEditor
{
    /// <summary>
    /// A property the editor shows: its label is the resource ResourceKey of ResourceType,
    /// EditorId names a custom editor factory, Order sorts within the group, IsNullable lets the
    /// value stay unset.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyItemAttribute : Attribute
    {
        public PropertyItemAttribute(string resource_key, Type resource_type)
        {
            ResourceKey = resource_key;
            ResourceType = resource_type;
        }

        public string ResourceKey { get; private set; }
        public Type ResourceType { get; private set; }
        public string EditorId { get; set; }
        public int Order { get; set; }
        public bool IsNullable { get; set; }
    }
}
