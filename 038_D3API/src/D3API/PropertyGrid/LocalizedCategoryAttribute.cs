using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using NetHelpers.Localized;

namespace D3API.PropertyGrid
{
    /// <summary>
    /// Category read from the resource manager registered under an id with SetResourceManager,
    /// in the way of NetHelpers.Localized.LocalizedDisplayNameAttribute(key, id). The key itself is
    /// the category when the id or the key is unknown.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedCategoryAttribute : CategoryAttribute
    {
        private static readonly Dictionary<string, ResourceManager> _dicManagers = new Dictionary<string, ResourceManager>();

        /// <summary>
        /// Registering an existing id replaces its manager.
        /// </summary>
        public static void SetResourceManager(string id, ResourceManager resource_manager)
        {
            _dicManagers[id] = resource_manager;
        }

        private readonly string _id;

        public LocalizedCategoryAttribute(string resourceKey, string id) : base(resourceKey)
        {
            _id = id;
        }

        /// <summary>
        /// CategoryAttribute calls this once, on the first read of Category; null keeps the key.
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            ResourceManager manager;
            if (!_dicManagers.TryGetValue(_id, out manager))
                return null;

            return new LocalizedResourceString(value, manager).Value;
        }
    }
}
