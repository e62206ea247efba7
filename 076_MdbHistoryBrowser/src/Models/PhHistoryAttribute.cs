/*
 * Represents an Attributes-kind history entry whose raw value is a PH_HISTORY_ACTION code,
 * displayed as that action's description. It can carry one AttributeItem, which
 * CreatePhAttributeTree uses to group entries by attribute.
 */
using System;
using Solrovan;
using MdbHistoryBrowser.Properties;
using Solrovan.Helpers;

namespace MdbHistoryBrowser.Models
{
    public class PhHistoryAttribute : PhHistoryItem
    {
        private AttributeItem _attributeItem;

        public PhHistoryAttribute(string sysName, object sysValue)
            : base(PhHistoryType.Attributes, sysName, sysValue)
        {
        }

        public override object Value
        {
            get 
            {
                // With a null SystemValue, the getter returns null and caches nothing, so a value
                // set later is still converted.
                if (_value == null)
                {
                    if (SystemValue == null)
                    {
                        return null;
                    }
                    
                    var e = TryGetEnum<PH_HISTORY_ACTION>();
                    _value = HistoryActionDescription[e];
                }

                return _value;
            }

            // Setting null here makes the getter convert SystemValue again on the next read.
            internal set { _value = value;}
        }

        public AttributeItem AttributeItem
        {
            get
            {
                return _attributeItem;
            }
            set
            {
                // Set-once: a second, different item throws. That includes null once an item is
                // set, since the comparison is by reference. Assigning the same instance again is
                // allowed.
                if (_attributeItem != null && _attributeItem != value)
                {
                    throw new ArgumentException("Can not set value repeatedly");
                }
                _attributeItem = value;
            }
        }
    }

   
}
