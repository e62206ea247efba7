/*
 * Builds a one-level text dump of an object: its type name, then each public instance property as
 * name = value, with enumerable properties listed item by item. Nested objects are not expanded
 * and are written with their own ToString.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace NetHelpers
{
    public class ObjectToStringExpander
    {
        public static string Expand(object obj)
        {
            if (obj == null)
            {
                return "null";
            }

            var result = new StringBuilder();
            // Holds object-typed property values already written in this call; a later property
            // whose value is equal by Equals to one of them is skipped entirely.
            var hs = new HashSet<object>();

            var t = obj.GetType();
            result.AppendFormat("{0}:\t", t.Name);
            foreach (var pi in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var name = pi.Name;
                var value = pi.GetValue(obj);
                var typeCode = System.Type.GetTypeCode(pi.PropertyType);
                if (value != null)
                {
                    if (typeCode == System.TypeCode.Object)
                    {
                        // предотвращение зацикливания
                        if (hs.Contains(value)) continue;
                        hs.Add(value);
                    }
                }
                // Strings have TypeCode.String, so they are written as plain values even though
                // they are IEnumerable, while arrays and lists get a header and then one [i] =
                // item entry per element.
                if ((typeCode == System.TypeCode.Object) && value is IEnumerable)
                {
                    result.AppendFormat(" :{0}\r\n", name);
                    var index = 0;
                    foreach (var item in (IEnumerable) value)
                    {
                        result.AppendFormat("[{0}] = {1}", index++, item);
                    }
                }
                else
                {
                    result.AppendFormat("{0} = {1}, ", name, value);
                }
            }
            var ret = result.ToString();
            result.Clear();
            hs.Clear();
            return ret;
        }
    }
}
