/*
 * A DescriptionAttribute whose text is looked up in a resource table each time Description is
 * read, so the enum converter shows the string for the current UI culture rather than fixed text.
 */
using System;
using System.ComponentModel;

namespace PodCasts.Infrastructure.Converters
{
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly LocalizedResourceString _resource;

        public LocalizedDescriptionAttribute(string resource_key, Type resource_type)
        {
            _resource = new LocalizedResourceString(resource_key, resource_type);
        }

        public LocalizedDescriptionAttribute(string resource_key, Type resource_type, string resource_file_name)
        {
            _resource = new LocalizedResourceString(resource_key, resource_type, resource_file_name);
        }

        public override string Description => _resource.Value;
    }
}
