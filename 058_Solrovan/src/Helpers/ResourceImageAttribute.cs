using System;
using System.Drawing;
using NetHelpers.Localized;

namespace Solrovan.Helpers
{
    /// <summary>
    /// Icon of a component, an image kept in the resources of resource_type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ResourceImageAttribute : System.Attribute
    {
        private readonly LocalizedResourceString _resource;

        public ResourceImageAttribute(string resource_key, Type resource_type)
        {
            _resource = new LocalizedResourceString(resource_key, resource_type);
        }

        public Image Image => _resource.Image;
    }
}
