/*
 * Copies public property values from one object to another of type T by reflection, and makes
 * shallow clones through Object.MemberwiseClone, which is protected. CopyFrom walks the properties
 * of typeof(T). Unmarked properties are copied only when they are value types or strings, and
 * marked ones unless they say DoNotCopy. A value is written only when it differs from the
 * destination's, and with Clone the source value is cloned before it is assigned.
 */
using System;
using System.Reflection;

namespace NetHelpers
{
    public static class CopyFromHelper<T> where T : class
    {
        public static T TypedMemberwiseClone(object obj)
        {
            return (T)MemberwiseClone(obj);
        }

        public static object MemberwiseClone(object obj)
        {
            if (obj == null) return null;
            var t = obj.GetType();
            // MemberwiseClone is protected on Object, so it is found with NonPublic | Instance and
            // called by reflection; the result is a shallow copy that shares the referenced
            // objects.
            var mi = t.GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);
            return mi != null ? mi.Invoke(obj, null) : null;
        }

        public static void CopyFrom(T sourceItem, T dstItem)
        {
            if ((sourceItem == null) || (dstItem == null))
            {
                throw new ArgumentNullException();
            }

            var c_type = typeof(T);
            foreach (var c_prop in c_type.GetProperties())
            {
                var type_prop = c_prop.PropertyType;
                var c_attr = c_prop.GetCustomAttribute(typeof (CopyFromAttribute)) as CopyFromAttribute;
                // For example, an unmarked int or string property is copied, an unmarked List<int>
                // property is skipped, and a property marked Clone is copied whatever its type.
                if (((c_attr == null) && (type_prop.IsValueType || type_prop == typeof (string))) || ((c_attr != null) && (c_attr.CopyMethod != CopyFromMethods.DoNotCopy)))
                {
                    var property_name = c_prop.Name;
                    var source_val = c_prop.GetValue(sourceItem);
                    var dst_val = c_prop.GetValue(dstItem);
                    // Equal values are left alone, so no setter is called when nothing would
                    // change.
                    if (!Equals(source_val, dst_val))
                    {
                        PropertyInfo pi = null;
                        // When T's property has no public setter, the runtime type of dstItem is
                        // asked for a property of the same name that has one; if neither exists,
                        // the property is skipped.
                        if (c_prop.GetSetMethod() != null)
                        {
                            pi = c_prop;
                        }
                        else
                        {
                            var pi_dst = dstItem.GetType().GetProperty(property_name);
                            if (pi_dst != null)
                            {
                                pi = pi_dst.GetSetMethod() != null ? pi_dst : null;
                            }
                        }
                        if (pi != null)
                        {
                            if ((c_attr != null) && (c_attr.CopyMethod == CopyFromMethods.Clone))
                            {
                                if (source_val != null)
                                {
                                    // A value's own ICloneable.Clone is preferred, and a shallow
                                    // MemberwiseClone is used otherwise.
                                    if (source_val is ICloneable)
                                    {
                                        source_val = ((ICloneable) source_val).Clone();
                                    }
                                    else
                                    {
                                        source_val = MemberwiseClone(source_val);
                                    }
                                }
                            }
                            // The value read from sourceItem is written into dstItem, and the
                            // Clone option applies to the value taken from sourceItem.
                            pi.SetValue(dstItem, source_val, null);
                        }
                    }
                }
            }
        }
    }
}
