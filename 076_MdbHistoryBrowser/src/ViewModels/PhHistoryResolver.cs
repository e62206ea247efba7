using System;
using System.Runtime.Serialization;
using System.Xml;

namespace MdbHistoryBrowser.ViewModels
{
    /// <summary>
    /// Names the types of a saved filter tree that the serializer does not know from the tree's
    /// contracts (the enum in a filter's Mark, the value in ExtendedParams, a filter class) by
    /// their full name and assembly, and finds them again by those names when the tree is loaded.
    /// </summary>
    internal class PhHistoryResolver : DataContractResolver
    {
        public override bool TryResolveType(Type type, Type declaredType, DataContractResolver knownTypeResolver,
                                            out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
        {
            if (knownTypeResolver.TryResolveType(type, declaredType, null, out typeName, out typeNamespace))
                return true;

            var dictionary = new XmlDictionary();
            typeName = dictionary.Add(type.FullName);
            typeNamespace = dictionary.Add(type.Assembly.GetName().Name);
            return true;
        }

        public override Type ResolveName(string typeName, string typeNamespace, Type declaredType,
                                         DataContractResolver knownTypeResolver)
        {
            return knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null)
                   ?? Type.GetType(typeName + ", " + typeNamespace);
        }
    }
}
