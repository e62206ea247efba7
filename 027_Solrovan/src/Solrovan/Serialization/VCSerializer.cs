/*
 * Stores objects in an IValueContainer in one of two forms. Types that implement IVCSerializable
 * write themselves, and their full type name is saved under "__type". All other objects are
 * written as DataContractSerializer XML in the single value "_dcsx". Deserialize chooses by the
 * requested type: it builds IVCDeserializable types through their parameterless constructor and
 * parses "_dcsx" for the rest. Every DataContractSerializer here receives the shared KnownTypes
 * list.
 */
namespace Solrovan.Serialization
{
    using TORBEVIA.Core;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml;

    public class VCSerializer
    {
        private List<Type> _KnownTypes = new List<Type>();

        public void AddKnownType(Type type)
        {
            if (!this.KnownTypes.Contains(type))
            {
                this.KnownTypes.Add(type);
            }
        }

        public void AddKnownTypes(IEnumerable<Type> types)
        {
            // Appends the types as given, without the duplicate check that AddKnownType does.
            this.KnownTypes.AddRange(types);
        }

        public T Deserialize<T>(IValueContainer cont) where T: class
        {
            return (this.Deserialize(cont, typeof(T)) as T);
        }

        public object Deserialize(IValueContainer cont, Type type)
        {
            if (typeof(IVCDeserializable).IsAssignableFrom(type))
            {
                IVCDeserializable deserializable = (IVCDeserializable) Activator.CreateInstance(type);
                deserializable.LoadFrom(cont);
                return deserializable;
            }
            // With no stored XML the result is null rather than a new instance; a non-string value
            // makes the cast below throw.
            object xml = cont.GetValue("_dcsx");
            if (xml == null)
            {
                return null;
            }
            using (XmlReader reader = XmlReader.Create(new StringReader((string) xml)))
            {
                return new DataContractSerializer(type, this.KnownTypes).ReadObject(reader);
            }
        }

        public void Serialize(object obj, IValueContainer cont)
        {
            using (new DbgLock(obj, null, 0L))
            {
                IVCSerializable serializable = obj as IVCSerializable;
                if (serializable != null)
                {
                    serializable.SaveTo(cont, null);
                    cont.SetValue("__type", obj.GetType().FullName);
                }
                else
                {
                    StringBuilder output = new StringBuilder();
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.OmitXmlDeclaration = true;
                    settings.Indent = true;
                    // Line breaks inside text are written as character references, so they come
                    // back unchanged when the XML is read again.
                    settings.NewLineHandling = NewLineHandling.Entitize;
                    using (XmlWriter writer = XmlWriter.Create(output, settings))
                    {
                        DataContractSerializer serializer = new DataContractSerializer(obj.GetType(), this.KnownTypes);
                        serializer.WriteObject(writer, obj);
                    }
                    cont.SetValue("_dcsx", output.ToString());
                }
            }
        }

        /// <summary>
        /// Exposes the live list, so additions made through it apply to every later serialize and
        /// deserialize call.
        /// </summary>
        public List<Type> KnownTypes
        {
            get
            {
                return this._KnownTypes;
            }
        }
    }
}
