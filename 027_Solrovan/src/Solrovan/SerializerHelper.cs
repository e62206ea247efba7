/*
 * Converts objects to and from DataContractSerializer XML strings, and passes known types to the
 * serializer only when a list is given.
 */
namespace Solrovan
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml;

    public class SerializerHelper
    {
        /// <summary>
        /// Returns null if the deserialized object is not a T.
        /// </summary>
        public static T ObjectFromString<T>(string str, IEnumerable<Type> known_types) where T: class
        {
            return (ObjectFromString(str, typeof(T), known_types) as T);
        }

        public static object ObjectFromString(string str, Type t, IEnumerable<Type> known_types)
        {
            // A null or empty string yields a fresh instance from t's parameterless constructor
            // instead of a parse error.
            if (string.IsNullOrEmpty(str))
            {
                return Activator.CreateInstance(t);
            }
            using (XmlReader reader = XmlReader.Create(new StringReader(str)))
            {
                return ((known_types != null) ? new DataContractSerializer(t, known_types) : new DataContractSerializer(t)).ReadObject(reader);
            }
        }

        public static string ObjectToString<T>(T obj, IEnumerable<Type> known_types = null)
        {
            // typeof(T) is the declared root type, so an obj whose runtime type is a derived type
            // needs that type in known_types.
            return ObjectToString(obj, typeof(T), known_types);
        }

        public static string ObjectToString(object obj, Type t, IEnumerable<Type> known_types = null)
        {
            StringBuilder output = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            // No XML declaration is written, so the output begins directly with the indented root
            // element.
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(output, settings))
            {
                DataContractSerializer serializer = ((known_types != null) ? new DataContractSerializer(t, known_types) : new DataContractSerializer(t));
                serializer.WriteObject(writer, obj);
            }
            return output.ToString();
        }
    }
}
