using System;
using System.Collections.Generic;
using Solrovan;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// A spot attribute (a row of attribs) with the values spots take from it.
    /// </summary>
    public class PhonogramAttribute : BusinessEntity
    {
        public PhonogramAttribute(int id)
            : base(id)
        {
            Values = new List<PhonogramAttributeValue>();
        }

        public string Name { get; set; }

        public MediaType AttributeType { get; set; }

        public List<PhonogramAttributeValue> Values { get; private set; }
    }
}
