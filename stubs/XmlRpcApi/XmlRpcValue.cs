// Stand-in for the XML-RPC client library XmlRpcApi that 004's Skylark driver uses (not in the
// tree, not served): a value of an XML-RPC call (nil, int, string, array or struct), only as the
// callers build and read it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace XmlRpcApi
{
    public class XmlRpcValue
    {
        private object _scalar;
        private List<XmlRpcValue> _array;
        private List<KeyValuePair<string, XmlRpcValue>> _struct;

        /// <summary>
        /// A value with nothing in it: as call parameters it means no parameters.
        /// </summary>
        public XmlRpcValue()
        {
        }

        public XmlRpcValue(string value)
        {
            _scalar = value;
        }

        public XmlRpcValue(int value)
        {
            _scalar = value;
        }

        public bool IsArray => _array != null;

        /// <summary>
        /// Makes this value an array of the given size; AddValue fills its places.
        /// </summary>
        public void SetSize(int size)
        {
            _array = Enumerable.Range(0, size).Select(i => new XmlRpcValue()).ToList();
        }

        public void AddValue(int index, XmlRpcValue value)
        {
            if (_array == null)
                _array = new List<XmlRpcValue>();
            while (_array.Count <= index)
                _array.Add(new XmlRpcValue());
            _array[index] = value;
        }

        public void AddValue(int index, int value)
        {
            AddValue(index, new XmlRpcValue(value));
        }

        /// <summary>
        /// Adds a member: the value becomes a struct.
        /// </summary>
        public void AddParam(string name, string value)
        {
            AddMember(name, new XmlRpcValue(value));
        }

        public void AddParam(string name, int value)
        {
            AddMember(name, new XmlRpcValue(value));
        }

        private void AddMember(string name, XmlRpcValue value)
        {
            if (_struct == null)
                _struct = new List<KeyValuePair<string, XmlRpcValue>>();
            _struct.Add(new KeyValuePair<string, XmlRpcValue>(name, value));
        }

        /// <summary>
        /// The value as an integer (an int, a boolean or a number in a string); 0 otherwise.
        /// </summary>
        public int GetResultAsInt()
        {
            if (_scalar is int)
                return (int)_scalar;
            if (_scalar is bool)
                return (bool)_scalar ? 1 : 0;
            int result;
            return int.TryParse(_scalar as string, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        /// <summary>
        /// The parameters of a call: the places of an array, or nothing for an empty value.
        /// </summary>
        internal IEnumerable<XmlRpcValue> AsParams()
        {
            if (_array != null)
                return _array;
            if (_scalar == null && _struct == null)
                return Enumerable.Empty<XmlRpcValue>();
            return new[] { this };
        }

        internal XElement ToXml()
        {
            XElement inner;
            if (_array != null)
                inner = new XElement("array", new XElement("data", _array.Select(v => v.ToXml())));
            else if (_struct != null)
                inner = new XElement("struct", _struct.Select(m => new XElement("member", new XElement("name", m.Key), m.Value.ToXml())));
            else if (_scalar is int)
                inner = new XElement("i4", ((int)_scalar).ToString(CultureInfo.InvariantCulture));
            else if (_scalar is bool)
                inner = new XElement("boolean", (bool)_scalar ? "1" : "0");
            else if (_scalar != null)
                inner = new XElement("string", (string)_scalar);
            else
                inner = new XElement("nil");
            return new XElement("value", inner);
        }

        internal static XmlRpcValue FromXml(XElement value)
        {
            var result = new XmlRpcValue();
            var inner = value.Elements().FirstOrDefault();
            if (inner == null)
            {
                result._scalar = value.Value;
                return result;
            }
            switch (inner.Name.LocalName)
            {
                case "i4":
                case "int":
                    result._scalar = int.Parse(inner.Value.Trim(), CultureInfo.InvariantCulture);
                    break;
                case "boolean":
                    result._scalar = inner.Value.Trim() == "1";
                    break;
                case "array":
                    result._array = inner.Element("data")?.Elements("value").Select(FromXml).ToList() ?? new List<XmlRpcValue>();
                    break;
                case "struct":
                    result._struct = inner.Elements("member")
                        .Select(m => new KeyValuePair<string, XmlRpcValue>((string)m.Element("name"), FromXml(m.Element("value"))))
                        .ToList();
                    break;
                case "nil":
                    break;
                default:
                    result._scalar = inner.Value;
                    break;
            }
            return result;
        }
    }
}
