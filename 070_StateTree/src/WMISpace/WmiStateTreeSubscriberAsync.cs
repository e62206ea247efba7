/*
 * Mirrors state tree events into WMI without blocking the caller. Each On handler turns a node
 * change into a queue item that names a scope, a class and a payload. A background thread started
 * in the constructor drains the queue and applies the items through WmiManager in the order they
 * were added. Objects and matrices become classes under the dynamic root, and values become
 * properties of their parent's class. Logs go to the static root when UseStaticRoot is set. The
 * queue is shared between the threads under queueItemsLocker, and Close stops the thread before
 * the base class removes the dynamic root.
 */
using StateTree.StateTreeSpace;
using System;
using System.Collections.Generic;
using System.Management;
using System.Threading;
using Solrovan;
using Solrovan.Sys;

namespace StateTree.WMISpace
{
    /// <summary>
    /// Класс для реализации отображения иерархии StateTree в реализт WMI.
    /// </summary>
    public class WmiStateTreeSubscriberAsync : WmiStateTreeSubscriber, IStateTreeSubscriber
    {
        #region перечисления

        /// <summary>
        /// The kinds of work a queue item asks for. ApplyWmiQueueItem has one case per kind it
        /// handles; an item whose kind has no case there is dropped without effect.
        /// </summary>
        private enum WmiQueueItemAction
        {
            None,
            CreateNamespace,
            CreateObject,
            CreateValue,
            RemoveNamespace,
            RemoveObject,
            RemoveValue,
            ValueChanged,
            ObjectCreateColumn,
            ObjectInsertRow,
            ObjectUpdateRow,
            ObjectRemoveRow,
            ObjectClearValues,
            ObjectRemoveColumns,
            RemoveRowByCondition,
            
        }

        #endregion

        #region внутренние типы

        private class WmiQueueItem
        {
            /// <summary>
            /// Value holds a different payload for each action. CreateValue and ObjectCreateColumn
            /// carry a CimType, and ValueChanged carries the new value. Row inserts and updates
            /// carry a List&lt;WmiVariable&gt;, ObjectRemoveRow carries a List&lt;string&gt; of
            /// rows to keep, and RemoveRowByCondition carries a WmiCondition. The worker casts
            /// Value back, so producer and consumer must agree on the payload for each action.
            /// </summary>
            public WmiVariable WmiVariable;

            /// <summary>
            /// The full WMI namespace path, built as StartNamespace, a backslash and a root name.
            /// </summary>
            public string Scope = string.Empty;

            public string ClassName = string.Empty;

            public WmiQueueItemAction ActionType;

            public WmiQueueItem(string scope, WmiQueueItemAction actionType)
            {
                Scope = scope;
                ActionType = actionType;
            }

            public WmiQueueItem(string scope, string className, WmiQueueItemAction actionType)
            {
                Scope = scope;
                ClassName = className;
                ActionType = actionType;
            }

            public WmiQueueItem(string scope, string className, WmiVariable wmiVariable, WmiQueueItemAction actionType)
            {
                Scope = scope;
                ClassName = className;
                WmiVariable = wmiVariable;
                ActionType = actionType;
            }
        }
        #endregion

        private Thread queueThread;
        /// <summary>
        /// Loop flag for the worker thread. Close clears it, and the worker checks it only between
        /// batches.
        /// </summary>
        private bool threadEnable;
        private object queueItemsLocker = new object();
        /// <summary>
        /// Guarded by queueItemsLocker: handlers append to it, and the worker moves the whole list
        /// out at once.
        /// </summary>
        private List<WmiQueueItem> queueItems = new List<WmiQueueItem>();
        /// <summary>
        /// Starts at construction time, so the first log cleanup is queued no sooner than
        /// autoCleanerHourPeriod hours after start. One timestamp serves every log node.
        /// </summary>
        private DateTime autoCleanerLastExecute = DateTime.Now;
        private int autoCleanerHourPeriod = 1;
        /// <summary>
        /// Class names of object and matrix nodes, used by OnDelete to find the classes under a
        /// deleted namespace. Log classes are not added. Only the handlers touch it, and the worker
        /// never reads it.
        /// </summary>
        private List<string> wmiClassesList = new List<string>();

