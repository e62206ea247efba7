/*
 * Makes a generic dictionary XML-serializable. Each entry is written as an item element that holds
 * a key element and a value element, and XmlSerializers for the key and value types fill them.
 * When the value type is System.Type, each value is stored as its full type name and turned back
 * into a type on read. ReadXml and WriteXml must therefore keep exactly the same element layout.
 */
using System;
using System.Collections.Generic;

namespace Solrovan.Serialization
{
    [Serializable]
	[System.Xml.Serialization.XmlRoot("Dictionary")]
	public class SerDictionary<TKey, TValue> : Dictionary<TKey, TValue>, System.Xml.Serialization.IXmlSerializable {

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{

			System.Xml.Serialization.XmlSerializer keySerializer = new System.Xml.Serialization.XmlSerializer(typeof(TKey));
            System.Xml.Serialization.XmlSerializer valueSerializer = null;
            // Type values travel as strings, which matches what WriteXml writes for them.
            if (typeof(TValue) == typeof(Type))
                valueSerializer = new System.Xml.Serialization.XmlSerializer(typeof(string));
            else
                valueSerializer = new System.Xml.Serialization.XmlSerializer(typeof(TValue));

			// A self-closing dictionary element has no end tag, so after Read there is nothing
			// left to consume.
			bool wasEmpty = reader.IsEmptyElement;
			reader.Read();

			if (wasEmpty)
				return;


            // Each pass consumes one item: the item start, the key element, the value element and
            // then the item end.
            while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");

                TValue value;
                if (typeof(TValue) == typeof(Type))
                {
                    string typeName = (string)valueSerializer.Deserialize(reader);
                    // Type.GetType returns null for a name it cannot resolve, so such an entry is
                    // stored with a null value.
                    value = (TValue)(object)(typeName == null ? null : Type.GetType(typeName));
                }
                else
                    value = (TValue)valueSerializer.Deserialize(reader);

                if (reader.NodeType == System.Xml.XmlNodeType.EndElement)
                    reader.ReadEndElement();

                // Add throws on a duplicate key, so the read stops partway and the earlier entries
                // stay added.
                this.Add(key, value);

                if (reader.NodeType == System.Xml.XmlNodeType.EndElement)
                    reader.ReadEndElement();
                // MoveToContent skips whitespace so that the loop test sees the next item or the
                // closing element.
                reader.MoveToContent();

            }
            // Consumes the dictionary's own end element so that the caller's reader continues
            // after it.
            reader.ReadEndElement();

		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			System.Xml.Serialization.XmlSerializer keySerializer = new System.Xml.Serialization.XmlSerializer(typeof(TKey));
            System.Xml.Serialization.XmlSerializer valueSerializer = null;
            if (typeof(TValue) == typeof(Type))
                valueSerializer = new System.Xml.Serialization.XmlSerializer(typeof(string));
            else
                valueSerializer = new System.Xml.Serialization.XmlSerializer(typeof(TValue));

			// No root element is written here, because the outer serializer has already opened it,
			// matching the final ReadEndElement in ReadXml.
			foreach (TKey key in this.Keys) {

				writer.WriteStartElement("item");

				writer.WriteStartElement("key");
				keySerializer.Serialize(writer, key);
				writer.WriteEndElement();

				writer.WriteStartElement("value");
                TValue value = this[key];
                if (typeof(TValue) == typeof(Type))
                    valueSerializer.Serialize(writer, value == null ? null : ((Type)(object)value).FullName);
                else
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

				writer.WriteEndElement();
			}
		}

	}
}
