/*
 * Reports whether a property carries NonSerializedAttribute: true when the attribute lookup finds
 * one, false otherwise.
 */
using System;
using System.Reflection;

namespace ControlSettings.Helpers
{
    public class SerializeAttributeHelper
    {
        public static bool IsNonSerialized(PropertyInfo pi)
        {
            if ((NonSerializedAttribute)Attribute.GetCustomAttribute(pi, typeof(NonSerializedAttribute)) == null)
            {
                return false;
            }
            return true;
        }
    }
}
