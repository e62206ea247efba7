using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using NetHelpers.Localized;

namespace D3API.PropertyGrid
{
    /// <summary>
    /// Description read from the resource manager registered under an id with SetResourceManager,
    /// in the way of NetHelpers.Localized.LocalizedDisplayNameAttribute(key, id). The manager is
    /// looked up at each read, so it can be registered after the attribute is made; an unknown id
    /// gives no description.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private static readonly Dictionary<string, ResourceManager> _dicManagers = new Dictionary<string, ResourceManager>();

        /// <summary>
        /// Registering an existing id replaces its manager.
        /// </summary>
        public static void SetResourceManager(string id, ResourceManager resource_manager)
        {
            _dicManagers[id] = resource_manager;
        }

        private readonly string _resourceKey;
        private readonly string _id;

        public LocalizedDescriptionAttribute(string resourceKey, string id)
        {
            _resourceKey = resourceKey;
            _id = id;
        }

        public override string Description
        {
            get
            {
                ResourceManager manager;
                if (!_dicManagers.TryGetValue(_id, out manager))
                    return null;

                return new LocalizedResourceString(_resourceKey, manager).Value;
            }
        }
    }
}
