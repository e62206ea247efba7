using System;
using System.ComponentModel;
using NetHelpers.Localized;

namespace Solrovan.Helpers
{
    /// <summary>
    /// Category whose text is looked up in the resources of resource_type.
    /// </summary>
    public class LocalizedCategoryAttribute : CategoryAttribute
    {
        private readonly LocalizedResourceString _resource;

        public LocalizedCategoryAttribute(string resource_key, Type resource_type) : base(resource_key)
        {
            _resource = new LocalizedResourceString(resource_key, resource_type);
        }

        protected override string GetLocalizedString(string value)
        {
            return _resource.Value;
        }
    }
}
