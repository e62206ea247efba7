/*
 * Database attribute that also carries a media type, parsed from the numeric type id's decimal
 * text by Enum.Parse.
 */
using Solrovan;
using System;

namespace MdbImportFromFileExtender.Model
{
    public class AttributeWithType : Solrovan.Attribute
    {
        public MediaType MType { get; private set; }
        public AttributeWithType(uint id, int idType) : base(id)
        {
			object type = Enum.Parse(typeof(MediaType), idType.ToString());
			if (type != null)
                this.MType = (MediaType)type;
        }
    }
}
