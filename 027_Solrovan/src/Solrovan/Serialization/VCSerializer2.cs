/*
 * Maps object graphs onto IValueContainer trees by reflecting over public properties.
 * GetPropertyType classifies each property: primitives and strings become values, other objects
 * become child nodes handled recursively, and List<> or array properties become a node with one
 * entry per element. Names come from NodeNameAttribute or from the property name. Types that
 * implement IVCSerializable or IVCDeserializable bypass the reflection and handle themselves, and
 * every other type must carry SerializableAttribute to take part.
 */
namespace Solrovan.Serialization
{
    using TORBEVIA.Core;
    using System;
    using System.Collections;
    using System.Linq;
    using System.Reflection;

    internal class VCSerializer2
    {
        /// <summary>
        /// Storage shape that GetPropertyType chooses for a property type or an element type.
        /// </summary>
        private enum PropTypes
        {
            Primitive,
            Object,
            Collection
        }
        
        public static void Serialize(object obj, IValueContainer cont)
        {
            using (new DbgLock(obj, null, 0L))
            {
                IVCSerializable serializable = obj as IVCSerializable;
                if (serializable != null)
                {
                    serializable.SaveTo(cont, null);
                }
                else
                {
                    Type type = obj.GetType();
                    // An object whose type fails IsSerializableObject writes nothing, and
                    // properties with null values are skipped, so those read back as defaults or
                    // null.
                    if (IsSerializableObject(type))
                    {
                        foreach (PropertyInfo info in type.GetProperties())
                        {
                            object propValue = info.GetValue(obj, null);
                            if ((propValue != null) && IsSerializableProperty(info))
                            {
                                IValueContainer node;
                                IValueContainer2 listNode;
                                string nodeName = GetNodeName(info);
                                switch (GetPropertyType(info.PropertyType))
                                {
                                    case PropTypes.Primitive:
                                        // The raw value is stored unchanged; conversion to the
                                        // property type happens on load, through
                                        // VCLoader.LoadTyped.
                                        cont.SetValue(nodeName, propValue);
                                        break;

                                    case PropTypes.Object:
                                        node = cont.CreateNode(nodeName, "");
                                        // The recursion applies the same rules to the child, so
                                        // its type needs SerializableAttribute too, or the created
                                        // node stays empty.
                                        Serialize(propValue, node);
                                        break;

                                    case PropTypes.Collection:
                                        // Collections need IValueContainer2 for AddNode and
                                        // AddValue; a plain node makes serialization throw.
                                        listNode = cont.CreateNode(nodeName, "") as IValueContainer2;
                                        if (listNode == null)
                                        {
                                            throw new DigiException("Serialization of collection requires implementation of IValueContainer2");
                                        }
                                        foreach (object item in propValue as IEnumerable)
                                        {
                                            // Null elements are skipped like null property values.
                                            if (item == null)
                                                continue;
                                            Type itemType = item.GetType();
                                            // An "item" node is added for every non-null element, even
                                            // primitives, which are then also stored as a separate
                                            // "item" value.
                                            IValueContainer itemNode = listNode.AddNode("item");
                                            switch (GetPropertyType(itemType))
                                            {
                                                case PropTypes.Primitive:
                                                    listNode.AddValue("item", item);
                                                    break;

                                                case PropTypes.Object:
                                                    Serialize(item, itemNode);
                                                    break;

                                                case PropTypes.Collection:
                                                    throw new DigiException("Serialization of nested collection not implemented");
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives a zero or null default: value types get a new instance (0, false and so on), and
        /// reference types get null. Used as the fallback when a primitive value is missing on
        /// load.
        /// </summary>
        public static object GetDefault(Type type)
        {
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            return null;
        }

        /// <summary>
        /// Element type of a List&lt;&gt; or an array; for example, List&lt;int&gt; gives int and
        /// string[] gives string. Any other type, including other generic collections, gives null,
        /// which GetPropertyType reads as not a collection.
        /// </summary>
        private static Type GetCollectionItemType(Type type)
        {
            if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)))
            {
                return type.GetGenericArguments()[0];
            }
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            return null;
        }

        /// <summary>
        /// Assigns every qualifying public property, even when its node or value is absent:
        /// primitives get GetDefault, and objects and collections get null. Existing property
        /// values are therefore overwritten, and each such property needs a public setter.
        /// </summary>
        public static void Deserialize(object obj, IValueContainer cont)
        {
            using (new DbgLock(obj, null, 0L))
            {
                IVCDeserializable deserializable = obj as IVCDeserializable;
                if (deserializable != null)
                {
                    deserializable.LoadFrom(cont);
                }
                else
                {
                    Type type = obj.GetType();
                    if (!IsSerializableObject(type))
                    {
                        // Serialize silently writes nothing for an unsupported type, but loading
                        // one is an error.
                        throw new DigiException("Tying to deserialize unserializable class");
                    }
                    foreach (PropertyInfo info in type.GetProperties())
                    {
                        if (IsSerializableProperty(info))
                        {
                            string nodeName = GetNodeName(info);
                            switch (GetPropertyType(info.PropertyType))
                            {
                                case PropTypes.Primitive:
                                    // LoadTyped converts the stored value to the property type;
                                    // for example, a missing int property becomes 0.
                                    info.SetValue(obj, D3API.Common.ValueContainer.VCLoader.LoadTyped(info.PropertyType, cont, nodeName, GetDefault(info.PropertyType)), null);
                                    break;

                                case PropTypes.Object:
                                    {
                                        IValueContainer objectNode = cont.FindNode(nodeName);
                                        if (objectNode == null)
                                        {
                                            info.SetValue(obj, null, null);
                                        }
                                        else
                                        {
                                            // Nested objects and collection elements are created
                                            // with Activator.CreateInstance, so their types need a
                                            // public parameterless constructor.
                                            object data = Activator.CreateInstance(info.PropertyType);
                                            Deserialize(data, objectNode);
                                            info.SetValue(obj, data, null);
                                        }
                                    }
                                    break;

                                case PropTypes.Collection:
                                    {
                                        IValueContainer listNode = cont.FindNode(nodeName);
                                        if (listNode == null)
                                        {
                                            info.SetValue(obj, null, null);
                                        }
                                        else
                                        {
                                            // The property's own type is instantiated, filled
                                            // through IList and then assigned, replacing any
                                            // collection the object already held.
                                            IList list = Activator.CreateInstance(info.PropertyType) as IList;
                                            Type collectionItemType = GetCollectionItemType(info.PropertyType);
                                            GetItemNodeName(info, collectionItemType);
                                            // Primitives are read from the "item" values that
                                            // Serialize stores beside the nodes. Otherwise every child
                                            // node becomes an element and is loaded as an object.
                                            if (GetPropertyType(collectionItemType) == PropTypes.Primitive)
                                            {
                                                // Each "item" value is converted with
                                                // Convert.ChangeType; for example, a stored long 5
                                                // becomes an int element for List<int>.
                                                foreach (IValue value in listNode.Values)
                                                    if (value.Name == "item")
                                                        list.Add(Convert.ChangeType(value.Value, collectionItemType));
                                            }
                                            else
                                            foreach (IValueContainer itemNode in (IEnumerable)listNode)
                                            {
                                                object item = Activator.CreateInstance(collectionItemType);
                                                Deserialize(item, itemNode);
                                                list.Add(item);
                                            }
                                            info.SetValue(obj, list, null);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// NodeNameAttribute does not allow multiple uses, so SingleOrDefault finds at most one and
        /// returns it or null.
        /// </summary>
        private static string GetNodeName(PropertyInfo fi)
        {
            NodeNameAttribute attribute = fi.GetCustomAttributes(typeof(NodeNameAttribute), false).SingleOrDefault() as NodeNameAttribute;
            if (attribute != null)
            {
                return attribute.NodeName;
            }
            return fi.Name;
        }

        /// <summary>
        /// Element name from ItemNodeNameAttribute, otherwise the element type's name, e.g. "Foo"
        /// for List&lt;Foo&gt;.
        /// </summary>
        private static string GetItemNodeName(PropertyInfo fi, Type item_type)
        {
            ItemNodeNameAttribute attribute = fi.GetCustomAttributes(typeof(ItemNodeNameAttribute), false).SingleOrDefault() as ItemNodeNameAttribute;
            if (attribute != null)
            {
                return attribute.NodeName;
            }
            return item_type.Name;
        }

        /// <summary>
        /// Classifies by type alone: int and string are Primitive, List&lt;Foo&gt; and Foo[] are
        /// Collection, and everything else is Object, including decimal, DateTime and enums, which
        /// are not IsPrimitive.
        /// </summary>
        private static PropTypes GetPropertyType(Type type)
        {
            if (type.IsPrimitive || (type == typeof(string)))
            {
                return PropTypes.Primitive;
            }
            if (GetCollectionItemType(type) != null)
            {
                return PropTypes.Collection;
            }
            return PropTypes.Object;
        }

        /// <summary>
        /// The attribute is looked up without inheritance, so a subclass of a [Serializable] type
        /// must carry the attribute itself; string passes because it is marked, and primitives pass
        /// directly.
        /// </summary>
        private static bool IsSerializableObject(Type type)
        {
            if (type.IsPrimitive)
            {
                return true;
            }
            return (type.GetCustomAttributes(typeof(SerializableAttribute), false).SingleOrDefault() is SerializableAttribute);
        }

        /// <summary>
        /// A property qualifies only when it has no NonSerializedAttribute and its declared type
        /// passes IsSerializableObject; the runtime type of its value is not consulted.
        /// </summary>
        private static bool IsSerializableProperty(PropertyInfo fi)
        {
            if (!(fi.GetCustomAttributes(typeof(NonSerializedAttribute), false).SingleOrDefault() is NonSerializedAttribute))
            {
                return IsSerializableObject(fi.PropertyType);
            }
            return false;
        }
    }
}
