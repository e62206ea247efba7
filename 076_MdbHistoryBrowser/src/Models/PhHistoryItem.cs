/*
 * Serves as the abstract base for the three kinds of history entry. It holds the entry kind, a
 * required system name and a raw value. It resolves a display name from the resources, falling
 * back to the system name, and a display value that subclasses override. It also provides a shared
 * cache of action descriptions and TryGetEnum, which converts the raw value to an enum in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Solrovan;
using MdbHistoryBrowser.Properties;
using Solrovan.Helpers;

namespace MdbHistoryBrowser.Models
{
    public abstract class PhHistoryItem
    {
        public readonly PhHistoryType PhType;
        public readonly string SystemName;
        protected string _name;
        public object SystemValue;
        protected object _value;
        private static Dictionary<PH_HISTORY_ACTION, String> _historyActionDescription;
        
        protected PhHistoryItem(PhHistoryType phType, string sysName, object sysValue)
        {
            // The name is assigned inside the test, and a null or empty name is rejected before
            // SystemValue is set.
            if (string.IsNullOrEmpty(SystemName = sysName))
            { 
                throw new ArgumentNullException("MdbHistoryBrowser: header can not be group null or empty");
            }
            SystemValue = sysValue;
            PhType = phType;
        }

        /// <summary>
        /// Looks up a localized label using SystemName as the resource key. An attribute key such
        /// as "42" with no resource entry shows as "42". The result is cached.
        /// </summary>
        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(_name))
                {
                    _name = Resources.ResourceManager.GetString(SystemName);
                    if (string.IsNullOrEmpty(_name))
                    {
                        _name = SystemName;
                    }
                }

                return _name;
            }
        }

        public virtual object Value
        {
            get
            {
                if (_value == null)
                {
                    _value = SystemValue;
                }

                return _value;
            }

            internal set { _value = value; }
        }


        /// <summary>
        /// The dictionary is built once and maps every PH_HISTORY_ACTION value to its description
        /// text.
        /// </summary>
        internal static Dictionary<PH_HISTORY_ACTION, string> HistoryActionDescription
        {
            get
            {
                if (_historyActionDescription == null)
                {
                    _historyActionDescription =
                        Enum.GetValues(typeof(PH_HISTORY_ACTION))
                            .Cast<PH_HISTORY_ACTION>()
                            .ToDictionary(o => o, o => o.GetDescription());
                }

                return _historyActionDescription;
            }
        }

        /// <summary>
        /// Returns the value directly when it is already a T. A string is parsed as an int, which
        /// throws on non-numeric text. A value T does not define throws ArgumentException. The
        /// converted enum replaces SystemValue, so the next call takes the fast path.
        /// </summary>
        internal T TryGetEnum<T>() where T : struct
        {
            if (SystemValue == null)
            {
                throw new ArgumentNullException("MdbHistoryBrowser: SystemValue can not be group null");
            }
            
            var enumObj = SystemValue;
            if (enumObj is T)
            {
                return (T)enumObj;
            }
            if (enumObj is string)
            {
                enumObj = int.Parse((string)enumObj);
            }
            if (!Enum.IsDefined(typeof(T), enumObj))
            {
                throw new ArgumentException("MdbHistoryBrowser: SystemValue is undefined in type T");
            }
            var result = (T)Enum.ToObject(typeof(T), enumObj);
            SystemValue = result;
            return result;
        }

        /// <summary>
        /// A null display value yields an empty string.
        /// </summary>
        public override string ToString()
        {
            if (Value != null)
            {
                return Value.ToString(); 
            }
            return string.Empty;
        }

    }
}
