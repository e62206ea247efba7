// Stand-in for the native host's value container (settings nodes and event bodies): a tree of
// named values and child nodes, kept in memory and written to XML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Solrovan;

namespace Host
{
    public class ValueNode : IValueContainerXmlSerialize, IValueContainerEditable
    {
        private readonly object _sync;
        private readonly List<KeyValuePair<string, object>> _values = new List<KeyValuePair<string, object>>();
        private readonly List<ValueNode> _nodes = new List<ValueNode>();

        public ValueNode(string name) : this(name, null) { }

        private ValueNode(string name, object sync)
        {
            ContainerName = name;
            _sync = sync ?? new object();
        }

        public string ContainerName { get; private set; }

        public event Action Changed;

        private void OnChanged()
        {
            Changed?.Invoke();
        }

        /// <summary>
        /// "a\b" is value b of child node a; a null value removes it.
        /// </summary>
        public void SetValue(string path, object value)
        {
            string name;
            var node = Walk(path, true, out name);
            lock (_sync)
            {
                node._values.RemoveAll(v => v.Key == name);
                if (value != null)
                    node._values.Add(new KeyValuePair<string, object>(name, value));
            }
            OnChanged();
        }

        public object GetValue(string path)
        {
            string name;
            var node = Walk(path, false, out name);
            if (node == null)
                return null;
            lock (_sync)
                return node._values.Where(v => v.Key == name).Select(v => v.Value).FirstOrDefault();
        }

        /// <summary>
        /// Adds a new child node, as the host's containers do: a second node of the same name
        /// stands beside the first (lists are written this way). Nodes on the way to it are found
        /// or created.
        /// </summary>
        public IValueContainer CreateNode(string path, string name_for_user)
        {
            string name;
            var parent = Walk(path, true, out name);
            return parent.Add(name);
        }

        /// <summary>
        /// The node at path, created when missing.
        /// </summary>
        public IValueContainer Node(string path)
        {
            return FindNode(path) ?? CreateNode(path, "");
        }

        public IValueContainer FindNode(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            ValueNode node = this;
            foreach (var part in Split(path))
            {
                node = node.Child(part, false);
                if (node == null)
                    return null;
            }
            return node;
        }

        /// <summary>
        /// A snapshot of the values, as IValue items.
        /// </summary>
        public IEnumerable Values
        {
            get
            {
                lock (_sync)
                    return _values.Select(v => (IValue)new NamedValue(v.Key, v.Value)).ToList();
            }
        }

        /// <summary>
        /// Enumerates a snapshot of the child nodes.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            lock (_sync)
                return _nodes.ToList().GetEnumerator();
        }

        public void DeleteAllValues()
        {
            lock (_sync)
                _values.Clear();
            OnChanged();
        }

        public void DeleteAllNodes()
        {
            lock (_sync)
                _nodes.Clear();
            OnChanged();
        }

        public void DeleteNode(string name)
        {
            lock (_sync)
                _nodes.RemoveAll(n => n.ContainerName == name);
            OnChanged();
        }

        public void DeleteValue(string name)
        {
            SetValue(name, null);
        }

        public string SaveToXmlStr()
        {
            XElement xml;
            lock (_sync)
                xml = ToXml();
            // The host writes a container under its own name, as 031's presets ("<ActionList>")
            // expect; a name that is no XML name stays an attribute.
            try
            {
                xml.Name = System.Xml.XmlConvert.VerifyNCName(ContainerName);
                xml.Attribute("name").Remove();
            }
            catch (Exception)
            {
            }
            return xml.ToString();
        }

        public bool LoadFromXmlStr(string str)
        {
            XElement root;
            try
            {
                root = XElement.Parse(str);
            }
            catch (System.Xml.XmlException)
            {
                return false;
            }
            lock (_sync)
            {
                _values.Clear();
                _nodes.Clear();
                Load(root);
            }
            OnChanged();
            return true;
        }

        /// <summary>
        /// A deep copy of the tree with its own lock; the values themselves are shared.
        /// </summary>
        public ValueNode Copy()
        {
            var copy = new ValueNode(ContainerName);
            CopyInto(copy);
            return copy;
        }

        protected void CopyInto(ValueNode dst)
        {
            lock (_sync)
                CopyTo(dst);
        }

        private void CopyTo(ValueNode dst)
        {
            dst._values.AddRange(_values);
            foreach (var n in _nodes)
            {
                var child = new ValueNode(n.ContainerName, dst._sync) { Changed = dst.OnChanged };
                dst._nodes.Add(child);
                n.CopyTo(child);
            }
        }

        private XElement ToXml()
        {
            var el = new XElement("node", new XAttribute("name", ContainerName ?? ""));
            foreach (var v in _values)
                el.Add(new XElement("value", new XAttribute("name", v.Key), new XAttribute("type", TypeName(v.Value)), ValueText(v.Value)));
            foreach (var n in _nodes)
                el.Add(n.ToXml());
            return el;
        }

        private void Load(XElement el)
        {
            foreach (var v in el.Elements("value"))
                _values.Add(new KeyValuePair<string, object>((string)v.Attribute("name"), ParseValue((string)v.Attribute("type"), v.Value)));
            foreach (var n in el.Elements("node"))
            {
                var child = new ValueNode((string)n.Attribute("name"), _sync) { Changed = OnChanged };
                _nodes.Add(child);
                child.Load(n);
            }
        }

        private static readonly Type[] Kept = { typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(short), typeof(ushort), typeof(byte), typeof(bool), typeof(double), typeof(float), typeof(decimal), typeof(DateTime), typeof(TimeSpan), typeof(Guid) };

        private static string TypeName(object value)
        {
            if (value is byte[]) return "bytes";
            return Kept.Contains(value.GetType()) ? value.GetType().FullName : "string";
        }

        private static string ValueText(object value)
        {
            if (value is byte[] bytes) return Convert.ToBase64String(bytes);
            if (value is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }

        private static object ParseValue(string type, string text)
        {
            if (type == "bytes") return Convert.FromBase64String(text);
            var t = Kept.FirstOrDefault(k => k.FullName == type);
            if (t == null) return text;
            if (t == typeof(TimeSpan)) return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            if (t == typeof(Guid)) return Guid.Parse(text);
            return Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
        }

        private static string[] Split(string path)
        {
            return path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private ValueNode Walk(string path, bool create, out string name)
        {
            var parts = Split(path);
            name = parts.Length > 0 ? parts[parts.Length - 1] : path;
            ValueNode node = this;
            for (int i = 0; i < parts.Length - 1 && node != null; i++)
                node = node.Child(parts[i], create);
            return node;
        }

        private ValueNode Child(string name, bool create)
        {
            ValueNode child;
            lock (_sync)
                child = _nodes.FirstOrDefault(n => n.ContainerName == name);
            return child != null || !create ? child : Add(name);
        }

        private ValueNode Add(string name)
        {
            var child = new ValueNode(name, _sync) { Changed = OnChanged };
            lock (_sync)
                _nodes.Add(child);
            OnChanged();
            return child;
        }

        private class NamedValue : IValue
        {
            public NamedValue(string name, object value)
            {
                Name = name;
                Value = value;
            }

            public string Name { get; private set; }
            public object Value { get; private set; }
        }
    }
}
