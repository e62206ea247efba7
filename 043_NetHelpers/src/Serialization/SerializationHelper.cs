/*
 * Converts objects to and from XML strings with DataContractSerializer, accepting an optional list
 * of extra known types, where null means none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace NetHelpers.Serialization
{
    public static class SerializationHelper
    {
        /// <summary>
        /// Сериализуем объект в строку
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="known_types"></param>
        /// <returns></returns>
        public static string SerializeDataContractToString(object obj, IEnumerable<Type> known_types = null)
        {
            // The serializer is built for the runtime type of obj, so obj must not be null. The
            // same type should be passed to DeserializeDataContractFromString.
            var ser = new DataContractSerializer(obj.GetType(), known_types??Enumerable.Empty<Type>());
            var sb = new StringBuilder();
            var stWr = new StringWriter(sb);
            var setting = new XmlWriterSettings();
            // Drops namespace declarations that repeat ones already in scope.
            setting.NamespaceHandling = NamespaceHandling.OmitDuplicates;
            // Disposing the XmlWriter flushes its output into sb, so sb is read only after the
            // using block.
            using (var xmlWr = XmlWriter.Create(stWr, setting))
            {
                ser.WriteObject(xmlWr, obj);
            }

            return sb.ToString();
        }


        public static object DeserializeDataContractFromString(Type type, string serialized, IEnumerable<Type> known_types = null)
        {
            var ser = new DataContractSerializer(type, known_types ?? Enumerable.Empty<Type>());

            using (var sr = new StringReader(serialized))
            using (var reader = XmlReader.Create(sr))
            {
                return ser.ReadObject(reader);
            }
        }
    }
}
