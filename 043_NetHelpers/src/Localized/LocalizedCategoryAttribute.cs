using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;

namespace NetHelpers.Localized
{
    /// <summary>
    /// Category read from a resource manager registered under an id with SetResourceManager; the
    /// key itself is the category when the id or the key is unknown.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedCategoryAttribute : CategoryAttribute
    {
        private static readonly Dictionary<string, ResourceManager> _dicManagers = new Dictionary<string, ResourceManager>();

        public static void SetResourceManager(string id, ResourceManager resource_manager)
        {
            _dicManagers[id] = resource_manager;
        }

        private LocalizedResourceString resource;

        public LocalizedCategoryAttribute(string resourceKey, string id) : base(resourceKey)
        {
            if (!_dicManagers.ContainsKey(id))
                return;

            this.resource = new LocalizedResourceString(resourceKey, _dicManagers[id]);
        }

        /// <summary>
        /// CategoryAttribute calls this once, on the first read of Category; null keeps the key.
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            return this.resource?.Value;
        }
    }
}
