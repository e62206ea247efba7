/*
 * Keeps a resource key and a ResourceManager and resolves the string again on every read of Value.
 */
using System;
using System.Resources;

namespace PodCasts.Infrastructure.Converters
{
    public class LocalizedResourceString
    {
        private readonly string _resourceKey;
        private readonly ResourceManager _resourceManager;

        public LocalizedResourceString(string resource_key, Type resource_type, string resource_file_name = null)
        {
            // The key is stored before the check, and a null or empty key is rejected.
            if (string.IsNullOrEmpty(_resourceKey = resource_key))
            {
                throw new ArgumentNullException(nameof(resource_key), "Resource key can not be empty or null");
            }

            // With no file name, the type's own resources are used; with one, that base name is
            // looked up in the type's assembly.
            _resourceManager = string.IsNullOrEmpty(resource_file_name)
                ? new ResourceManager(resource_type)
                : new ResourceManager(resource_file_name, resource_type.Assembly);
        }

        public string Value => _resourceManager.GetString(_resourceKey);
    }
}
