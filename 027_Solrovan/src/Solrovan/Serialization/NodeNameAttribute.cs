/*
 * Renames the container node or value that VCSerializer2 stores a property under; without it, the
 * property name is used.
 */
namespace Solrovan.Serialization
{
    using System;

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class NodeNameAttribute : Attribute
    {
        public NodeNameAttribute(string name)
        {
            this.NodeName = name;
        }

        public string NodeName { get; private set; }
    }
}
