/*
 * Stores application state in WMI by treating each WMI class as a table, where properties are
 * columns, instances are rows, and a string property named by QualifierName ("Index") holds each
 * row's key. WmiManager is the entry point: it holds an IWmiHelper, checks for existence before
 * creating namespaces, classes and properties, and forwards every other call unchanged.
 * WmiHelperSync does the work through System.Management and opens the class again from its scope
 * and class path on each call. Each of its public methods catches exceptions and reports failure
 * as false or as a partial list; all but the existence checks also log the exception through
 * DebugLog. DeleteVariable removes a column by taking a copy of each row's values, deleting the
 * rows, changing and putting the class, and then writing the remaining values back by key.
 */
using System;
using System.Collections.Generic;
using System.Management;
using Solrovan.Sys;
using StateTree.StateTreeSpace;

namespace StateTree.WMISpace
{
    /// <summary>
    /// One value to write: the property name, the row key that goes into the Index property, and
    /// the value itself.
    /// </summary>
    public class WmiVariable
    {
        public WmiVariable(string variable, string keyValue, object value)
        {
            Variable = variable;
            KeyValue = keyValue;
            Value = value;
        }
        public string Variable { get; set; }
        public string KeyValue { get; set; }
        public object Value { get; set; }
    }

    /// <summary>
    /// A single comparison that DeleteRowsByCondition turns into the WHERE clause of a WQL query.
    /// </summary>
    public class WmiCondition
    {
        public WmiCondition(string variable, object value, Condition condition)
        {
            Variable = variable;
            Value = value;
            Condition = condition;
        }
        public string Variable { get; set; }
        public object Value{ get; set; }
        public Condition Condition { get; set; }
        /// <summary>
        /// Maps Condition to a WQL operator; any value other than Less or More falls to "=",
        /// including values outside the three named cases.
        /// </summary>
        public string ConditionSign
        {
            get
            {
                switch (Condition)
                {
                    case Condition.Less:
                        return "<";
                    case Condition.More:
                        return ">";
                    case Condition.Equal:
                        return "=";
                    default:
                        return "=";
                }
            }
        }
    }

    public class CmnWmiHelper
    {
        /// <summary>
        /// This is the name of the string property that AddVariable marks with the "key" qualifier.
        /// Its value is the row key that KeyExists, UpdateVariable, DeleteRowOfValues and
        /// GetAllQualifiers match on.
        /// </summary>
        protected string QualifierName = "Index";

