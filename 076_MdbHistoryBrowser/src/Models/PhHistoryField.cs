/*
 * Represents a Fields-kind history entry, copied from the shared PH_HISTORY columns. It converts
 * its raw value for display on first read: OP_Code becomes an action description, ModifyDate
 * becomes text, and anything else is shown as is.
 */
using Solrovan;

namespace MdbHistoryBrowser.Models
{
    public class PhHistoryField : PhHistoryItem
    {
       
        public PhHistoryField(string sysName, object sysValue)
            : base(PhHistoryType.Fields, sysName, sysValue)
        {
            
        }

        public override object Value
        {
            // Only the getter is overridden. The inherited internal setter still writes _value,
            // and this getter then returns it unchanged.
            get 
            {
                if (_value != null)
                {
                    return _value;
                }

                switch (SystemName)
                {
                    case PH_HISTORY.OP_CodeProp:
                        var e = TryGetEnum<PH_HISTORY_ACTION>();
                        // TryGetEnum also stores the enum back into SystemValue, so later
                        // comparisons skip parsing.
                        _value = HistoryActionDescription[e];
                        break;
                    case PH_HISTORY.ModifyDateProp:
                        _value = SystemValue.ToString();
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
