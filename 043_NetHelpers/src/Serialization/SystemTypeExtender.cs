/*
 * Tells whether a type belongs to a fixed set of types treated as primitive for data contract
 * serialization.
 */
using System;
using System.Collections.Generic;

namespace NetHelpers.Serialization
{
    public static class SystemTypeExtender
    {
        static HashSet<Type> _primitiveTypes = new HashSet<Type>
        {
            typeof(Byte),
            typeof(SByte),
            typeof(Int16),
            typeof(Int32),
            typeof(Int64),
            typeof(UInt16),
            typeof(UInt32),
            typeof(UInt64),
            typeof(Single),
            typeof(Double),
            typeof(Boolean),
            typeof(Char),
            typeof(Decimal),
            typeof(String),
            typeof(DateTime),
            typeof(DateTimeOffset),
            typeof(TimeSpan),
            typeof(Guid),
            typeof(Uri),
            typeof(System.Xml.XmlQualifiedName),
            typeof(Byte[]),
        };

        /// <summary>
        /// Only exact matches count, so nullable forms such as int?, enums, and arrays other than
        /// byte[] return false.
        /// </summary>
        public static bool IsDataContractSerialized(this Type x)
        {
                return _primitiveTypes.Contains(x);
        }
    }
}
