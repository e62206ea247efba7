// Stand-in for the native host's media database data tree table (IDataTreeTable): nodes by
// string id ("a\b" is child b of a), their values XML text, kept in memory while the host runs.
using System;
using System.Collections.Generic;
using System.Linq;
using Solrovan;

namespace Host
{
    public class HostDataTreeTable : IDataTreeTable
    {
        private readonly SortedDictionary<string, string> _nodes = new SortedDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public DataTreeItem GetNode(string strId)
        {
            string xml;
            return _nodes.TryGetValue(strId, out xml) ? new DataTreeItem { StrId = strId, XmlVal = xml } : null;
        }

        /// <summary>
        /// The direct children; their StrId is the child's own name.
        /// </summary>
        public List<DataTreeItem> GetChildren(string strId)
        {
            var prefix = strId + "\\";
            return _nodes.Where(n => n.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && n.Key.IndexOf('\\', prefix.Length) < 0)
                .Select(n => new DataTreeItem { StrId = n.Key.Substring(prefix.Length), XmlVal = n.Value }).ToList();
        }

        public bool SetNode(string strId, string valXml)
        {
            _nodes[strId] = valXml;
            return true;
        }

        public bool DelNode(string strId)
        {
            DelChildren(strId);
            return _nodes.Remove(strId);
        }

        public bool DelChildren(string strId)
        {
            foreach (var id in _nodes.Keys.Where(k => k.StartsWith(strId + "\\", StringComparison.OrdinalIgnoreCase)).ToList())
                _nodes.Remove(id);
            return true;
        }
    }
}
