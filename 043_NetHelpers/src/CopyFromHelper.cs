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
            var mi = t.GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);
            return mi != null ? mi.Invoke(obj, null) : null;
        }

        /// <summary>
        /// Copies only value-typed and string properties, plus those marked CopyFrom with a method
        /// other than DoNotCopy. Properties whose values are already equal are skipped.
        /// </summary>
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
                if (((c_attr == null) && (type_prop.IsValueType || type_prop == typeof (string))) || ((c_attr != null) && (c_attr.CopyMethod != CopyFromMethods.DoNotCopy)))
                {
                    var property_name = c_prop.Name;
                    var source_val = c_prop.GetValue(sourceItem);
                    var dst_val = c_prop.GetValue(dstItem);
                    if (!Equals(source_val, dst_val))
                    {
                        PropertyInfo pi = null;
                        if (c_prop.GetSetMethod() != null)
                        {
                            pi = c_prop;
                        }
                        else
                        {
                            var pi_dst = sourceItem.GetType().GetProperty(property_name);
                            if (pi_dst != null)
                            {
                                pi = pi_dst.GetSetMethod() != null ? pi_dst : null;
                            }
                        }
                        if (pi != null)
                        {
                            if ((c_attr != null) && (c_attr.CopyMethod == CopyFromMethods.Clone))
                            {
                                if (dst_val != null)
                                {
                                    if (dst_val is ICloneable)
                                    {
                                        dst_val = ((ICloneable) dst_val).Clone();
                                    }
                                    else
                                    {
                                        dst_val = MemberwiseClone(dst_val);
                                    }
                                }
                            }
                            // The value read from dstItem is written into sourceItem, and the
                            // Clone option applies to the value taken from dstItem.
                            pi.SetValue(sourceItem, dst_val, null);
                        }
                    }
                }
            }
        }
    }
}
