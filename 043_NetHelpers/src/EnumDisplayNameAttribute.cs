/*
 * Gives an enum field a display name by looking up data as a key in the resources of the given
 * type when the attribute is built; if the lookup throws, the key itself becomes the name.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace NetHelpers
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDisplayNameAttribute : DisplayNameAttribute
    {
        public EnumDisplayNameAttribute(string data, Type resource) : base(Lookup(data, resource))
        {
        }

        private static string Lookup(string key, Type resource)
        {
            try
            {
                var resourceManager = new ResourceManager(resource);
                if (resourceManager == null) return key;
                return resourceManager.GetString(key);
            }
            catch
            {
                return key;
            }
        }
    }
}
