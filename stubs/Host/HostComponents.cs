// Stand-in for the native host's component list: a [DependsFrom] type that is an empty marker
// class (Solrovan.Plugins.ExternalPlugin, PlayerInfoSource) names a component of the native host
// itself, which the stand-in counts as there.
using System;
using System.Linq;
using System.Reflection;
using Solrovan.Plugins;

namespace Host
{
    public static class HostComponents
    {
        /// <summary>
        /// A class that is no plug-in and no extender and declares nothing but constructors.
        /// </summary>
        public static bool IsMarker(Type type)
        {
            return type.IsClass && !typeof(IBasePlugin).IsAssignableFrom(type) && !type.IsDefined(typeof(Extender), false)
                && type.GetMembers(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).All(m => m is ConstructorInfo);
        }
    }
}
