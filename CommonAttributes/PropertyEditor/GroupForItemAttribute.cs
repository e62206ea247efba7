using System;

namespace CommonAttributes.PropertyEditor
{
    /// <summary>
    /// Puts a property into the group of that key (see GroupForTab).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class GroupForItemAttribute : Attribute
    {
        public GroupForItemAttribute(string group)
        {
            Group = group;
        }

        public string Group { get; private set; }
    }
}
