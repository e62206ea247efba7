/*
 * Casts GetService's result to T; for a value-type T a missing service throws.
 */
using System;

namespace Solrovan.Plugins
{
    public static class IServiceProviderExtension
    {
        public static T GetService<T>(this IServiceProvider provider)
        {
            return (T)provider.GetService(typeof(T));
        }
    }
}
