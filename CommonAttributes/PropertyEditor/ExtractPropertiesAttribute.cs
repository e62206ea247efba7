using System;

namespace CommonAttributes.PropertyEditor
{
    /// <summary>
    /// Shows the properties of a property's value in its group instead of the value itself; the
    /// resource Postfix of ResourceType tells them apart from the same properties of another value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExtractPropertiesAttribute : Attribute
    {
        public ExtractPropertiesAttribute(string postfix, Type resource_type, UsageContextEnum usage_context)
        {
            Postfix = postfix;
            ResourceType = resource_type;
            UsageContext = usage_context;
        }

        public string Postfix { get; private set; }
        public Type ResourceType { get; private set; }
        public UsageContextEnum UsageContext { get; private set; }
    }
}
