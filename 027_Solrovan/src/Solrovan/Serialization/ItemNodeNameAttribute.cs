/*
 * Carries a name that VCSerializer2.GetItemNodeName returns for a collection property's elements
 * in place of the element type's name.
 */
namespace Solrovan.Serialization
{
    using System;

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ItemNodeNameAttribute : Attribute
    {
        public ItemNodeNameAttribute(string name)
        {
            this.NodeName = name;
        }

        public string NodeName { get; private set; }
    }
}
