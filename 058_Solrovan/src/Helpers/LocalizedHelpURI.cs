using System;
using NetHelpers.Localized;

namespace Solrovan.Helpers
{
    /// <summary>
    /// Help location of a component, a URI kept in the resources of resource_type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class LocalizedHelpURI : System.Attribute
    {
        private readonly LocalizedResourceString _resource;

        public LocalizedHelpURI(string resource_key, Type resource_type)
        {
            _resource = new LocalizedResourceString(resource_key, resource_type);
        }

        public Uri HelpLocation
        {
            get
            {
                Uri uri;
                return Uri.TryCreate(_resource.Value, UriKind.RelativeOrAbsolute, out uri) ? uri : null;
            }
        }
    }
}
