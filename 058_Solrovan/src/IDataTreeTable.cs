/*
 * Declares node access by string id: get a node or its children, set a node from an XML value,
 * delete a node or its children.
 */
using System.Collections.Generic;

namespace Solrovan
{
    public interface IDataTreeTable
    {
        DataTreeItem GetNode(string strId);
        List<DataTreeItem> GetChildren(string strId);
        bool SetNode(string strId, string valXml);
        bool DelNode(string strId);
        bool DelChildren(string strId);
    }
}
