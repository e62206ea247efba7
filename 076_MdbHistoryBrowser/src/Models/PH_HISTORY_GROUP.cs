/*
 * Merges the PH_HISTORY rows that share a GroupID into one dictionary of display items. The
 * constructor copies the first row's common columns as PhHistoryField entries and then passes the
 * row to Add. Add stores each row as a PhHistoryAttribute keyed by AttrVal_ID or as a
 * PhHistoryProperties keyed by Name, and may rewrite the group's OP_Code entry. LoadRootNode later
 * turns the dictionary into a tree with one branch per PhHistoryType. CheckStateInDB and LoadTitle
 * query PH_History_Provider on demand, and ToString joins chosen values with tabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MdbHistoryBrowser.ViewModels;
using Solrovan.Helpers;
using Solrovan.Sys;

namespace MdbHistoryBrowser.Models
{
    public class PH_HISTORY_GROUP
    {
        private const string _addMethodProp = "PH_HISTORY_GROUP Add";
        private const string _changeStateMethod = "ChangeStateUpdateToMoveTrash";
        private const string _moduleName = "MdbHistoryBrowser";

        /// <summary>
        /// The first row fixes the group: its shared columns become the Fields entries, and its
        /// GroupID becomes the readonly GroupID. Rows passed to Add later contribute only their
        /// name and value or their attribute entry.
        /// </summary>
        public PH_HISTORY_GROUP(PH_HISTORY item)
        {
            if (item == null)
            { 
                throw new ArgumentNullException("PH_HISTORY can not be a null or empty");
            }

            var propLength = CachedPropInfo.Length;
            PhItems = new Dictionary<string, PhHistoryItem>(propLength);
            for (int i = 0; i < propLength; i++)
            {
                var one = CachedPropInfo[i];
                // Raw values are stored as they are, for example OP_Code as a byte. PhHistoryField
                // converts them only when its Value is first read.
                var phItem = new PhHistoryField(one.Name, one.GetValue(item, null));
                PhItems.Add(one.Name, phItem);
            }
            // The Nullable<int> cast throws InvalidOperationException when the row has no GroupID.
            GroupID = (int)item.GroupID;
            // Add runs after the field entries exist, so the OP_Code entry that CorrectAction and
            // ChangeStateUpdateToMoveTrash look up is already present.
            Add(item);
        }

        public Dictionary<string, PhHistoryItem> PhItems { get; private set; }

        private static PropertyInfo[] _cachedPropInfo;
        /// <summary>
        /// The list is built on first use and shared by every group, since it depends only on the
        /// PH_HISTORY type.
        /// </summary>
        private static PropertyInfo[] CachedPropInfo
        {
            get
            {
                if (_cachedPropInfo == null)
                {
                    string[] skipedProperty =
                    {
                        PH_HISTORY.NameProp,
                        PH_HISTORY.ValueProp,
                        PH_HISTORY.AttrVal_IDProp,
                        PH_HISTORY.GroupIDProp
                    };

                    // DeclaredOnly leaves out inherited properties. With the skip list applied,
                    // the result is ID, UserName, HostName, ModifyDate, OP_Code and PH_ID.
                    _cachedPropInfo =
                        typeof(PH_HISTORY).GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)
                        .Where(o => !skipedProperty.Contains(o.Name))
                        .ToArray();
                }

                return  _cachedPropInfo;
            }
        }

        PhItemTreeNode _rootNode;
        /// <summary>
        /// Reading this builds the tree on first access, and later reads return the same root.
        /// </summary>
        public PhItemTreeNode RootNode
        {
           
            get
            {
                if (!IsLoadedRootNode)
                {
                    LoadRootNode();
                }

                return _rootNode;
            }
        }

        public bool IsLoadedRootNode
        {
            get { return _rootNode != null; }
        }
        
        /// <summary>
        /// Each call builds a fresh tree and replaces any earlier root. Every PhHistoryType value
        /// gets a header node, and the matching dictionary entries go under it.
        /// </summary>
        public void LoadRootNode()
        {
            _rootNode = new PhItemTreeNode(null);
            foreach (PhHistoryType phType in Enum.GetValues(typeof(PhHistoryType)))
            {
                PhHistoryItem hItem = null;
                
                var typeDesc = phType.GetDescription();
                switch (phType)
                {
                    case PhHistoryType.Fields:
                        hItem = new PhHistoryField(typeDesc, null);
                        break;
                    case PhHistoryType.Properties:
                        hItem = new PhHistoryProperties(typeDesc, null);
                        break;
                    case PhHistoryType.Attributes:
                        hItem = new PhHistoryAttribute(typeDesc, null);
                        break;
                }
                var groupNode = new PhItemTreeNode(hItem);
                // ToArray takes a snapshot of the matching entries before child nodes are created.
                foreach (var onePair in PhItems.Where(o => o.Value.PhType == phType).ToArray())
                {
                    PhItemTreeNode child;
                    // Attribute entries may be grouped under a node per attribute. A null result
                    // means the entry went under an existing node or is not a PhHistoryAttribute,
                    // so nothing new is added here.
                    if (phType == PhHistoryType.Attributes)
                    { 
                        child = CreatePhAttributeTree(groupNode, onePair);                    
                        if(child == null)
                        { 
                            continue;
                        }
                    }
                    else
                    {
                        child = new PhItemTreeNode(onePair.Value);                    
                    }
                    
                  groupNode.Children.Add(child);
                }
                _rootNode.Children.Add(groupNode);
            }
        }

        /// <summary>
        /// Returns the node the caller must add, or null. With no AttributeItem, the entry becomes
        /// a plain leaf. Otherwise the value goes under a child named AttributeName, which is
        /// created and returned on first sight. For example, two entries for attribute A produce
        /// one node A: the first call returns A, and the second call finds A and returns null.
        /// </summary>
        private static PhItemTreeNode CreatePhAttributeTree(PhItemTreeNode groupNode, KeyValuePair<string, PhHistoryItem> onePair)
        {
            PhItemTreeNode result = null;
            var hItem = onePair.Value as PhHistoryAttribute;
            if (hItem == null)
            {
                return result;
            }
            var attrItem = hItem.AttributeItem;
            if (attrItem == null)
            {
                result = new PhItemTreeNode(onePair.Value);
                return result;
            }
            var leaf = groupNode.Children
                .Cast<PhItemTreeNode>()
                .SingleOrDefault(o => o.Current.SystemName == attrItem.AttributeName);
            if (leaf == null)
            {
                leaf = new PhItemTreeNode(new PhHistoryAttribute(attrItem.AttributeName, null));
                result = leaf;
            }
            // The value node shows AttributeValsName as its name and the entry's raw action code
            // as its value.
            var newNode = new PhItemTreeNode(new PhHistoryAttribute(attrItem.AttributeValsName, onePair.Value.SystemValue));
            leaf.Children.Add(newNode);

            return result;
        }

        internal const string TypeProperty = "Type";

        public readonly int GroupID;

        /// <summary>
        /// Present only when some property row was added under the key "Name". Otherwise this is
        /// null.
        /// </summary>
        public string Name { get { return GetValue(PH_HISTORY.NameProp, ref _name); } }
        
        /// <summary>
        /// Read from a property row keyed "Type", whose PhHistoryProperties value is displayed as a
        /// MediaType description.
        /// </summary>
        public string Type { get { return GetValue(TypeProperty, ref _type); } }

        int _phID;
        public int PhID
        {
            get
            {
                // 0 means not yet read. The cast expects the boxed int that the PH_ID property
                // produces, and when there is no entry the result stays 0.
                if (_phID == 0)
                {
                    PhHistoryItem phItem;
                    if (!PhItems.TryGetValue(PH_HISTORY.PHIDProp, out phItem))
                    {
                        return _phID;
                    }
                    _phID = (int)phItem.SystemValue;
                }

                return _phID;
            }
        }
        
        string _name;
        string _type;        
        /// <summary>
        /// Undefined means not yet checked. It is filled either by CheckStateInDB or by the out
        /// parameter in LoadTitle.
        /// </summary>
        public PhStateInDB StateInDB;
        /// <summary>
        /// Set before any check, so a title lookup that fails or returns nothing is not repeated.
        /// </summary>
        public bool TitleIsLoaded;
        bool _actionIsCorrect;

        public void CheckStateInDB()
        {
            if (StateInDB != PhStateInDB.Undefined)
            {
                return;
            }
            if (PhID == 0)
            {
                return;
            }
            // Queries the database once. Later calls return early because the state is no longer
            // Undefined.
            StateInDB = PH_History_Provider.ExistsElem(PhID);            
        }

        public void LoadTitle()
        {
            if (TitleIsLoaded)
            {
                return;
            }
            TitleIsLoaded = true;

            if (PhItems.ContainsKey(PH_HISTORY.NameProp))
            {
                return;
            }

            if (PhID == 0)
            {
                return;
            }
          
            // The same call also fills StateInDB, so a later CheckStateInDB makes no second query.
            var phTitle = PH_History_Provider.GetTitle(PhID, out StateInDB);
            if (string.IsNullOrEmpty(phTitle))
            {
                return; 
            }
            // The indexer stores the title, overwriting any earlier Ph_Title entry.
            PhItems[PH_HISTORY.PHTitleProp] = new PhHistoryField(PH_HISTORY.PHTitleProp, phTitle);
        }

        /// <summary>
        /// Once the decision is made, this stops checking. When the group's op code is attr_deleted
        /// and a later attribute row has attr_inserted (or the other way round), the group op code
        /// becomes attrs_changed. For example, rows with attr_deleted and then attr_inserted give
        /// attrs_changed after the second row. Any other group code is accepted at the first
        /// attribute row.
        /// </summary>
        private void CorrectAction(PhHistoryItem attr)
        {
            if (_actionIsCorrect)
            {
                return;
            }

            PhHistoryItem opCodeItem;
            if (!PhItems.TryGetValue(PH_HISTORY.OP_CodeProp, out opCodeItem))
            {
                return;
            }

            {
                // TryGetEnum throws on a value that is undefined or not numeric, and nothing here
                // catches it, so the exception leaves Add and the constructor.
                var groupAction = opCodeItem.TryGetEnum<PH_HISTORY_ACTION>();
                var attrAction = attr.TryGetEnum<PH_HISTORY_ACTION>();
                switch (groupAction)
                {
                    case PH_HISTORY_ACTION.attr_deleted:
                        // A matching action, such as the group's own first row, leaves the
                        // decision open so that later rows are still examined.
                        if (attrAction != PH_HISTORY_ACTION.attr_inserted)
                        {
                            return;
                        }
                        _actionIsCorrect = true;
                        opCodeItem.SystemValue = PH_HISTORY_ACTION.attrs_changed;
                        break;
                    case PH_HISTORY_ACTION.attr_inserted:
                        if (attrAction != PH_HISTORY_ACTION.attr_deleted)
                        {
                            return;
                        }
                        _actionIsCorrect = true;
                        opCodeItem.SystemValue = PH_HISTORY_ACTION.attrs_changed;
                        break;
                    default:
                        _actionIsCorrect = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Caches the looked-up text in the caller's field. An empty string counts as not cached
        /// and is looked up again, and a missing key returns null.
        /// </summary>
        private string GetValue(string propertyName, ref string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }

            PhHistoryItem phItem;
            if (!PhItems.TryGetValue(propertyName, out phItem))
            {
                return name = null;
            }

            return name = phItem.ToString();
        }
        
        /// <summary>
        /// A row is keyed by its attribute value id as text (42 becomes "42") or by its Name. A row
        /// with neither is dropped without notice.
        /// </summary>
        public void Add(PH_HISTORY item)
        {
            if (item == null)
            {
                throw new ArgumentNullException();
            }

            var hasAttrVal = item.AttrVal_ID.HasValue;
            string key = hasAttrVal ? item.AttrVal_ID.ToString() : item.Name;
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            PhHistoryItem phItem;
            if (hasAttrVal)
            {
                phItem = new PhHistoryAttribute(key, item.OP_Code);
                // Attribute rows may merge the group's insert and delete codes into attrs_changed.
                CorrectAction(phItem);
            }
            else
            {
                phItem = new PhHistoryProperties(key, item.Value);
                // A property row may relabel the group's op code.
                ChangeStateUpdateToMoveTrash(phItem);
            }

            // On a duplicate key, the error is logged and the later row replaces the earlier
            // entry.
            if (PhItems.ContainsKey(key))
            {
                var msg = string.Format("Can not add item with the same Key {0} \r\n                      oldValue {1} \r\n                      newValue {2}. \r\n                      More information: PH ID = {3} GroupID = {4}",
                        key, PhItems[key], item.Value, item.PH_ID, item.GroupID);
                
                DebugLog.DoDbgLog(_moduleName, _addMethodProp, msg, EVT_LOG_TYPE.LOG_TYPE_ERROR);
                PhItems[key] = phItem;
            }
            else
            {
                PhItems.Add(key, phItem);
            }
        }

        /// <summary>
        /// Acts only on a property named Deleted (compared case-insensitively) whose text value
        /// parses to 1, and only when the group's op code is ph_inserted. Any other value or state
        /// is logged or ignored.
        /// </summary>
        private void ChangeStateUpdateToMoveTrash(PhHistoryItem one)
        {
            if (!string.Equals(one.SystemName, PH_HISTORY.DeletedProp, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            int flagDel;
            if (!int.TryParse(one.SystemValue as string, out flagDel))
            {
                var msg = string.Format("Failed parsed property with Name = {0} = Value = {1}",
                    PH_HISTORY.DeletedProp, one.SystemValue);
                DebugLog.DoDbgLog(_moduleName, _changeStateMethod, msg, EVT_LOG_TYPE.LOG_TYPE_ERROR);
                return;
            }
            if (flagDel != 1)
            {
                return;
            }
            PhHistoryItem opCodeItem;
            if (!PhItems.TryGetValue(PH_HISTORY.OP_CodeProp, out opCodeItem))
            {
                var msg = string.Format("Could not find record by Key = {0}", PH_HISTORY.OP_CodeProp);
                DebugLog.DoDbgLog(_moduleName, _changeStateMethod, msg, EVT_LOG_TYPE.LOG_TYPE_ERROR);
                return;
            }
            
            var groupAction = opCodeItem.TryGetEnum<PH_HISTORY_ACTION>();
            if (groupAction != PH_HISTORY_ACTION.ph_inserted)
            {
                var msg = string.Format("Could not change state from {0} to ph_deleted", groupAction);
                DebugLog.DoDbgLog(_moduleName, _changeStateMethod, msg, EVT_LOG_TYPE.LOG_TYPE_ERROR);
                return;
            }
            // Only the display Value changes to the ph_moved_to_trash description. SystemValue
            // keeps the ph_inserted code.
            opCodeItem.Value = PhHistoryItem.HistoryActionDescription[PH_HISTORY_ACTION.ph_moved_to_trash];            
        }

     
        /// <summary>
        /// Sets the column order of ToString: PH id, op code, date, host, user, type, name.
        /// </summary>
        static readonly string[] _keyOrder = new[]
                                       {
                                           PH_HISTORY.PHIDProp,
                                           PH_HISTORY.OP_CodeProp,
                                           PH_HISTORY.ModifyDateProp,
                                           PH_HISTORY.HostNameProp,
                                           PH_HISTORY.UserNameProp,
                                           TypeProperty,
                                           PH_HISTORY.NameProp
                                       };
        public override string ToString()
        {
            var length = _keyOrder.Length;
            var buff = new string[length];
            for (int i = 0; i < length; i++)
            {
                // Each call fills a new array, so values are looked up afresh. Missing keys leave
                // null, which string.Join writes as an empty column.
                GetValue(_keyOrder[i], ref buff[i]);
            }
            return string.Join("\t", buff);
        }
        
    }


    /// <summary>
    /// Names an attribute and one of its values. CreatePhAttributeTree groups value nodes under
    /// AttributeName and shows AttributeValsName.
    /// </summary>
    public class AttributeItem
    {
        public int ID;
        public string AttributeName;
        public string AttributeValsName;

        public AttributeItem(int id, string attrName, string attrVal)
        {
            ID = id;
            AttributeName = attrName;
            AttributeValsName = attrVal;
        }
    }
}