        /// <summary>
        /// Performs a linear scan over the instances. The comparison uses "as string", so an Index
        /// value that is null or not a string reads as null and matches only a null keyValue.
        /// </summary>
        protected bool KeyExists(string keyValue, ManagementObjectCollection collect)
        {
            foreach (ManagementBaseObject o in collect)
            {
                var obj = (ManagementObject)o;
                if (obj.Properties[QualifierName].Value as string == keyValue)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class WmiHelperSync : CmnWmiHelper, IWmiHelper
    {
        /// <summary>
        /// Creates a __Namespace instance whose Name is the child name; for example, root
        /// "root\cimv2" with name "Applications" produces root\cimv2\Applications. Empty or null
        /// arguments return false before any WMI call.
        /// </summary>
        public bool AddNamespace(string rootNamespace, string nameSpace)
        {
            try
            {
                if (string.IsNullOrEmpty(rootNamespace) || string.IsNullOrEmpty(nameSpace))
                {
                    return false;
                }
                var ns = new ManagementClass(string.Format(@"{0}:__Namespace", rootNamespace));
                var instance = ns.CreateInstance();
                instance["Name"] = nameSpace;
                instance.Put();
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("WmiStateTreeExtender", "AddNamespace", string.Format("Exception: {0}", ex.Message), EVT_LOG_TYPE.error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Building the ManagementObject from a path does not contact WMI. Get() binds to the
        /// object and throws if the namespace is missing, and that exception becomes false.
        /// </summary>
        public bool NamespaceExists(string rootNamespace, string nameSpace)
        {
            try
            {
                if (string.IsNullOrEmpty(rootNamespace) || string.IsNullOrEmpty(nameSpace))
                {
                    return false;
                }
                var ns = new ManagementObject(string.Format(@"{0}:__Namespace.Name='{1}'", rootNamespace, nameSpace));
                if (ns == null)
                {
                    return false;
                }
                ns.Get();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the same "{root}:__Namespace.Name='{name}'" path as NamespaceExists. Delete removes
        /// that child namespace, and a missing namespace ends in the logged catch.
        /// </summary>
        public bool DeleteNamespace(string rootNamespace, string nameSpace)
        {
            try
            {
                if (string.IsNullOrEmpty(rootNamespace) || string.IsNullOrEmpty(nameSpace))
                {
                    return false;
                }
                var ns = new ManagementObject(string.Format(@"{0}:__Namespace.Name='{1}'", rootNamespace, nameSpace));
                ns.Delete();
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("WmiStateTreeExtender", "DeleteNamespace", string.Format("Exception: {0}", ex.Message), EVT_LOG_TYPE.error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A ManagementClass with an empty path in the given scope becomes a new class once __Class
        /// is set. Put writes it, so the class exists with only system properties until AddVariable
        /// adds columns.
        /// </summary>
        public bool AddClass(string scope, string className)
        {
            try
            {
                new ManagementClass(scope, string.Empty, null) { ["__Class"] = className }.Put();
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("WmiStateTreeExtender", "AddClass", string.Format("Exception: {0}", ex.Message), EVT_LOG_TYPE.error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Binds on Get() in the same way as NamespaceExists: a missing class or an invalid scope
        /// throws, and that exception is returned as false.
        /// </summary>
        public bool ClassExists(string scope, string className)
        {
            try
            {
                var managementScope = new ManagementScope(scope);
                var managementPath = new ManagementPath(className);
                var mc = new ManagementClass(managementScope, managementPath, new ObjectGetOptions());
                if (mc == null)
                {
                    return false;
                }
                mc.Get();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public bool DeleteClass(string scope, string className)
        {
            try
            {
                var managementScope = new ManagementScope(scope);
                var managementPath = new ManagementPath(className);
                var mc = new ManagementClass(managementScope, managementPath, new ObjectGetOptions());
                mc.Delete();
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("WmiStateTreeExtender", "DeleteClass", string.Format("Exception: {0}", ex.Message), EVT_LOG_TYPE.error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds the requested property and the Index key property in a single Put, so any class
        /// that has a column also has a row key. The class must already exist;
        /// WmiManager.CreateObject ensures this through ClassExists and AddClass.
        /// </summary>
        public bool AddVariable(string scope, string className, string variable, CimType cimType)
        {
            try
            {
                var managementScope = new ManagementScope(scope);
                var managementPath = new ManagementPath(className);
                var mc = new ManagementClass(managementScope, managementPath, new ObjectGetOptions())
                {
                    Properties = 
                    {
                        {variable, cimType, false},
                        { QualifierName, CimType.String, false}
                    }
                };
                // The "key" qualifier makes Index the property that identifies an instance, which
                // lets several rows with different Index values exist side by side.
                mc.Properties[QualifierName].Qualifiers.Add("key", true);
                mc.Put();
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("WmiStateTreeExtender", "AddVariable", string.Format("Exception: {0}", ex.Message), EVT_LOG_TYPE.error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// GetPropertyValue on the class definition throws for a property name the class does not
        /// have, which yields false. A property that is defined returns its default without error.
        /// </summary>
        public bool VariableExists(string scope, string className, string variable)
        {
            try
            {
                var managementScope = new ManagementScope(scope);
                var managementPath = new ManagementPath(className);
                var mc = new ManagementClass(managementScope, managementPath, new ObjectGetOptions());
                mc.GetPropertyValue(variable);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exceptions inside the write are caught by UpdateVariable itself, so this catch covers
        /// only opening the class.
        /// </summary>
        public bool UpdateVariableValue(string scope, string className, WmiVariable wmiVariable)
        {
            try
            {
                var managementScope = new ManagementScope(scope);
                var managementPath = new ManagementPath(className);
                var mc = new ManagementClass(managementScope, managementPath, new ObjectGetOptions());
                return UpdateVariable(mc, wmiVariable);
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("WmiStateTreeExtender", "UpdateVariableValue", string.Format("Exception: {0}", ex.Message), EVT_LOG_TYPE.error);
                return false;
            } 
        }

        /// <summary>
        /// Inserts or updates by key. Example: with no rows, {Variable="Count", KeyValue="1",
        /// Value=5} creates an instance with Count=5 and Index="1". A second call with KeyValue="2"
        /// adds another instance. A call with KeyValue="1" and Value=7 rewrites Count on the
        /// existing instance.
        /// </summary>
        private bool UpdateVariable(ManagementClass mc, WmiVariable wmiVariable)
        {
            try
            {
                ManagementObjectCollection collect = mc.GetInstances();
                int i = collect.Count;
                // An empty class gets its first row, keyed by KeyValue.
                if (collect.Count == 0)
                {
                    var obj = mc.CreateInstance();
                    // ReSharper disable once PossibleNullReferenceException
                    obj.Properties[wmiVariable.Variable].Value = wmiVariable.Value;
                    obj.Properties[QualifierName].Value = wmiVariable.KeyValue;
                    obj.Put();
                    return true;
                }
                // Rows exist but none carries this key, so a new instance is created instead of
                // changing another row.
                if (!KeyExists(wmiVariable.KeyValue, collect))
                {
                    var obj = mc.CreateInstance();
                    obj.Properties[wmiVariable.Variable].Value = wmiVariable.Value;
                    obj.Properties[QualifierName].Value = wmiVariable.KeyValue;
                    obj.Put();
                    return true;
                }
                // The key is present, so each instance whose Index equals KeyValue receives the
                // value and is put back; the other instances are left untouched.
                foreach (var o in collect)
                {
                    var obj = (ManagementObject) o;
                    if (obj.Properties[QualifierName].Value as string != wmiVariable.KeyValue)
                    {
                        continue;
                    }
                    obj.Properties[wmiVariable.Variable].Value = wmiVariable.Value;
                    obj.Properties[QualifierName].Value = wmiVariable.KeyValue;
                    obj.Put();
                }
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("WmiStateTreeExtender", "UpdateVariableValue", string.Format("Exception: {0}", ex.Message), EVT_LOG_TYPE.error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies each WmiVariable through UpdateVariable in list order. The first entry with a
        /// new key creates the instance, and later entries with the same key find and update it.
        /// The loop ignores each UpdateVariable result, and that method logs its own failures, so
        /// this method returns true unless opening the class throws.
        /// </summary>
        public bool InsertRow(string scope, string className, List<WmiVariable> row)
        {
            try
            {
                var managementScope = new ManagementScope(scope);
                var managementPath = new ManagementPath(className);
                var mc = new ManagementClass(managementScope, managementPath, new ObjectGetOptions());
                foreach (var wmiVariable in row)
                {
                    UpdateVariable(mc, wmiVariable);
                }
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("WmiStateTreeExtender", "InsertRow", string.Format("Exception: {0}", ex.Message), EVT_LOG_TYPE.error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Has the same body as InsertRow. Whether each entry inserts or updates depends only on
        /// whether its key already exists.
        /// </summary>
        public bool UpdateRow(string scope, string className, List<WmiVariable> row)
        {
            try
            {
                var managementScope = new ManagementScope(scope);
                var managementPath = new ManagementPath(className);
                var mc = new ManagementClass(managementScope, managementPath, new ObjectGetOptions());
                foreach (var wmiVariable in row)
                {
                    UpdateVariable(mc, wmiVariable);
                }
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("WmiStateTreeExtender", "UpdateRow", string.Format("Exception: {0}", ex.Message), EVT_LOG_TYPE.error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes every instance, removes oldName from the class definition, puts the class, and
        /// then adds newName with the CIM type taken from the instances. Existing rows are not
        /// recreated, so the class has no instances afterwards.
        /// </summary>
        public bool RenameVariable(string scope, string className, string oldName, string newName)
        {
            try
            {
                var managementScope = new ManagementScope(scope);
                var managementPath = new ManagementPath(className);
                var mc = new ManagementClass(managementScope, managementPath, new ObjectGetOptions());
                var collect = mc.GetInstances();
                if (collect == null)
                {
                    return true;
                }
                // Stays String when there are no instances. Otherwise it ends as the type of
                // oldName on the last instance enumerated.
                var cimType = CimType.String;
                foreach (var o in collect)
                {
                    var obj = (ManagementObject) o;
                    cimType = obj.Properties[oldName].Type;
                    obj.Properties.Remove(oldName);
                    obj.Delete();
                }
                mc.Properties.Remove(oldName);
                mc.Put();
                // AddVariable catches and logs its own errors, so this method returns true whether
                // or not the new property was added.
                AddVariable(scope, className, newName, cimType);
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("WmiStateTreeExtender", "RenameVariable", string.Format("Exception: {0}", ex.Message), EVT_LOG_TYPE.error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes a column while keeping the other values of each row. Example: rows {Index="1",
        /// A=5, B=7} and {Index="2", A=6, B=8}, deleting B. The saved values are [A=5] and [A=6]
        /// under keys "1" and "2". The instances are deleted and B is removed from the class, then
        /// A=5 is written under "1" and A=6 under "2". A row whose only properties were the key and
        /// B is not recreated.
        /// </summary>
        public bool DeleteVariable(string scope, string className, string variable)
        {
            try
            {
                var managementScope = new ManagementScope(scope);
                var managementPath = new ManagementPath(className);
                var mc = new ManagementClass(managementScope, managementPath, new ObjectGetOptions());
                var collect = mc.GetInstances();
                if (collect == null)
                {
                    return true;
                }
                // Parallel lists indexed by enumeration order: rowsToInsert[i] holds the remaining
                // properties of instance i, and rowKeys[i] holds its Index value.
                var rowsToInsert = new List<List<PropertyData>>();
                var rowKeys = new List<string>();
                foreach (var o in collect)
                {
                    var insertRow = new List<PropertyData>();
                    var obj = (ManagementObject) o;
                    foreach (var prop in obj.Properties)
                    {
                        // Index is skipped because it is supplied again as KeyValue when the row
                        // is rewritten; the deleted property is skipped because the class will no
                        // longer define it.
                        if (prop.Name == variable || prop.Name == QualifierName)
                        {
                            continue;
                        }
                        insertRow.Add(prop);
                    }
                    rowKeys.Add(obj.Properties[QualifierName].Value as string);
                    obj.Properties.Remove(variable);
                    obj.Delete();
                    rowsToInsert.Add(insertRow);
                }
                mc.Properties.Remove(variable);
                mc.Put();
                // Rows are written back only after the class has been put without the property.
                // The first value for a key creates the instance, and later values with that key
                // update it through UpdateVariable.
                for (int i = 0; i < rowsToInsert.Count; i++)
                {
                    foreach (var prop in rowsToInsert[i])
                    {
                        var wmiVar = new WmiVariable(prop.Name, rowKeys[i], prop.Value);
                        UpdateVariableValue(scope, className, wmiVar);
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("WmiStateTreeExtender", "DeleteVariable", string.Format("Exception: {0}", ex.Message), EVT_LOG_TYPE.error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the Index value of each instance, in enumeration order. A null Index makes
        /// ToString throw, and the catch then returns the keys collected up to that point.
        /// </summary>
        public List<string> GetAllQualifiers( string scope, string className )
        {
            var allQualifiers = new List<string>();
            try
            {
                var managementScope = new ManagementScope(scope);
                var managementPath = new ManagementPath(className);
                var mc = new ManagementClass(managementScope, managementPath, new ObjectGetOptions());
                var collect = mc.GetInstances();
                if (collect == null)
                {
                    return allQualifiers;
                }
                foreach (var o in collect)
                {
                    var obj = (ManagementObject) o;
                    allQualifiers.Add(obj.Properties[QualifierName].Value.ToString());
                }
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("WmiStateTreeExtender", "GetAllQualifiers", string.Format("Exception: {0}", ex.Message), EVT_LOG_TYPE.error);
                return allQualifiers;
            }
            return allQualifiers;
        }

        /// <summary>
        /// Example: Variable "Count", Condition Less, Value 5 builds "SELECT * FROM Cls where Count
        /// &lt; 5". Value goes in through ToString without quoting, so a string comparison needs
        /// the WQL quotes inside Value itself.
        /// </summary>
        public bool DeleteRowsByCondition(string scope, string className, WmiCondition condition)
        {
            try
            {
                var managementScope = new ManagementScope(scope);
                var wmql = new ObjectQuery(string.Format("SELECT * FROM {0} where {1} {2} {3}",
                    className, condition.Variable, condition.ConditionSign, condition.Value.ToString()));
                var searcher = new ManagementObjectSearcher(managementScope, wmql);
                var collection = searcher.Get();
                foreach (var o in collection)
                {
                    var queryObj = (ManagementObject) o;
                    queryObj.Delete();
                }
            }
            catch(Exception ex)
            {
                DebugLog.DoDbgLog("WmiStateTreeExtender", "DeleteRowsByCondition", string.Format("Exception: {0}", ex.Message), EVT_LOG_TYPE.error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes each instance whose Index, converted with ToString, equals rowKey. The key test
        /// does not depend on the property being iterated, so each instance is either deleted on
        /// the first pass or skipped.
        /// </summary>
        public bool DeleteRowOfValues(string scope, string className, string rowKey)
        {
            try
            {
                var managementScope = new ManagementScope(scope);
                var managementPath = new ManagementPath(className);
                var mc = new ManagementClass(managementScope, managementPath, new ObjectGetOptions());
                var collect = mc.GetInstances();
                if (collect == null)
                {
                    return true;
                }
                foreach (var o in collect)
                {
                    var obj = (ManagementObject) o;
                    foreach (PropertyData prop in obj.Properties)
                    {
                        if (obj.Properties[QualifierName].Value.ToString() != rowKey)
                        {
                            continue;
                        }
                        obj.Delete();
                        break;
                    }
                }
                mc.Put();
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("WmiStateTreeExtender", "DeleteRowOfValues", string.Format("Exception: {0}", ex.Message), EVT_LOG_TYPE.error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes every instance but keeps the class and its property definitions, so new rows can
        /// be written straight afterwards.
        /// </summary>
        public bool ClearAllRows( string scope, string className )
        {
            try
            {
                var managementScope = new ManagementScope(scope);
                var managementPath = new ManagementPath(className);
                var mc = new ManagementClass(managementScope, managementPath, new ObjectGetOptions());
                var collect = mc.GetInstances();
                if (collect == null)
                {
                    return true;
                }
                foreach (var o in collect)
                {
                    var obj = (ManagementObject) o;
                    obj.Delete();
                }
                mc.Put();
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("WmiStateTreeExtender", "DeleteRowOfValues", string.Format("Exception: {0}", ex.Message), EVT_LOG_TYPE.error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes every row, then every property; the class is deleted and put back empty, so
        /// the columns that later CreateColumn events add find it.
        /// </summary>
        public bool ClearAllVariables( string scope, string className )
        {
            try
            {
                var managementScope = new ManagementScope(scope);
                var managementPath = new ManagementPath(className);
                var mc = new ManagementClass(managementScope, managementPath, new ObjectGetOptions());
                var collect = mc.GetInstances();
                if (collect == null)
                {
                    return true;
                }
                foreach (var o in collect)
                {
                    var obj = (ManagementObject) o;
                    obj.Delete();
                }
                // The names are copied into a list first because removing them while enumerating
                // mc.Properties would change the collection being enumerated.
                var variables = new List<string>();
                foreach (PropertyData data in mc.Properties)
                {
                    variables.Add(data.Name);
                }
                foreach (var s in variables)
                {
                    mc.Properties.Remove(s);
                }
                mc.Delete();
                mc.Put();
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("WmiStateTreeExtender", "DeleteRowOfValues", string.Format("Exception: {0}", ex.Message),
                    EVT_LOG_TYPE.error);
                return false;
            }
            return true;
        }
    }

    public class WmiHelperAsync : CmnWmiHelper, IWmiHelper
    {
        public bool AddNamespace(string rootNamespace, string nameSpace)
        {
            return false;
        }

        public bool NamespaceExists(string rootNamespace, string nameSpace)
        {
            return false;
        }

        public bool DeleteNamespace(string rootNamespace, string nameSpace)
        {
            return false;
        }

        public bool AddClass(string scope, string className)
        {
            return false;
        }

        public bool ClassExists(string scope, string className)
        {
            return false;
        }

        public bool DeleteClass(string scope, string className)
        {
            return false;
        }

        public bool AddVariable(string scope, string className, string variable, CimType cimType)
        {
            return false;
        }

        public bool RenameVariable(string scope, string className, string oldName, string newName)
        {
            return false;
        }

        public bool DeleteVariable(string scope, string className, string variable)
        {
            return false;
        }

        public bool VariableExists(string scope, string className, string variable)
        {
            return false;
        }

        public bool UpdateVariableValue(string scope, string className, WmiVariable wmiVariable)
        {
            return false;
        }

        public bool InsertRow(string scope, string className, List<WmiVariable> row)
        {
            return false;
        }

        public bool UpdateRow(string scope, string className, List<WmiVariable> row)
        {
            return false;
        }

        public List<string> GetAllQualifiers(string scope, string className)
        {
            return new List<string>();
        }

        public bool DeleteRowsByCondition(string scope, string className, WmiCondition condition)
        {
            return false;
        }

        public bool DeleteRowOfValues(string scope, string className, string rowKey)
        {
            return false;
        }

        public bool ClearAllRows(string scope, string className)
        {
            return false;
        }

        public bool ClearAllVariables(string scope, string className)
        {
            return false;
        }
    }

    /// <summary>
    /// Wraps an IWmiHelper, adds existence checks before create operations, and holds the static
    /// names that make up the namespace path.
    /// </summary>
    public sealed class WmiManager
    {
        private readonly IWmiHelper wmiHelper;

        public WmiManager( IWmiHelper helper )
        {
            wmiHelper = helper;
        }

        public static string SolrovanWmiRoot { get { return @"root\cimv2\Applications\Solrovan"; } }

        /// <summary>
        /// Read from the current process on each access, so each running program gets its own
        /// namespace under SolrovanWmiRoot.
        /// </summary>
        public static string StartNodeName { get { return System.Diagnostics.Process.GetCurrentProcess().ProcessName; } }
        public static string StaticObjectName { get { return "StaticObjectData"; } }
        /// <summary>
        /// Example: for a process named "App", this is root\cimv2\Applications\Solrovan\App.
        /// </summary>
        public static string StartNamespace { get { return string.Format("{0}\\{1}", SolrovanWmiRoot, StartNodeName); } }
        
        /// <summary>
        /// Returns whether a namespace named userDefinedNode exists directly under StartNamespace.
        /// </summary>
        public bool CheckStartNodeIsNotEmpty( string userDefinedNode )
        {
            return wmiHelper.NamespaceExists(StartNamespace, userDefinedNode);
        }

        /// <summary>
        /// Creates each missing level of a backslash-separated path, starting below its first
        /// segment. Example: "root\cimv2\Applications\Solrovan\App" checks cimv2 under root, then
        /// Applications under root\cimv2, and so on, skipping levels that exist. It stops at the
        /// first level that cannot be created, logs it and returns false, and any levels already
        /// created stay in place.
        /// </summary>
        public bool CreateNamespace(string path)
        {
            var splitted = path.Split(new []{'\\'});
            string currentSpace = splitted[0];
            for (int i = 1; i < splitted.Length; i++)
            {
                if (wmiHelper.NamespaceExists(currentSpace, splitted[i]))
                {
                    currentSpace = currentSpace + "\\" + splitted[i];
                    continue;
                }
                if (wmiHelper.AddNamespace(currentSpace, splitted[i]))
                {
                    currentSpace = currentSpace + "\\" + splitted[i];
                    continue;
                }
                DebugLog.DoDbgLog("WmiStateTreeExtender", "CreateNamespace", 
                    string.Format("Can`t create wmi space: {0}\\{1}", currentSpace, splitted[i]), EVT_LOG_TYPE.error);
                return false;
            }
            return true;
        }

        public bool DeleteNamespace( string space, string deletedSpaceName )
        {
            return wmiHelper.DeleteNamespace(space, deletedSpaceName);
        }

        /// <summary>
        /// Idempotent: an existing class returns true and is left unchanged.
        /// </summary>
        public bool CreateObject(string space, string className )
        {
            if (wmiHelper.ClassExists(space, className))
            {
                return true;
            }
            return wmiHelper.AddClass(space, className);
        }
        
        public bool DeleteObject(string space, string deletedObjectName )
        {
            return wmiHelper.DeleteClass(space, deletedObjectName);
        }

        /// <summary>
        /// If the property already exists, this returns true without changing its type.
        /// </summary>
        public bool AddVariable( string scope, string className, string variable, CimType cimType )
        {
            if (wmiHelper.VariableExists(scope, className, variable))
            {
                return true;
            }
            return wmiHelper.AddVariable(scope, className, variable, cimType);
        }

        public bool DeleteVariable( string scope, string className, string variable )
        {
            return wmiHelper.DeleteVariable(scope, className, variable);
        }

        public bool RenameVariable(string scope, string className, string oldName, string newName)
        {
            return wmiHelper.RenameVariable(scope, className, oldName, newName);
        }

        /// <summary>
        /// Every call uses row key "1", so this overload reads and writes a single-row class and
        /// repeated calls update the same instance.
        /// </summary>
        public bool SetVariableValue( string path, string className, string variable, object val )
        {
            return wmiHelper.UpdateVariableValue(path, className, new WmiVariable(variable, "1", val));
        }

        public bool SetVariableValue(string path, string className, WmiVariable wmiVariable)
        {
            return wmiHelper.UpdateVariableValue(path, className, wmiVariable);
        }

        public bool InsertRow( string path, string className, List<WmiVariable> row )
        {
            return wmiHelper.InsertRow(path, className, row);
        }

        public bool UpdateRow( string path, string className, List<WmiVariable> row )
        {
            return wmiHelper.UpdateRow(path, className, row);
        }

        public bool DeleteRow( string scope, string className, string key )
        {
            return wmiHelper.DeleteRowOfValues(scope, className, key);
        }

        public bool DeleteRowsByCondition( string scope, string className, WmiCondition condition )
        {
            return wmiHelper.DeleteRowsByCondition( scope, className, condition );
        }

        public bool ClearAllRows( string scope, string className )
        {
            return wmiHelper.ClearAllRows(scope, className);
        }

        public bool ClearAllVariables( string scope, string className )
        {
            return wmiHelper.ClearAllVariables(scope, className);
        }

        public List<string> GetAllQualifiers( string scope, string className )
        {
            return wmiHelper.GetAllQualifiers( scope, className );
        }

        /// <summary>
        /// Maps the six state-tree types to CIM types, and any other value falls back to String.
        /// TranslateVariableTypeToColumnType reverses this mapping for the same six types.
        /// </summary>
        public static CimType TranslateVariableTypeToCim(StateTreeVariableType columnType)
        {
            switch (columnType)
            {
                case StateTreeVariableType.String:
                    return CimType.String;
                case StateTreeVariableType.Int:
                    return CimType.SInt32;
                case StateTreeVariableType.Long:
                    return CimType.SInt64;
                case StateTreeVariableType.Double:
                    return CimType.Real64;
                case StateTreeVariableType.Bool:
                    return CimType.Boolean;
                case StateTreeVariableType.DateTime:
                    return CimType.DateTime;
                default:
                    return CimType.String;
            }
        }

        /// <summary>
        /// Any CIM type outside the six mapped ones, such as UInt32, becomes String.
        /// </summary>
        public static StateTreeVariableType TranslateVariableTypeToColumnType(CimType variableType)
        {
            switch (variableType)
            {
                case CimType.String:
                    return StateTreeVariableType.String;
                case CimType.SInt32:
                    return StateTreeVariableType.Int;
                case CimType.SInt64:
                    return StateTreeVariableType.Long;
                case CimType.Real64:
                    return StateTreeVariableType.Double;
                case CimType.Boolean:
                    return StateTreeVariableType.Bool;
                case CimType.DateTime:
                    return StateTreeVariableType.DateTime;
                default:
                    return StateTreeVariableType.String;
            }
        }
    }
}
