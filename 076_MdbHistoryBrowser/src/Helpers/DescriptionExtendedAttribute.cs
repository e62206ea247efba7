using System;

namespace MdbHistoryBrowser.Helpers
{
    /// <summary>
    /// A field's text in the filter menu and its place there (Order, then the text).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DescriptionExtendedAttribute : Attribute
    {
        public DescriptionExtendedAttribute(string description, int order)
        {
            Description = description;
            Order = order;
        }

        public string Description { get; private set; }

        public int Order { get; private set; }
    }
}
