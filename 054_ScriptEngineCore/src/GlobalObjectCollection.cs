/*
 * Observable list of script inputs with shortcuts to add by type and name and to look one up by
 * name; its order is the compiled method's parameter order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace ScriptEngineCore
{
    public class GlobalObjectCollection: ObservableCollection<ObjectInfo>
    {
        public void Add(Type type, string name, object value)
        {
            var o = new ObjectInfo()
            {
                Type = type,
                Name = name,
                Value = value
            };

            Add(o);
        }

        public void Add(Type type, string name)
        {
            Add(type, name, null);
        }

        public void AddRange(IEnumerable<ObjectInfo> objects)
        {
            foreach (var o in objects)
                Add(o);
        }

        public ObjectInfo this[string name]
        {
            get
            {
                // Case-sensitive match; duplicates are allowed, the first wins, and null means
                // none.
                return this.FirstOrDefault(o => string.Compare(o.Name, name, false) == 0);
            }
        }
    }
}