        public WmiStateTreeSubscriberAsync(IWmiSettings wmiSettings, IWmiHelper wmiHelper)
            : base(wmiSettings, wmiHelper)
        {
            // The thread starts even if the base constructor left the provider disabled; then
            // every handler returns early and the loop only polls an empty queue.
            threadEnable = true;
            queueThread = new Thread(QueueMonitorThread);
            queueThread.Name = "queueThread";
            queueThread.Start();
        }

        /// <summary>
        /// Example: "Sys\Net" sanitizes to "Sys_Net" and becomes "Sys_Net_". A path that sanitizes
        /// to empty, such as "" or "\", gives an empty prefix, so such classes are named by their
        /// bare ID.
        /// </summary>
        private string GetPrefixClassName(string namespaceName)
        {
            string prefix = SanitizePath(namespaceName);
            if (!string.IsNullOrEmpty(prefix))
                prefix += "_";
            return prefix;
        }

        /// <summary>
        /// Добавляет в потоко-безосный менеджер WMI
        /// </summary>
        /// <param name="treeNode">узел</param>
        public void OnCreate(IStateTreeNode treeNode)
        {
            if (!CheckProviderEnable())
                return;

            string scope = string.Format(@"{0}\{1}", WmiManager.StartNamespace, WmiSettings.RootDynamic);
            // A class name is the sanitized node path as a prefix, followed by the unsanitized ID.
            // Example: path "Sys\Net" with ID "Cpu" gives "Sys_Net_Cpu".
            string prefix = GetPrefixClassName(treeNode.Path);
            switch (treeNode.NodeType)
            {
                case StateTreeNodeType.NodeNamespace:
                    // Namespace nodes get no WMI item of their own; their children carry the
                    // namespace in their class-name prefix.
                    break;

                case StateTreeNodeType.NodeObject:
                case StateTreeNodeType.NodeMatrix:
                    string className = string.Format("{0}{1}", prefix, treeNode.ID);
                    // Recorded so that deleting an ancestor namespace can find this class by its
                    // prefix.
                    wmiClassesList.Add(className);
                    AddWmiItemToQueue(new WmiQueueItem(scope, className, WmiQueueItemAction.CreateObject));
                    break;

                case StateTreeNodeType.NodeLog:
                    // With UseStaticRoot the log class lives in the static root, which the base
                    // Close does not delete.
                    string logScope = WmiSettings.UseStaticRoot ? string.Format(@"{0}\{1}", WmiManager.StartNamespace, WmiSettings.RootStatic) : scope;
                    AddWmiItemToQueue(new WmiQueueItem(logScope, string.Format("{0}{1}", prefix, treeNode.ID), WmiQueueItemAction.CreateObject));
                    break;

                case StateTreeNodeType.NodeValue:
                    // A value without a parent has no class to join and is ignored. The cast below
                    // throws if the node does not implement IStateTreeValue.
                    if (treeNode.ParentNode != null)
                    {
                        IStateTreeValue treeValue = (IStateTreeValue)treeNode;
                        scope = string.Format(@"{0}\{1}", WmiManager.StartNamespace, WmiSettings.RootDynamic);
                        prefix = GetPrefixClassName(treeNode.ParentNode.Path);
                        string objectName = string.Format("{0}{1}", prefix, treeNode.ParentNode.ID);
                        // The property is named by the value's ID, and its CIM type travels in the
                        // Value slot for the worker to unbox.
                        CimType variableType = WmiManager.TranslateVariableTypeToCim(treeValue.ValueType);
                        WmiVariable wmiVariable = new WmiVariable(treeNode.ID, "", variableType);
                        AddWmiItemToQueue(new WmiQueueItem(scope, objectName, wmiVariable, WmiQueueItemAction.CreateValue));
                    }
                    break;
            }
        }

        public void OnRename(string oldName, IStateTreeNode treeNode)
        {
            // Renames are not mapped to WMI; every call throws DigiException.
            throw new DigiException("WmiStateTreeSubscriberAsync OnRename can`t support");
        }

