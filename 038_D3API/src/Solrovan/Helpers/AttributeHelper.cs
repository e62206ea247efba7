/*
 * Reads custom attributes of a type through reflection. SingleAttribute returns the first
 * attribute of a given class, and SingleValue reads a named property from that attribute.
 */
using System;

namespace Solrovan.Helpers
{
    using System.Reflection;

    public class AttributeHelper
    {
        /// <summary>
        /// Helper to extract attribut and, optionlly, it's property
        /// </summary>
        /// <typeparam name="AT">Attribute type</typeparam>
        /// <param name="src">Attribute source</param>
        /// <returns>Attribute object or null</returns>
        public static AT SingleAttribute<AT>(Type src, bool inherit) where AT : System.Attribute
        {
            object[] attributes = src.GetCustomAttributes(typeof(AT), inherit);
            // No match gives default(AT), which is null because AT is a class. When there are
            // several matches, only the first one from reflection is used.
            if (attributes == null || attributes.Length < 1)
                return default(AT);
            return attributes[0] as AT;
        }

        public static VT SingleValue<AT, VT>(Type src, string prop_name, bool inherit) where AT : System.Attribute where VT : class
        {
            AT attr = SingleAttribute<AT>(src, inherit);
            if (attr == null)
                return default(VT);
            // The property is looked up on the attribute's runtime type, so a subclass property
            // also works. A missing property, or a value that is not a VT, gives null.
            PropertyInfo pi = attr.GetType().GetProperty(prop_name);
            if (pi == null)
                return default(VT);
            else
                return pi.GetValue(attr, null) as VT;
        }
    }
}
