/*
 * Copies each public settable property that is not an ICollection from another instance of T onto
 * this one, and reports whether any value changed.
 */
using Solrovan.ConfigurationManager.Interfaces;
using System.Collections.Generic;
using System.Reflection;

namespace Solrovan.ConfigurationManager
{
    public abstract class SetValuesHelper<T> where T : IModification
    {
        internal virtual bool TrySetValue(T setted)
        {
            bool ret = false;
            foreach (var prop in (typeof(T)).GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (prop.GetSetMethod() != null) //ReadOnly defence
                {
                    // Only properties typed exactly as ICollection<> are skipped. Values compare
                    // with Equals, so null and non-null differ and arrays compare by reference.
                    if (!prop.PropertyType.IsGenericType || !(prop.PropertyType.GetGenericTypeDefinition() == typeof(ICollection<>)))
                    {
                        var thisValue = prop.GetValue(this, null);
                        var settedValue = prop.GetValue(setted, null);
                        // Two nulls count as equal; a null in setted over a value here sets this
                        // one to null.
                        if (thisValue != null || settedValue != null)
                        {
                            if (thisValue == null || (!thisValue.Equals(settedValue)))
                            {
                                ret = true;
                                prop.SetValue(this, settedValue, null);
                            }
                        }
                    }
                }
            }
            return ret;
        }
    }
}
