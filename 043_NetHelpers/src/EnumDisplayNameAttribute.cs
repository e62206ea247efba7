using System;
using System.ComponentModel;
using System.Resources;

namespace NetHelpers
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDisplayNameAttribute : DisplayNameAttribute
    {
        /// <summary>
        /// The display text is resolved once, when the attribute is constructed from the given
        /// resource type.
        /// </summary>
        public EnumDisplayNameAttribute(string data, Type resource) : base(Lookup(data, resource))
        {
        }

        private static string Lookup(string key, Type resource)
        {
            try
            {
                var reassource = new ResourceManager(resource);
                if (reassource == null) return key;
                return reassource.GetString(key);
            }
            catch
            {
                // Any lookup failure falls back to the key itself; a key missing from the
                // resources returns null instead.
                return key;
            }
        }
    }
}
