using System;
using System.ComponentModel;
using NetHelpers.Localized;

namespace Solrovan.Helpers
{
    /// <summary>
    /// Description looked up in the resources of resource_type at each read.
    /// </summary>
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
