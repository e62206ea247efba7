using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// One value of a spot attribute (a row of ATTRIB_VALS), with its colour as an RGB integer.
    /// </summary>
    public class PhonogramAttributeValue : BusinessEntity
    {
        public PhonogramAttributeValue(int id, PhonogramAttribute attribute)
            : base(id)
        {
            Attribute = attribute;
        }

        public PhonogramAttribute Attribute { get; private set; }

        public string Text { get; set; }

        public int Color { get; set; }
    }
}
