// Stand-in for the media database attributes of an aired item (with HostMediaElem): a day file
// gives them as free values of the element, e.g. Creator="A. Author" or OnAir=start; an attribute
// that the element does not hold reads as the values of the value of that name (names separated
// by ';').
using System;
using System.Collections.Generic;
using System.Linq;
using Solrovan;

namespace Host
{
    public static class HostAttributeValues
    {
        public static List<AttributeValue> FromValue(ValueNode item, string name)
        {
            var value = item.GetValue(name);
            if (value == null)
                return null;
            return Convert.ToString(value).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(n => new AttributeValue(n)).ToList();
        }
    }
}
