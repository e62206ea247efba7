/*
 * Turns the XML-RPC reply text that the enclosing client fetches after get_running and get_list
 * into a running-item position or a list of item id/title pairs. The constructor parses the text
 * once into a document that both lookups share. A parse failure leaves the document empty, so the
 * lookups then return -1 or an empty list. Both lookups read integer ids from value/i4 children of
 * members named for ids.
 */
namespace Solrovan.ManCamSystem.Objects.Driver
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using XmlRpcApi;

    public partial class SkylarkClient
    {
        private class SkylarkXmlReader
        {
            public SkylarkXmlReader(string xml)
            {
                // Malformed text makes LoadXml throw; the exception is swallowed and xmlDoc stays
                // empty.
                try
                {
                    xmlDoc.LoadXml(xml);
                }
                catch
                {
                }
            }

            private XmlDocument xmlDoc = new XmlDocument();

            public int GetRunningItemPos()
            {
                // Selects every member element at any depth, in document order, so nested structs
                // are searched too.
                var nList = xmlDoc.SelectNodes("//member");
                return GetActiveItemPos(nList);
            }

            /// <summary>
            /// Returns the i4 value of the first "id" member with a non-empty value, descending
            /// into direct member children of other members; -1 when none matches.
            /// </summary>
            private int GetActiveItemPos(XmlNodeList membersList)
            {
                foreach (XmlNode node in membersList)
                {
                    var testNode = node.SelectSingleNode("name");
                    // A member named "id" without a value/i4 child, or with an empty value, is skipped.
                    if (testNode.InnerText == "id")
                    {
                        var valueNode = node.SelectSingleNode("value/i4");
                        if (valueNode == null || string.IsNullOrEmpty(valueNode.InnerText))
                            continue;
                        // Non-numeric text throws FormatException; <value><i4>7</i4></value> gives
                        // 7.
                        return Convert.ToInt32(valueNode.InnerText);
                    }
                    else
                    {
                        var result = GetActiveItemPos(node.SelectNodes("member"));
                        if (result > -1)
                            return result;
                    }
                }

                return -1;
            }

            public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>> GetPlayListItemsPos(string itemName)
            {
                var list = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>>();
                // The path is relative to the document, so the root element must be <value>
                // wrapping a struct whose members carry names such as "static".
                var nodeList = xmlDoc.SelectNodes("value/struct/member");
                if (nodeList == null)
                    return list;
                foreach(XmlNode node in nodeList)
                {
                    var nameNode = node.SelectSingleNode("name");
                    // A member with no name element stops the scan and returns the pairs gathered
                    // so far.
                    if (nameNode == null)
                        return list;
                    if (nameNode.InnerText != itemName)
                        continue;
                    list.AddRange(this.GetPlayListItemsPos(node));
                }
                return list;
            }

            /// <summary>
            /// A member named "id" or "cur_id" with a non-empty i4 yields one pair; every other
            /// child, including array and struct wrappers, is searched recursively. A struct
            /// holding both id and cur_id yields two pairs with the same title.
            /// </summary>
            private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>> GetPlayListItemsPos(XmlNode begNode)
            {
                var list = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>>();
                if (begNode == null)
                    return list;
                var nodeList = begNode.ChildNodes;
                foreach (XmlNode node in nodeList)
                {
                    if (node.Name == "member")
                    {
                        var nameNode = node.SelectSingleNode("name");
                        if (nameNode == null)
                            continue;
                        if (nameNode.InnerText == "id" || nameNode.InnerText == "cur_id")
                        {
                            var valueNode = node.SelectSingleNode("value/i4");
                            if (valueNode == null || string.IsNullOrEmpty(valueNode.InnerText))
                                continue;
                            var itemId = Convert.ToInt32(valueNode.InnerText);
                            // The title comes from the id member's siblings: id 3 beside an inf
                            // struct titled "Clip A" gives (3, "Clip A").
                            var titlePath = this.GetMemberTitle(begNode.ChildNodes);

                            list.Add(new KeyValuePair<int, string>(itemId, titlePath));
                            continue;
                        }
                    }
                    list.AddRange(this.GetPlayListItemsPos(node));
                }

                return list;
            }

            /// <summary>
            /// Returns the InnerText of the "title" value inside the first "inf" member that has
            /// one, or an empty string.
            /// </summary>
            private string GetMemberTitle(XmlNodeList nodeList)
            {
                foreach (XmlNode node in nodeList)
                {
                    if (node.Name != "member")
                        continue;
                    var nameNode = node.SelectSingleNode("name");
                    if (nameNode != null && nameNode.InnerText == "inf")
                    {
                        var valueMembers = node.SelectNodes("value/struct/member");
                        foreach (XmlNode vm in valueMembers)
                        {
                            var vmName = vm.SelectSingleNode("name");
                            if (vmName != null && vmName.InnerText == "title")
                            {
                                var valueNode = vm.SelectSingleNode("value");
                                if (valueNode != null)
                                    return valueNode.InnerText;
                            }
                        }
                    }
                }

                return string.Empty;
            }
        }
    }
}
