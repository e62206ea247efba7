// Stand-in for the native host's schedule storage (with HostSchedule): a schedule block or media
// element as key=value pairs. A key that names a property of the item (string, number, enum or
// attribute value list) sets that property; any other key is a value of the item's container.
// A number property also takes a time, h:mm:ss[.fff], as milliseconds; an enum takes a member
// name or a number, and so does a block's Type (a BlockType); an attribute value list takes names
// separated by ';'.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Solrovan;

namespace Host
{
    public static class ScheduleItemValues
    {
        private static readonly ConcurrentDictionary<Type, object> Defaults = new ConcurrentDictionary<Type, object>();

        private static IEnumerable<PropertyInfo> Properties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0
                    && (p.PropertyType == typeof(string) || p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(List<AttributeValue>)));
        }

        /// <summary>
        /// The properties that differ from a new item's, then the container's values.
        /// </summary>
        public static List<KeyValuePair<string, object>> Pairs(ValueNode item)
        {
            var fresh = Defaults.GetOrAdd(item.GetType(), Activator.CreateInstance);
            var pairs = new List<KeyValuePair<string, object>>();
            foreach (var p in Properties(item.GetType()))
            {
                var value = p.GetValue(item);
                if (value is List<AttributeValue> list)
                    value = list.Count == 0 ? null : string.Join(";", list.Select(v => v.Name));
                if (value != null && !value.Equals(p.GetValue(fresh)))
                    pairs.Add(new KeyValuePair<string, object>(p.Name, value));
            }
            foreach (IValue v in item.Values)
                pairs.Add(new KeyValuePair<string, object>(v.Name, v.Value));
            return pairs;
        }

        public static void Set(ValueNode item, string key, object value)
        {
            var p = Properties(item.GetType()).FirstOrDefault(x => x.Name == key);
            if (p == null)
            {
                item.SetValue(key, value);
                return;
            }
            var type = p.PropertyType;
            var text = Convert.ToString(value, CultureInfo.InvariantCulture);
            if (type == typeof(List<AttributeValue>))
                value = text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(n => new AttributeValue(n)).ToList();
            else if (item is HostScheduleBlock && p.Name == "Type" && value is string && !text.All(c => char.IsDigit(c) || c == '-'))
                value = (int)Enum.Parse(typeof(Solrovan.AirSchedule.BlockType), text, true);
            else if (type.IsEnum)
                value = value is string ? Enum.Parse(type, text, true) : Enum.ToObject(type, value);
            else if (type != typeof(string) && type != typeof(bool) && text.Contains(":"))
                value = Convert.ChangeType(TimeSpan.Parse(text, CultureInfo.InvariantCulture).TotalMilliseconds, type, CultureInfo.InvariantCulture);
            else
                value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            p.SetValue(item, value);
        }

        /// <summary>
        /// Sets the item from "key=value" words.
        /// </summary>
        public static void Read(ValueNode item, IEnumerable<string> words)
        {
            foreach (var word in words)
            {
                int eq = word.IndexOf('=');
                if (eq <= 0)
                    throw new FormatException("expected key=value: " + word);
                Set(item, word.Substring(0, eq), word.Substring(eq + 1));
            }
        }

        /// <summary>
        /// The item as a line: the keyword, then key=value words ("..." where a value has blanks).
        /// </summary>
        public static string Line(string keyword, ValueNode item)
        {
            var words = new List<string> { keyword };
            foreach (var pair in Pairs(item))
            {
                var text = pair.Value is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : Convert.ToString(pair.Value);
                words.Add(pair.Key + "=" + (text.Length == 0 || text.Any(char.IsWhiteSpace) ? "\"" + text + "\"" : text));
            }
            return string.Join(" ", words);
        }

        /// <summary>
        /// Writes the pairs as values of dst.
        /// </summary>
        public static void SaveTo(ValueNode item, IValueContainer dst)
        {
            foreach (var pair in Pairs(item))
                dst.SetValue(pair.Key, pair.Value);
        }

        /// <summary>
        /// A new item of the same type with the same pairs.
        /// </summary>
        public static T Copy<T>(T item) where T : ValueNode
        {
            var copy = (T)Activator.CreateInstance(item.GetType());
            foreach (var pair in Pairs(item))
                Set(copy, pair.Key, pair.Value);
            return copy;
        }
    }
}
