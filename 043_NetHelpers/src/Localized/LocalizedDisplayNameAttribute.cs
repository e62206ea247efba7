/*
 * Supplies a DisplayName read from .NET resources whenever it is requested, instead of a fixed
 * string. Resource managers can be registered under a string id in a static table and then named
 * by that id in attribute arguments. The id must therefore be registered before the attribute's
 * constructor runs, which happens when the attribute is retrieved through reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;

namespace NetHelpers.Localized
{
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {

        private static readonly Dictionary<string, ResourceManager> _dicManagers = new Dictionary<string, ResourceManager>();
        /// <summary>
        /// Registering an id again replaces the earlier manager.
        /// </summary>
        public static void SetResourceManager(string id, ResourceManager resource_manager)
        {
            if (_dicManagers.ContainsKey(id))
                _dicManagers[id] = resource_manager;
            else
                _dicManagers.Add(id, resource_manager);
        }


        private LocalizedResourceString resource;

        /// <summary>
        /// Leaves resource null, so DisplayName returns null.
        /// </summary>
        public LocalizedDisplayNameAttribute()
        { }


        public LocalizedDisplayNameAttribute(string resourceKey, Type resourceType) : base()
        {
            this.resource = new LocalizedResourceString(resourceKey, resourceType);
            this.ResourceKey = resourceKey;
        }

        /// <summary>
        /// If the id is not registered, the constructor returns early, leaving resource and
        /// ResourceKey null, so DisplayName returns null.
        /// </summary>
        public LocalizedDisplayNameAttribute(string resourceKey, string id) : base()
        {
            if (!_dicManagers.ContainsKey(id))
                return;

            this.resource = new LocalizedResourceString(resourceKey, _dicManagers[id]);
            this.ResourceKey = resourceKey;
        }

        public LocalizedDisplayNameAttribute(string resourceKey, Type resourceType, string resource_file_name) : base()
        {
            this.resource = new LocalizedResourceString(resourceKey, resourceType, resource_file_name);
            this.ResourceKey = resourceKey;
        }

        public string ResourceKey { get; private set; }

        /// <summary>
        /// Reads the resource on every get rather than caching it, so the text follows whatever
        /// culture the ResourceManager lookup uses at that moment.
        /// </summary>
        public override string DisplayName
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
