/*
 * Represents a Properties-kind history entry, made from a row's Name and Value. The entry named
 * "Type" is displayed as the description of its MediaType value. Every other entry shows its raw
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solrovan.Helpers;
using Solrovan;

namespace MdbHistoryBrowser.Models
{
    public class PhHistoryProperties : PhHistoryItem
    {
        private static Dictionary<MediaType, string> _mediaTypesDescription;

        public PhHistoryProperties(string sysName, object sysValue)
            : base(PhHistoryType.Properties, sysName, sysValue)
        {
            
        }

        private static Dictionary<MediaType, string> MediaTypesDescription
        {
            get
            {
                if (_mediaTypesDescription == null)
                {
                    // Distinct removes repeated values that Enum.GetValues returns for names
                    // sharing one value. Without it, ToDictionary would reject those duplicate
                    // keys.
                    _mediaTypesDescription =
                        Enum.GetValues(typeof(Solrovan.MediaType))
                            .Cast<MediaType>().Distinct()
                            .ToDictionary(o => o, o => o.GetDescription());
                }

                return _mediaTypesDescription;
            }
        }

        public override object Value
        {
            get
            {
                if (_value != null)
                {
                    return _value;
                }

                switch (SystemName)
                {
                    case PH_HISTORY_GROUP.TypeProperty:
                        // TryGetEnum parses the stored text to an int, checks that MediaType
                        // defines it, and keeps the enum in SystemValue.
                        var e = TryGetEnum<MediaType>();
                        _value = MediaTypesDescription[e];
                        break;
                    default:
                        _value = SystemValue;
                        break;
                }

                return _value;
            }
        }

     
    }
}
