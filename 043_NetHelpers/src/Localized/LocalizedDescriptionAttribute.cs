using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;

namespace NetHelpers.Localized
{
    /// <summary>
    /// Description read from a resource manager registered under an id with SetResourceManager,
    /// in the same way as LocalizedDisplayNameAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private static readonly Dictionary<string, ResourceManager> _dicManagers = new Dictionary<string, ResourceManager>();

        public static void SetResourceManager(string id, ResourceManager resource_manager)
        {
            _dicManagers[id] = resource_manager;
        }

        private LocalizedResourceString resource;

        public LocalizedDescriptionAttribute(string resourceKey, string id) : base()
        {
            // An unknown id leaves resource null, so Description returns null.
            if (!_dicManagers.ContainsKey(id))
                return;

            this.resource = new LocalizedResourceString(resourceKey, _dicManagers[id]);
        }

        public override string Description
        {
            get
            {
                if (this.resource != null)
                    return this.resource.Value;

                return null;
            }
        }
    }
}