        public void OnDelete(IStateTreeNode treeNode)
        {
            if (!CheckProviderEnable())
                return;

            string scope = string.Format(@"{0}\{1}", WmiManager.StartNamespace, WmiSettings.RootDynamic);
            string prefix = GetPrefixClassName(treeNode.Path);

            switch (treeNode.NodeType)
            {
                case StateTreeNodeType.NodeNamespace:
                    // The prefix children of this namespace got in OnCreate: the sanitized path
                    // plus ID, followed by an underscore.
                    string classPrefix = GetPrefixClassName(treeNode.Path + @"\" + treeNode.ID);
                    // Matches class names that begin with the prefix that the namespace's children
                    // get (its sanitized path and ID and an underscore) and are longer than that
                    // prefix. For a top-level ID "Net",
                    // "Net_Cpu" matches, while "Net"
                    // and "Network_X" do not.
                    var classList = wmiClassesList.FindAll(item =>
                                                            {
                                                                if (classPrefix.Length >= item.Length)
                                                                    return false;
                                                                string currentPrefix = item.Substring(0, classPrefix.Length);
                                                                return classPrefix == currentPrefix;
                                                            });

                    // Each match is queued for removal and dropped from the list. The loop walks
                    // the separate FindAll result, so the Remove calls do not change the sequence
                    // being iterated.
                    foreach (string className in classList)
                    {
                        AddWmiItemToQueue(new WmiQueueItem(scope, className, WmiQueueItemAction.RemoveObject));
                        wmiClassesList.Remove(className);
                    }
                    break;

                case StateTreeNodeType.NodeObject:
                case StateTreeNodeType.NodeMatrix:
                    // Rebuilds the same class name OnCreate used: the sanitized path prefix plus
                    // the ID.
                    AddWmiItemToQueue(new WmiQueueItem(scope, string.Format("{0}{1}", prefix, treeNode.ID), WmiQueueItemAction.RemoveObject));
                    break;

                case StateTreeNodeType.NodeLog:
                    string logScope = WmiSettings.UseStaticRoot ? string.Format(@"{0}\{1}", WmiManager.StartNamespace, WmiSettings.RootStatic) : scope;
                    // Uses the same root choice as OnCreate, so the delete targets the scope where
                    // the log class was created.
                    AddWmiItemToQueue(new WmiQueueItem(logScope, string.Format("{0}{1}", prefix, treeNode.ID), WmiQueueItemAction.RemoveObject));
                    break;

                case StateTreeNodeType.NodeValue:
                    if (treeNode.ParentNode != null)
                    {
                        scope = string.Format(@"{0}\{1}", WmiManager.StartNamespace, WmiSettings.RootDynamic);
                        string objectName = string.Format("{0}{1}", GetPrefixClassName(treeNode.ParentNode.Path), treeNode.ParentNode.ID);
                        // Removal needs only the property name, so the value slot is null.
                        AddWmiItemToQueue(new WmiQueueItem(scope, objectName, new WmiVariable(treeNode.ID, "", null), WmiQueueItemAction.RemoveValue));
                    }
                    break;
            }
        }

        public void OnValueChanged(object oldValue, IStateTreeNode treeNode)
        {
            if (!CheckProviderEnable())
                return;

            // Only value nodes with a parent map to a WMI property; every other change is ignored
            // here.
            if (StateTreeNodeType.NodeValue != treeNode.NodeType)
                return;

            if (treeNode.ParentNode == null)
                return;

            IStateTreeValue treeValue = (IStateTreeValue)treeNode;
            string scope = string.Format(@"{0}\{1}", WmiManager.StartNamespace, WmiSettings.RootDynamic);
            string objectName = string.Format(@"{0}{1}", GetPrefixClassName(treeValue.ParentNode.Path), treeValue.ParentNode.ID);

            // The matrix test comes before the object test, so a parent that is both is treated as
            // a matrix.
            if (treeNode.ParentNode is IStateTreeMatrix)
            {
                string valueID = treeNode.ID;

                // The row a matrix cell belongs to comes from the value's Tag; a missing or
                // non-string Tag logs a warning and drops the change.
                string rowID = treeValue.Tag as string;
                if (string.IsNullOrEmpty(rowID))
                {
                    DebugLog.DoDbgLog("WmiStateTreeExtender", "ValueChanged", string.Format("Can`t update wmi variable value: {0}\\{1} because variable is empty", scope, objectName), EVT_LOG_TYPE.LOG_WARNING);
                    return;
                }
                AddWmiItemToQueue(new WmiQueueItem(scope, objectName, new WmiVariable(rowID, valueID, GetValue(treeValue)), WmiQueueItemAction.ValueChanged));
                return;
            }

            if (treeNode.ParentNode is IStateTreeObject)
            {

                // An object parent has a single instance, so the value ID goes first and the fixed
                // string "1" goes second, unlike the matrix case, where the row ID comes first.
                AddWmiItemToQueue(new WmiQueueItem(scope, objectName, new WmiVariable(treeNode.ID, "1", GetValue(treeValue)), WmiQueueItemAction.ValueChanged));
            }
        }

        /// <summary>
        /// Обновление узла 
        /// </summary>
        /// <param name="treeNode">узел</param>
        public void OnObjectChanged(IStateTreeNode treeNode)
        {
            if (!CheckProviderEnable())
                return;

            // Only Matrix and Log nodes, or any other kind not listed, get past this switch. The
            // node must also implement IStateTreeMatrixChange or nothing happens. The code relies
            // on it being an IStateTreeMatrix too, because matrix.Path is read below.
            switch (treeNode.NodeType)
            {
                case StateTreeNodeType.None:
                case StateTreeNodeType.NodeValue:
                case StateTreeNodeType.NodeObject:
                case StateTreeNodeType.NodeNamespace:
                    return;
            }

            IStateTreeMatrixChange matrixEvent = treeNode as IStateTreeMatrixChange;
            if (matrixEvent == null)
                return;

            IStateTreeMatrix matrix = treeNode as IStateTreeMatrix;
            // A log with UseStaticRoot set maps to the static root, which matches where OnCreate
            // put its class.
            string scopeName = treeNode.NodeType == StateTreeNodeType.NodeLog && WmiSettings.UseStaticRoot ? WmiSettings.RootStatic : WmiSettings.RootDynamic;
            string scope = string.Format(@"{0}\{1}", WmiManager.StartNamespace, scopeName);
            string objectName = string.Format(@"{0}{1}", GetPrefixClassName(matrix.Path), matrix.ID);
            switch (matrixEvent.ChangeEventType)
            {
                case MatrixChangeEventType.CreateColumn:
                    List<KeyValuePair<string, StateTreeVariableType>> columnList = new List<KeyValuePair<string, StateTreeVariableType>>();
                    foreach (KeyValuePair<string, StateTreeVariableType> column in matrix.Columns)
                    {
                        columnList.Add(column);
                    }
                    // Only the last entry of Columns is sent, so the new column must be the last
                    // one enumerated. Example: columns Name and Load give one property, Load. An
                    // empty column set queues nothing.
                    if (columnList.Count == 0)
                        return;
                    KeyValuePair<string, StateTreeVariableType> columnName = columnList[columnList.Count - 1];
                    CimType variableType = WmiManager.TranslateVariableTypeToCim(columnName.Value);
                    WmiVariable wmiVariable = new WmiVariable(columnName.Key, "", variableType);
                    AddWmiItemToQueue(new WmiQueueItem(scope, objectName, wmiVariable, WmiQueueItemAction.ObjectCreateColumn));
                    break;

                case MatrixChangeEventType.InsertRow:
                    switch (treeNode.NodeType)
                    {
                        case StateTreeNodeType.NodeMatrix:
                            // The row being inserted is named by matrix.Tag. If the Tag is empty
                            // or the row is missing from MatrixValues, a warning is logged and the
                            // row is dropped.
                            string rowID = matrix.Tag as string;
                            if (string.IsNullOrEmpty(rowID))
                            {
                                DebugLog.DoDbgLog("WmiStateTreeExtender", "InsertRow", "Can`t insert row, because RowId is empty", EVT_LOG_TYPE.LOG_WARNING);
                                return;
                            }

                            if (!matrix.MatrixValues.ContainsKey(rowID))
                            {
                                DebugLog.DoDbgLog("WmiStateTreeExtender", "InsertRow", "Can`t insert row, because row values can`t find", EVT_LOG_TYPE.LOG_WARNING);
                                return;
                            }
                            List<IStateTreeValue> values = matrix.MatrixValues[rowID];
                            List<WmiVariable> wmiVariables = new List<WmiVariable>();
                            foreach (IStateTreeValue columnValue in values)
                            {
                                object columnValueObject = GetValue(columnValue);
                                // Each cell is sent with its Tag first, which must be a string or
                                // the cast throws InvalidCastException, and its ID second.
                                wmiVariables.Add(new WmiVariable((string)columnValue.Tag, columnValue.ID, columnValueObject));
                            }
                            AddWmiItemToQueue(new WmiQueueItem(scope, objectName, new WmiVariable("", "", wmiVariables), WmiQueueItemAction.ObjectInsertRow));
                            break;


                        case StateTreeNodeType.NodeLog:
                            IStateTreeLog treeLog = treeNode as IStateTreeLog;
                            {
                                List<WmiVariable> logVariables = new List<WmiVariable>();
                                // For a log, every row in MatrixValues is flattened into one list
                                // and sent as one insert, not just the newest row.
                                foreach (var logRow in treeLog.MatrixValues)
                                {
                                    foreach (var logRowValue in logRow.Value)
                                    {
                                        object columnValueObject = GetValue(logRowValue);
                                        logVariables.Add(new WmiVariable((string)logRowValue.Tag, logRowValue.ID, columnValueObject));
                                    }
                                }

                                AddWmiItemToQueue(new WmiQueueItem(scope, objectName, new WmiVariable("", "", logVariables), WmiQueueItemAction.ObjectInsertRow));

                                // The cleanup check runs only here, on log inserts. Because the
                                // timestamp is shared, the cleanup is queued only for the log
                                // whose insert comes after the period has passed. Example: a
                                // StaticStorageTime of 7 deletes rows whose creation_time_ticks is
                                // below the ticks of Now minus 7 days.
                                if ((DateTime.Now - autoCleanerLastExecute).TotalHours >= autoCleanerHourPeriod)
                                {
                                    DateTime deletePeriodSpan = DateTime.Now.AddDays(-1 * WmiSettings.StaticStorageTime);
                                    WmiCondition condition = new WmiCondition("creation_time_ticks", deletePeriodSpan.Ticks, Condition.Less);
                                    AddWmiItemToQueue(new WmiQueueItem(scope, objectName, new WmiVariable("", "", condition), WmiQueueItemAction.RemoveRowByCondition));
                                    autoCleanerLastExecute = DateTime.Now;
                                }
                            }
                            break;
                    }
                    break;

                case MatrixChangeEventType.UpdateRow:
                    // Only matrices send row updates; an UpdateRow on a log is ignored.
                    if (treeNode.NodeType == StateTreeNodeType.NodeMatrix)
                    {
                        string rowID = matrix.Tag as string;
                        if (string.IsNullOrEmpty(rowID))
                        {
                            DebugLog.DoDbgLog("WmiStateTreeExtender", "UpdateRow", "Can`t update row, because RowId is empty", EVT_LOG_TYPE.LOG_WARNING);
                            return;
                        }

                        if (!matrix.MatrixValues.ContainsKey(rowID))
                        {
                            DebugLog.DoDbgLog("WmiStateTreeExtender", "UpdateRow", "Can`t update row, because row values can`t find", EVT_LOG_TYPE.LOG_WARNING);
                            return;
                        }
                        List<IStateTreeValue> values = matrix.MatrixValues[rowID];
                        List<WmiVariable> wmiVariables = new List<WmiVariable>();
                        foreach (IStateTreeValue columnValue in values)
                        {
                            object columnValueObject = GetValue(columnValue);
                            wmiVariables.Add(new WmiVariable((string)columnValue.Tag, columnValue.ID, columnValueObject));
                        }
                        AddWmiItemToQueue(new WmiQueueItem(scope, objectName, new WmiVariable("", "", wmiVariables), WmiQueueItemAction.ObjectUpdateRow));
                    }
                    break;

                case MatrixChangeEventType.RemoveRow:
                    List<string> rowList = new List<string>();
                    // The list holds the rows that still exist, not the removed ones; the worker
                    // deletes every WMI row missing from it. Example: WMI has A, B and C, and the
                    // keys are A and C, so B is deleted.
                    foreach (string rowKey in matrix.Keys)
                    {
                        rowList.Add(rowKey);
                    }
                    AddWmiItemToQueue(new WmiQueueItem(scope, objectName, new WmiVariable("", "", rowList), WmiQueueItemAction.ObjectRemoveRow));
                    break;

                case MatrixChangeEventType.ClearValues:
                    AddWmiItemToQueue(new WmiQueueItem(scope, objectName, WmiQueueItemAction.ObjectClearValues));
                    break;

                case MatrixChangeEventType.RemoveColumns:
                    AddWmiItemToQueue(new WmiQueueItem(scope, objectName, WmiQueueItemAction.ObjectRemoveColumns));
                    break;
            }
        }

        public override void Close()
        {
            // Signals the worker and waits up to 3000 ms before the base class deletes the dynamic
            // root, so a batch being applied is not written into a removed namespace. If the wait
            // times out, the reference is dropped anyway, and items still queued are not applied.
            // A second call skips this block because the field is null.
            if (queueThread != null)
            {
                threadEnable = false;
                queueThread.Join(3000);
                queueThread = null;
            }

            base.Close();
        }

        #region потоковые методы

        private void QueueMonitorThread()
        {
            while (threadEnable)
            {
                // An empty queue is polled every 10 ms; the lock is taken only when there is
                // something to move.
                if (queueItems.Count == 0)
                {
                    Thread.Sleep(10);
                    continue;
                }

                List<WmiQueueItem> itemList = new List<WmiQueueItem>();
                // The batch is moved out under the lock and applied outside it, so handlers can
                // keep adding items while slow WMI calls run.
                lock (queueItemsLocker)
                {
                    itemList.AddRange(queueItems);
                    queueItems.Clear();
                }

                // Items run in the order they were added, so a class is created before its
                // properties and rows are written.
                foreach (WmiQueueItem queueItem in itemList)
                {
                    ApplyWmiQueueItem(queueItem);
                }
            }
        }

        /// <summary>
        /// Добавляет элемент в очередь
        /// </summary>
        /// <param name="item">элемент</param>
        private void AddWmiItemToQueue(WmiQueueItem item)
        {
            lock (queueItemsLocker)
            {
                queueItems.Add(item);
            }
        }

        /// <summary>
        /// Выполняет действие из очереди в WMI
        /// </summary>
        /// <param name="queueItem">очередь для Wmi действие</param>
        private void ApplyWmiQueueItem(WmiQueueItem queueItem)
        {
            string scope = queueItem.Scope;
            switch (queueItem.ActionType)
            {
                case WmiQueueItemAction.CreateNamespace:
                    // This is the only failure here that sets Error; after it, CheckProviderEnable
                    // is false and all later handlers and Close skip their WMI work.
                    if (!wmiManager.CreateNamespace(scope))
                    {
                        WmiError.Error = true;
                        WmiError.WmiErrorType |= WmiErrorType.CreateNodeFailed;
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "CreateNamespace", string.Format("Can`t create wmi namespace: {0}", scope), EVT_LOG_TYPE.LOG_WARNING);
                    }
                    break;

                case WmiQueueItemAction.CreateObject:
                    // A failed create is only logged; later items for this class still run and
                    // fail on their own.
                    if (!wmiManager.CreateObject(scope, queueItem.ClassName))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "CreateObject", string.Format("Can`t create wmi object: {0}\\{1}", scope, queueItem.ClassName), EVT_LOG_TYPE.LOG_WARNING);
                    }
                    break;

