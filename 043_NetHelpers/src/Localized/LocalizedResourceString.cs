/*
 * Wraps a resource key and a ResourceManager so that the string or image behind the key is looked
 * up only when requested.
 */
using System;
using System.Drawing;
using System.Resources;

namespace NetHelpers.Localized
{
    public class LocalizedResourceString
    {
        private string _resourceKey;
        private ResourceManager _resourceManager;

        /// <summary>
        /// An empty or null key throws ArgumentNullException. With no file name, the manager is
        /// built from resourceType. Otherwise resource_file_name is used as the base name, searched
        /// in resourceType's assembly.
        /// </summary>
        public LocalizedResourceString(string resourceKey, Type resourceType, string resource_file_name = null)
        {
            if (string.IsNullOrEmpty(_resourceKey = resourceKey))
                throw new ArgumentNullException("Resource key can not be empty or null");

            if (string.IsNullOrEmpty(resource_file_name))
            {
                _resourceManager = new ResourceManager(resourceType);
            }
            else
            {
                _resourceManager = new ResourceManager(resource_file_name, resourceType.Assembly);
            }
        }

        /// <summary>
        /// This overload checks neither the key nor the manager.
        /// </summary>
        public LocalizedResourceString(string resourceKey, ResourceManager resourceManager)
        {
            _resourceKey = resourceKey;
            _resourceManager = resourceManager;
        }

        public string Value
        {
            get
            {
                return _resourceManager.GetString(_resourceKey);
            }
        }

        public Image Image
        { 
            get
            {
                // Returns null when the resource is missing or is not an Image.
                return _resourceManager.GetObject(_resourceKey) as Image;
            }
        }

        /// <summary>
        /// Falls back to the key itself when the lookup gives null or empty; for example, key
        /// "Title" with no entry returns "Title". When an entry exists, Value is looked up twice.
        /// </summary>
        public static string GetLocalizedValue( string key, Type resType )
        {
            var res = new LocalizedResourceString( key, resType );
            if( string.IsNullOrEmpty( res.Value ) ) return key;
            return res.Value;
        }
    }
}
