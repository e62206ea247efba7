/*
 * Mirrors state tree events into WMI. Each public handler first returns at once when
 * CheckProviderEnable is false, then builds a target path from WmiManager.StartNamespace, a root
 * name and the node's Path, and calls the inherited wmiManager. Namespace nodes become WMI
 * namespaces; object, matrix and log nodes become WMI objects; value nodes become variables on
 * their parent's object, and a matrix cell is addressed by row (the value's Tag) and column (the
 * value's ID). Renaming a namespace, object or matrix deletes the old WMI item and rebuilds it
 * through the recursive CreateAllTree, which creates containers before their contents and
 * variables before their values. Matrix and log row changes arrive through OnObjectChanged and are
 * chosen by the node's ChangeEventType. Most WMI calls that return false are only logged through
 * DebugLog, and processing goes on without throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using Solrovan.Sys;
using StateTree.StateTreeSpace;

namespace StateTree.WMISpace
{
    /// <summary>
    /// Class extend state tree wmi root namespace. Allow create all states tree nodes as wmi objects
    /// </summary>
    public class WmiStateTreeSubscriberSync : WmiStateTreeSubscriber, IStateTreeSubscriber
    {
        /// <summary>
        /// Constructor of <see cref="WmiStateTreeSubscriberSync"/>
        /// </summary>
        /// <param name="wmiSettings"><see cref="IWmiSettings"/>For create WmiManager</param>
        /// <param name="wmiHelper"><see cref="IWmiHelper"/>For translate values</param>
        public WmiStateTreeSubscriberSync(IWmiSettings wmiSettings, IWmiHelper wmiHelper): base(wmiSettings, wmiHelper)
        {
        }

        /// <summary>
        /// Alow to create wmi namespace or object (depends of TreeNode type)
        /// </summary>
        /// <param name="treeNode"><see cref="IStateTreeNode"/> create this object</param>
        public void OnCreate(IStateTreeNode treeNode)
        {
            // With the provider disabled the event is dropped, not queued, so nothing in WMI
            // reflects it later unless the tree is rebuilt.
            if (!CheckProviderEnable())
            {
                return;
            }
            // The WMI call depends on the node type. Node types with no case here, such as None,
            // are ignored.
            switch (treeNode.NodeType)
            {
                case StateTreeNodeType.NodeNamespace:
                {
                    // Path is appended directly after the root name with no separator added. For
                    // example, StartNamespace "S", RootDynamic "D" and Path "\\a" give "S\\D\\a",
                    // and the new namespace is that path plus "\\" and the node ID.
                    string parentNameSpace = string.Format("{0}\\{1}{2}", WmiManager.StartNamespace, WmiSettings.RootDynamic, treeNode.Path);
                    // A failed create is only logged. Children created later under this namespace
                    // will then fail on their own calls.
                    if (!wmiManager.CreateNamespace(string.Format("{0}\\{1}", parentNameSpace, treeNode.ID)))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "CreateNamespace", $"Can`t create wmi namespace: {parentNameSpace}\\{treeNode.ID}", EVT_LOG_TYPE.LOG_ERROR);
                    }
                }
                    break;
                case StateTreeNodeType.NodeObject:
                case StateTreeNodeType.NodeMatrix:
                {
                    // Objects and matrices share one branch: both are created as a WMI object
                    // named by the node ID inside the dynamic root path of their parent.
                    string parentNameSpace = string.Format("{0}\\{1}{2}", WmiManager.StartNamespace, WmiSettings.RootDynamic, treeNode.Path);
                    if (!wmiManager.CreateObject(parentNameSpace, treeNode.ID))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "CreateObject", $"Can`t create wmi object: {parentNameSpace}\\{treeNode.ID}", EVT_LOG_TYPE.LOG_ERROR);
                    }
                }
                    break;
                case StateTreeNodeType.NodeLog:
                {
                    // Only log nodes can live under the static root. When UseStaticRoot is false
                    // they go under the dynamic root like every other node. OnDelete and
                    // OnObjectChanged pick the root the same way, so all three must stay in step.
                    string parentNameSpace = WmiSettings.UseStaticRoot ? string.Format("{0}\\{1}{2}", WmiManager.StartNamespace, WmiSettings.RootStatic, treeNode.Path) :
                        string.Format("{0}\\{1}{2}", WmiManager.StartNamespace, WmiSettings.RootDynamic, treeNode.Path);
                    if (!wmiManager.CreateObject(parentNameSpace, treeNode.ID))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "CreateObject", $"Can`t create wmi object: {parentNameSpace}\\{treeNode.ID}", EVT_LOG_TYPE.LOG_ERROR);
                    }
                }
                    break;
                case StateTreeNodeType.NodeValue:
                {
                    // A node typed NodeValue must implement IStateTreeValue. The cast runs before
                    // the parent check, so a node that does not implement it throws even when it
                    // has no parent.
                    IStateTreeValue stateTreeValue = (IStateTreeValue)treeNode;
                    // A value is stored as a variable on its parent's WMI object, so a value with
                    // no parent has nowhere to go and is skipped silently.
                    if (treeNode.ParentNode != null)
                    {
                        string parentNameSpace = string.Format("{0}\\{1}{2}", WmiManager.StartNamespace, WmiSettings.RootDynamic, treeNode.ParentNode.Path);
                        // The variable is declared with the CIM type translated from the value's
                        // ValueType. Only the declaration happens here; the value itself is
                        // written later by OnValueChanged.
                        if (!wmiManager.AddVariable(parentNameSpace, treeNode.ParentNode.ID, treeNode.ID, WmiManager.TranslateVariableTypeToCim(stateTreeValue.ValueType)))
                        {
                            DebugLog.DoDbgLog("WmiStateTreeExtender", "AddVariable", $"Can`t create wmi variable: {parentNameSpace}\\{treeNode.ParentNode.ID}\\{treeNode.ID}", EVT_LOG_TYPE.LOG_ERROR);
                        }
                    }
                }
                    break;
            }
        }

        /// <summary>
        /// Create wmi objects tree for state tree <see cref="IStateTreeNode"/>
        /// </summary>
        /// <param name="startNode"><see cref="IStateTreeNode"/> this node will be first node for tree</param>
        void CreateAllTree(IStateTreeNode startNode)
        {
            // Recursive rebuild used by OnRename. Log nodes and other types with no case here are
            // not rebuilt.
            switch (startNode.NodeType)
            {
                case StateTreeNodeType.NodeNamespace:
                {
                    // The space is enumerated twice with different enumerator types.
                    // SetEnumeratorType changes what foreach over the space yields, so it must be
                    // called before each loop.
                    IStateTreeSpace space = (IStateTreeSpace)startNode;
                    //Create Objects
                    OnCreate(space);
                    space.SetEnumeratorType(StateTreeNodeType.NodeObject);
                    // Objects are created first, then child namespaces, each recursively. The
                    // space is left with its enumerator type set to NodeNamespace afterwards.
                    foreach (IStateTreeObject stateTreeObject in space)
                    {
                        CreateAllTree(stateTreeObject);
                    }
                    space.SetEnumeratorType(StateTreeNodeType.NodeNamespace);
                    foreach (IStateTreeSpace stateTreeSpace in space)
                    {
                        CreateAllTree(stateTreeSpace);
                    }
                }
                    break;
                case StateTreeNodeType.NodeObject:
                {
                    // Two passes over the object's values: the first declares every variable, and
                    // the second writes the current values. Writing a value needs its variable to
                    // exist already.
                    OnCreate(startNode);
                    foreach (IStateTreeValue stateTreeValue in (IStateTreeObject)startNode)
                    {
                        CreateAllTree(stateTreeValue);
                    }

                    foreach (IStateTreeValue stateTreeValue in (IStateTreeObject)startNode)
                    {
                        // A null old value is passed because this is an initial write, not a real
                        // change. OnValueChanged does not read oldValue.
                        OnValueChanged(null, stateTreeValue);
                    }
                }
                    break;
                case StateTreeNodeType.NodeValue:
                {
                    // A value is only declared here. Its parent object's case writes the data once
                    // all siblings exist.
                    OnCreate(startNode);
                }
                    break;
                case StateTreeNodeType.NodeMatrix:
                {
                    // A matrix is created as a WMI object like a plain object, and its values are
                    // enumerated through IStateTreeObject, so the matrix node must implement that
                    // interface.
                    OnCreate(startNode);
                    foreach (IStateTreeValue stateTreeValue in (IStateTreeObject)startNode)
                    {
                        CreateAllTree(stateTreeValue);
                    }

                    // Each cell of the matrix is pushed through OnValueChanged after its
                    // variables are created, so it is written to its row and column.
                    foreach (IStateTreeValue stateTreeValue in (IStateTreeObject)startNode)
                    {
                        OnValueChanged(null, stateTreeValue);
                    }
                }
                    break;
            }
        }

        /// <summary>
        /// Rename wmi object.
        /// </summary>
        /// <param name="oldName">Old name of object</param>
        /// <param name="treeNode"><see cref="IStateTreeNode"/> for rename</param>
        public void OnRename(string oldName, IStateTreeNode treeNode)
        {
            if (!CheckProviderEnable())
            {
                return;
            }
            // Namespaces, objects and matrices are renamed by delete-and-rebuild, while a value is
            // renamed in place. Log nodes have no case and are not renamed.
            switch (treeNode.NodeType)
            {
                case StateTreeNodeType.NodeNamespace:
                {
                    // The old item is found by oldName under the node's Path, which is the parent
                    // location and does not change with the rename.
                    string parentNameSpace = string.Format("{0}\\{1}{2}", WmiManager.StartNamespace, WmiSettings.RootDynamic, treeNode.Path);
                    if (!wmiManager.DeleteNamespace(parentNameSpace, oldName))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "OnRename", $"Can`t delete wmi namespace: {parentNameSpace}\\{oldName}", EVT_LOG_TYPE.LOG_ERROR);
                    }
                    // Rebuilding runs even if the delete failed, so a failed delete can leave both
                    // the old and the new namespace in WMI.
                    CreateAllTree(treeNode);
                }
                    break;
                case StateTreeNodeType.NodeObject:
                case StateTreeNodeType.NodeMatrix:
                {
                    string parentNameSpace = string.Format("{0}\\{1}{2}", WmiManager.StartNamespace, WmiSettings.RootDynamic, treeNode.Path);
                    if (!wmiManager.DeleteObject(parentNameSpace, oldName))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "OnRename", $"Can`t delete wmi object: {parentNameSpace}\\{oldName}", EVT_LOG_TYPE.LOG_ERROR);
                    }
                    // Recreating through CreateAllTree also re-declares every variable and
                    // re-pushes every value, so the renamed object holds current data.
                    CreateAllTree(treeNode);
                }
                    break;
                case StateTreeNodeType.NodeValue:
                {
                    if (treeNode.ParentNode == null)
                    {
                        // This break leaves the switch, so a value with no parent is ignored.
                        break;
                    }
                    string parentNameSpace = string.Format("{0}\\{1}{2}", WmiManager.StartNamespace, WmiSettings.RootDynamic, treeNode.ParentNode.Path);
                    // The variable is renamed on the parent's WMI object from oldName to the
                    // node's new ID.
                    if (!wmiManager.RenameVariable(parentNameSpace, treeNode.ParentNode.ID, oldName, treeNode.ID))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "OnRename", $"Can`t rename wmi variable from {parentNameSpace}\\{treeNode.ParentNode.ID}\\{oldName} to {parentNameSpace}\\{treeNode.ParentNode.ID}\\{treeNode.ID}", EVT_LOG_TYPE.LOG_ERROR);
                    }

                    //Update value for new variable
                    foreach (IStateTreeValue stateTreeValue in (IStateTreeObject) treeNode.ParentNode)
                    {
                        // Every value of the parent is written again, not only the renamed one.
                        // The parent node must implement IStateTreeObject or the cast above
                        // throws.
                        if (!wmiManager.SetVariableValue(parentNameSpace, treeNode.ParentNode.ID, stateTreeValue.ID, GetValue(stateTreeValue)))
                        {
                            DebugLog.DoDbgLog("WmiStateTreeExtender", "OnRename", $"Can`t update wmi variable value: {parentNameSpace}\\{treeNode.ParentNode.ID}\\{stateTreeValue.ID} = {stateTreeValue.Value}", EVT_LOG_TYPE.LOG_ERROR);
                        }
                    }
                }
                    break;
            }
        }

        /// <summary>
        /// Delete wmi object
        /// </summary>
        /// <param name="treeNode"><see cref="IStateTreeNode"/></param>
        public void OnDelete(IStateTreeNode treeNode)
        {
            if (!CheckProviderEnable())
            {
                return;
            }
            // Deletes mirror OnCreate: each type uses the same path construction as its create
            // branch.
            switch (treeNode.NodeType)
            {
                case StateTreeNodeType.NodeNamespace:
                {
                    string parentNameSpace = string.Format("{0}\\{1}{2}", WmiManager.StartNamespace, WmiSettings.RootDynamic, treeNode.Path);
                    // Only the namespace itself is deleted by its ID. Child objects get no
                    // separate calls here.
                    if (!wmiManager.DeleteNamespace(parentNameSpace, treeNode.ID))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "DeleteNamespace", $"Can`t delete wmi namespace: {parentNameSpace}\\{treeNode.ID}", EVT_LOG_TYPE.LOG_ERROR);
                    }
                }
                    break;
                case StateTreeNodeType.NodeObject:
                case StateTreeNodeType.NodeMatrix:
                {
                    string parentNameSpace = string.Format("{0}\\{1}{2}", WmiManager.StartNamespace, WmiSettings.RootDynamic, treeNode.Path);
                    if (!wmiManager.DeleteObject(parentNameSpace, treeNode.ID))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "DeleteObject", $"Can`t delete wmi object: {parentNameSpace}\\{treeNode.ID}", EVT_LOG_TYPE.LOG_ERROR);
                    }
                }
                    break;
                case StateTreeNodeType.NodeLog:
                {
                    string parentNameSpace = WmiSettings.UseStaticRoot ? string.Format("{0}\\{1}{2}", WmiManager.StartNamespace, WmiSettings.RootStatic, treeNode.Path) :
                        string.Format("{0}\\{1}{2}", WmiManager.StartNamespace, WmiSettings.RootDynamic, treeNode.Path);
                    // For logs the root is chosen by UseStaticRoot, exactly as in OnCreate, so the
                    // delete targets the same place the create did.
                    if (!wmiManager.DeleteObject(parentNameSpace, treeNode.ID))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "DeleteObject", $"Can`t delete wmi object: {parentNameSpace}\\{treeNode.ID}", EVT_LOG_TYPE.LOG_ERROR);
                    }
                }
                    break;
                case StateTreeNodeType.NodeValue:
                {
                    // As in OnCreate, a value with no parent has no WMI variable and is ignored.
                    if (treeNode.ParentNode != null)
                    {
                        string parentNameSpace = string.Format("{0}\\{1}{2}", WmiManager.StartNamespace, WmiSettings.RootDynamic, treeNode.ParentNode.Path);
                        if (!wmiManager.DeleteVariable(parentNameSpace, treeNode.ParentNode.ID, treeNode.ID))
                        {
                            DebugLog.DoDbgLog("WmiStateTreeExtender", "DeleteVariable", $"Can`t delete wmi variable: {parentNameSpace}\\{treeNode.ParentNode.ID}\\{treeNode.ID}", EVT_LOG_TYPE.LOG_ERROR);
                        }
                    }
                }
                    break;
            }
        }

        /// <summary>
        /// Change wmi variable value
        /// </summary>
        /// <param name="oldValue">Old value for variable</param>
        /// <param name="treeNode"><see cref="IStateTreeNode"/></param>
        public void OnValueChanged(object oldValue, IStateTreeNode treeNode)
        {
            if (!CheckProviderEnable())
            {
                return;
            }
            // Only value nodes carry data here. Container changes go through OnObjectChanged
            // instead.
            if (StateTreeNodeType.NodeValue != treeNode.NodeType)
            {
                return;
            }
            if (treeNode.ParentNode == null)
            {
                return;
            }

            IStateTreeValue stateTreeValue = (IStateTreeValue)treeNode;
            // The dynamic root is always used here, whatever UseStaticRoot says.
            string parentNameSpacePath = string.Format("{0}\\{1}{2}", WmiManager.StartNamespace, WmiSettings.RootDynamic, stateTreeValue.ParentNode.Path);
            string parentValueNamespace = stateTreeValue.ParentNode.ID;
            // The matrix test comes first. A parent that is neither a matrix nor an object gets no
            // write.
            if (treeNode.ParentNode is IStateTreeMatrix)
            {
                // In a matrix the value's ID names the column and its Tag names the row. For
                // example, ID "Speed" with Tag "row1" writes one cell at row "row1", column
                // "Speed".
                string columnName = treeNode.ID;
                string rowName = stateTreeValue.Tag as string;
                // A cell without a row name cannot be located, so it is logged and skipped. A Tag
                // that is not a string counts as empty here because of the as cast.
                if (string.IsNullOrEmpty(rowName))
                {
                    DebugLog.DoDbgLog("WmiStateTreeExtender", "ValueChanged", $"Can`t update wmi variable value: {parentNameSpacePath}\\{parentValueNamespace} because variable is empty", EVT_LOG_TYPE.LOG_ERROR);
                    return;
                }
                if (!wmiManager.SetVariableValue(parentNameSpacePath, parentValueNamespace, new WmiVariable(rowName, columnName, GetValue(stateTreeValue))))
                {
                    DebugLog.DoDbgLog("WmiStateTreeExtender", "ValueChanged", $"Can`t update wmi variable value: {parentNameSpacePath}\\{parentValueNamespace}\\{rowName} = {stateTreeValue.Value}", EVT_LOG_TYPE.LOG_ERROR);
                }
            }
            else if (treeNode.ParentNode is IStateTreeObject)
            {
                // For a plain object the value's ID is the variable name, and the value comes from
                // GetValue.
                if (!wmiManager.SetVariableValue(parentNameSpacePath, parentValueNamespace, treeNode.ID, GetValue(stateTreeValue)))
                {
                    DebugLog.DoDbgLog("WmiStateTreeExtender", "ValueChanged", $"Can`t update wmi variable value: {parentNameSpacePath}\\{parentValueNamespace}\\{treeNode.ID} = {stateTreeValue.Value}", EVT_LOG_TYPE.LOG_ERROR);
                }
            }
        }

        /// <summary>
        /// Change object value. Allow insert new row or clear values etc.
        /// </summary>
        /// <param name="treeNode"><see cref="IStateTreeNode"/></param>
        public void OnObjectChanged(IStateTreeNode treeNode)
        {
            if (!CheckProviderEnable())
            {
                return;
            }
            // Only matrix and log nodes, plus any other type not listed, go on to the change
            // handling below.
            switch (treeNode.NodeType)
            {
                case StateTreeNodeType.None:
                case StateTreeNodeType.NodeValue:
                case StateTreeNodeType.NodeObject:
                case StateTreeNodeType.NodeNamespace:
                    return;
            }
            // The node must expose ChangeEventType through IStateTreeMatrixChange. Without it
            // there is no way to know which change happened.
            IStateTreeMatrixChange changeNode = treeNode as IStateTreeMatrixChange;
            if(changeNode == null)
            {
                return;
            }

            // stateTreeMatrix is used below without a null check, so the node must also implement
            // IStateTreeMatrix. A log is handled through this interface too.
            IStateTreeMatrix stateTreeMatrix = treeNode as IStateTreeMatrix;
            // The static root is chosen only for log nodes when UseStaticRoot is set. This must
            // match where OnCreate put the object.
            string rootName = treeNode.NodeType == StateTreeNodeType.NodeLog && WmiSettings.UseStaticRoot ? WmiSettings.RootStatic : WmiSettings.RootDynamic;
            string parentNameSpacePath = string.Format("{0}\\{1}{2}", WmiManager.StartNamespace, rootName, stateTreeMatrix.Path);
            string parentValueNamespace = stateTreeMatrix.ID;
            switch (changeNode.ChangeEventType)
            {
                case MatrixChangeEventType.CreateColumn:
                {
                    // Columns is copied into a list only to reach its last entry. Only that newest
                    // column is added to WMI: for columns A, B, C, only C becomes a new variable.
                    List<KeyValuePair<string, StateTreeVariableType>> lastColumn = new List<KeyValuePair<string, StateTreeVariableType>>();
                    foreach (KeyValuePair<string, StateTreeVariableType> v in stateTreeMatrix.Columns)
                    {
                        lastColumn.Add(v);
                    }

                    // No columns means nothing to add. The event is ignored without logging.
                    if (lastColumn.Count == 0)
                    {
                        break;
                    }
                    KeyValuePair<string, StateTreeVariableType> item = lastColumn[lastColumn.Count - 1];
                    if (!wmiManager.AddVariable(parentNameSpacePath, parentValueNamespace, item.Key, WmiManager.TranslateVariableTypeToCim(item.Value)))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "CreateColumn", $"Can`t add wmi variable: {parentNameSpacePath}\\{parentValueNamespace}\\{item.Key}", EVT_LOG_TYPE.LOG_ERROR);
                    }
                }
                    break;
                case MatrixChangeEventType.InsertRow:
                {
                    switch (treeNode.NodeType)
                    {
                        case StateTreeNodeType.NodeMatrix:
                        {
                            //RowId
                            string rowID = stateTreeMatrix.Tag as string;
                            if (string.IsNullOrEmpty(rowID))
                            {
                                DebugLog.DoDbgLog("WmiStateTreeExtender", "InsertRow", "Can`t insert row, because RowId is empty", EVT_LOG_TYPE.LOG_ERROR);
                                return;
                            }

                            // The row ID is looked up without the ContainsKey check that UpdateRow
                            // makes, so a missing row throws KeyNotFoundException.
                            var data = stateTreeMatrix.MatrixValues[rowID];
                            List<WmiVariable> valuesCol = new List<WmiVariable>();
                            foreach (IStateTreeValue treeValue in data)
                            {
                                object itemValue = GetValue(treeValue);
                                // Each cell becomes a WmiVariable of row (its Tag), column (its
                                // ID) and value. The (string) cast throws on a Tag that is not a
                                // string and passes null through.
                                valuesCol.Add(new WmiVariable((string)treeValue.Tag, treeValue.ID, itemValue));
                            }
                            if (!wmiManager.InsertRow(parentNameSpacePath, parentValueNamespace, valuesCol))
                            {
                                DebugLog.DoDbgLog("WmiStateTreeExtender", "InsertRow", $"Can`t insert row for wmi class: {parentNameSpacePath}\\{parentValueNamespace}", EVT_LOG_TYPE.LOG_ERROR);
                            }
                            break;
                        }
                        case StateTreeNodeType.NodeLog:
                        {
                            IStateTreeLog stateTreeLog = treeNode as IStateTreeLog;
                            List<WmiVariable> valuesCol = new List<WmiVariable>();
                            // For a log, every row in MatrixValues is flattened into one list and
                            // sent in a single InsertRow call.
                            foreach (KeyValuePair<string, List<IStateTreeValue>> pair in stateTreeLog.MatrixValues)
                            {
                                foreach (IStateTreeValue stateTreeValue in pair.Value)
                                {
                                    object value = GetValue(stateTreeValue);
                                    valuesCol.Add(new WmiVariable((string) stateTreeValue.Tag, stateTreeValue.ID, value));
                                }
                            }

                            if (!wmiManager.InsertRow(parentNameSpacePath, parentValueNamespace, valuesCol))
                            {
                                DebugLog.DoDbgLog("WmiStateTreeExtender", "InsertRow", $"Can`t insert row fro wmi class: {parentNameSpacePath}\\{parentValueNamespace}", EVT_LOG_TYPE.LOG_ERROR);
                            }
                            // Old log rows are pruned after each insert, even if the insert
                            // failed. With StaticStorageTime set to 7, every row whose
                            // creation_time_ticks is older than local time now minus seven days is
                            // deleted.
                            DateTime dt = DateTime.Now.AddDays(-1 * WmiSettings.StaticStorageTime);
                            WmiCondition condition = new WmiCondition("creation_time_ticks", dt.Ticks, Condition.Less);
                            // The result of this delete is not checked or logged.
                            wmiManager.DeleteRowsByCondition(parentNameSpacePath, parentValueNamespace, condition);
                        }
                            break;
                    }
                }
                    break;
                case MatrixChangeEventType.UpdateRow:
                {
                    // Only matrices update rows. A log with UpdateRow falls through without any
                    // action.
                    if (treeNode.NodeType == StateTreeNodeType.NodeMatrix)
                    {
                        //RowId
                        string rowID = stateTreeMatrix.Tag as string;
                        if (string.IsNullOrEmpty(rowID))
                        {
                            DebugLog.DoDbgLog("WmiStateTreeExtender", "UpdateRow", "Can`t update row, because RowId is empty", EVT_LOG_TYPE.LOG_ERROR);
                            return;
                        }
                        // Unlike InsertRow, a missing row here is logged and skipped instead of
                        // throwing.
                        if (!stateTreeMatrix.MatrixValues.ContainsKey(rowID))
                        {
                            DebugLog.DoDbgLog("WmiStateTreeExtender", "UpdateRow", $"Can`t update row, because row values can`t find", EVT_LOG_TYPE.LOG_ERROR);
                            return;
                        }

                        var data = stateTreeMatrix.MatrixValues[rowID];
                        List<WmiVariable> valuesCol = new List<WmiVariable>();
                        foreach (IStateTreeValue treeValue in data)
                        {
                            object itemValue = GetValue(treeValue);
                            valuesCol.Add(new WmiVariable((string) treeValue.Tag, treeValue.ID, itemValue));
                        }
                        // Cells are built the same way as for InsertRow, so the row is matched by
                        // the Tag values of its cells.
                        if (!wmiManager.UpdateRow(parentNameSpacePath, parentValueNamespace, valuesCol))
                        {
                            DebugLog.DoDbgLog("WmiStateTreeExtender", "InsertRow", $"Can`t update row for wmi class: {parentNameSpacePath}\\{parentValueNamespace}", EVT_LOG_TYPE.LOG_ERROR);
                        }
                    }
                }
                    break;
                case MatrixChangeEventType.RemoveRow:
                {
                    //Get all rows qualifiers fom wmi class
                    List<string> qualifiers = wmiManager.GetAllQualifiers(parentNameSpacePath, parentValueNamespace);
                    //Check all wmi rows
                    foreach (string qualifier in qualifiers)
                    {
                        //If row not exists in state matrix - we should delete it
                        if (!stateTreeMatrix.KeyExists(qualifier))
                        {
                            // A row present in WMI but gone from the matrix is deleted. Rows still
                            // in the matrix are left untouched.
                            if (!wmiManager.DeleteRow(parentNameSpacePath, parentValueNamespace, qualifier))
                            {
                                DebugLog.DoDbgLog("WmiStateTreeExtender", "RemoveRow", $"Can`t remove  row: {parentNameSpacePath}\\{parentValueNamespace} with row id:{qualifier}", EVT_LOG_TYPE.LOG_ERROR);
                            }
                        }
                    }
                }
                    break;
                case MatrixChangeEventType.ClearValues:
                {
                    // Clears every row of the WMI object but keeps its variables, which
                    // RemoveColumns removes instead.
                    if (!wmiManager.ClearAllRows(parentNameSpacePath, parentValueNamespace))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "ClearValues", $"Can`t clear items for: {parentNameSpacePath}\\{parentValueNamespace}", EVT_LOG_TYPE.LOG_ERROR);
                    }
                }
                    break;
                case MatrixChangeEventType.RemoveColumns:
                {
                    // Drops all variables of the object at once. There is no per-column removal.
                    if (!wmiManager.ClearAllVariables(parentNameSpacePath, parentValueNamespace))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "ClearAllVariables", $"Can`t delete wmi variable: {parentNameSpacePath}\\{parentValueNamespace}", EVT_LOG_TYPE.LOG_ERROR);
                    }
                }
                    break;
            }
        }

        /// <summary>
        /// Close wmi <see cref="StateTreeConnector"/>
        /// </summary>
        public override void Close()
        {
            // No extra cleanup: closing is left to the base class.
            base.Close();
        }
    }
}