                case WmiQueueItemAction.CreateValue:
                    WmiVariable variable = queueItem.WmiVariable;
                    // Unboxes the CimType that OnCreate put in Value; a payload of another type
                    // would throw InvalidCastException on the worker thread.
                    CimType type = (CimType)variable.Value;
                    if (!wmiManager.AddVariable(scope, queueItem.ClassName, variable.Variable, type))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "AddVariable", string.Format("Can`t create wmi variable: {0}\\{1}\\{2}", scope, queueItem.ClassName, variable.Variable), EVT_LOG_TYPE.LOG_WARNING);
                    }
                    break;

                case WmiQueueItemAction.RemoveNamespace:
                    if (!wmiManager.DeleteNamespace(scope, queueItem.ClassName))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "DeleteNamespace", string.Format("Can`t delete wmi namespace: {0}\\{1}", scope, queueItem.ClassName), EVT_LOG_TYPE.LOG_WARNING);
                    }
                    break;

                case WmiQueueItemAction.RemoveObject:
                    if (!wmiManager.DeleteObject(scope, queueItem.ClassName))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "DeleteObject", string.Format("Can`t delete wmi object: {0}\\{1}", scope, queueItem.ClassName), EVT_LOG_TYPE.LOG_WARNING);
                    }
                    break;

                case WmiQueueItemAction.RemoveValue:
                    if (!wmiManager.DeleteVariable(scope, queueItem.ClassName, queueItem.WmiVariable.Variable))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "DeleteVariable", string.Format("Can`t delete wmi variable: {0}\\{1}\\{2}", scope, queueItem.ClassName, queueItem.WmiVariable.Variable), EVT_LOG_TYPE.LOG_WARNING);
                    }
                    break;

                case WmiQueueItemAction.ValueChanged:
                    if (!wmiManager.SetVariableValue(scope, queueItem.ClassName, queueItem.WmiVariable))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "ValueChanged", string.Format("Can`t update wmi variable value: {0}\\{1}\\{2} = {3}", scope, queueItem.ClassName, queueItem.WmiVariable.Variable, queueItem.WmiVariable.Value), EVT_LOG_TYPE.LOG_WARNING);
                    }
                    break;

                case WmiQueueItemAction.ObjectCreateColumn:
                    WmiVariable columnVariable = queueItem.WmiVariable;
                    CimType columnType = (CimType)columnVariable.Value;
                    if (!wmiManager.AddVariable(scope, queueItem.ClassName, columnVariable.Variable, columnType))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "AddVariable", string.Format("Can`t create wmi variable: {0}\\{1}\\{2}", scope, queueItem.ClassName, columnVariable.Variable), EVT_LOG_TYPE.LOG_WARNING);
                    }
                    break;

                case WmiQueueItemAction.ObjectInsertRow:
                    // The payload is the list of cells built in OnObjectChanged, each holding a
                    // Tag, a cell ID and a converted value.
                    if (!wmiManager.InsertRow(scope, queueItem.ClassName, (List<WmiVariable>)queueItem.WmiVariable.Value))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "InsertRow", string.Format("Can`t insert row fro wmi class: {0}\\{1}", scope, queueItem.ClassName), EVT_LOG_TYPE.LOG_WARNING);
                    }
                    break;

                case WmiQueueItemAction.ObjectUpdateRow:
                    if (!wmiManager.UpdateRow(scope, queueItem.ClassName, (List<WmiVariable>)queueItem.WmiVariable.Value))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "UpdateRow", string.Format("Can`t update row for wmi class: {0}\\{1}", scope, queueItem.ClassName), EVT_LOG_TYPE.LOG_WARNING);
                    }
                    break;

                case WmiQueueItemAction.ObjectRemoveRow:
                    List<string> rowValues = (List<string>)queueItem.WmiVariable.Value;

                    // The qualifier names returned for the class are treated as row IDs. Each one
                    // not in the keep list is deleted; a failed delete is logged and the loop goes
                    // on.
                    List<string> qualiferList = wmiManager.GetAllQualifiers(scope, queueItem.ClassName);
                    foreach (var qualifer in qualiferList)
                    {
                        if (rowValues.Contains(qualifer))
                            continue;
                        if (!wmiManager.DeleteRow(scope, queueItem.ClassName, qualifer))
                        {
                            DebugLog.DoDbgLog("WmiStateTreeExtender", "RemoveRow", string.Format("Can`t remove  row: {0}\\{1} with row id:{2}", scope, queueItem.ClassName, qualifer), EVT_LOG_TYPE.LOG_WARNING);
                        }
                    }
                    break;

                case WmiQueueItemAction.ObjectClearValues:
                    if (!wmiManager.ClearAllRows(scope, queueItem.ClassName))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "ClearValues", string.Format("Can`t clear items for: {0}\\{1}", scope, queueItem.ClassName), EVT_LOG_TYPE.LOG_WARNING);
                    }
                    break;

                case WmiQueueItemAction.ObjectRemoveColumns:
                    if (!wmiManager.ClearAllVariables(scope, queueItem.ClassName))
                    {
                        DebugLog.DoDbgLog("WmiStateTreeExtender", "ClearAllVariables", string.Format("Can`t delete wmi variable: {0}\\{1}", scope, queueItem.ClassName), EVT_LOG_TYPE.LOG_WARNING);
                    }
                    break;

                case WmiQueueItemAction.RemoveRowByCondition:
                    WmiCondition condition = (WmiCondition)queueItem.WmiVariable.Value;
                    // The result is not checked, so a failed cleanup leaves no log entry.
                    wmiManager.DeleteRowsByCondition(scope, queueItem.ClassName, condition);
                    break;
            }
        }

        #endregion
    }
}
