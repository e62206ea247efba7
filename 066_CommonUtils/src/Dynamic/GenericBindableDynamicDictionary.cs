using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;

namespace CommonUtils.Dynamic
{
    /// <summary>
    /// A dictionary by string key whose entries a view binds to as members (Buttons.Host); a
    /// changed entry is announced under its key.
    /// </summary>
    public class GenericBindableDynamicDictionary<T> : DynamicObject, INotifyPropertyChanged
    {
        private readonly Dictionary<string, T> _items = new Dictionary<string, T>();

        public GenericBindableDynamicDictionary()
        {
        }

        /// <summary>
        /// Starts with the given entries (none where null).
        /// </summary>
        public GenericBindableDynamicDictionary(IDictionary<string, T> items)
        {
            if (items != null)
                foreach (var pair in items)
                    _items[pair.Key] = pair.Value;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public T this[string key]
        {
            get => _items[key];
            set
            {
                _items[key] = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(key));
            }
        }

        public void AddPair(string key, T value)
        {
            this[key] = value;
        }

        public bool ContainsKey(string key)
        {
            return key != null && _items.ContainsKey(key);
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            T value;
            var found = _items.TryGetValue(binder.Name, out value);
            result = value;
            return found;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            this[binder.Name] = (T)value;
            return true;
        }

        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return _items.Keys;
        }
    }
}
