/*
 * Declares WMI management operations over System.Management: creating, checking and deleting
 * namespaces under a root namespace, classes within a scope, and variables within a class. It also
 * covers writing values and rows, deleting rows by key or condition, and clearing rows or
 * variables. Every member takes its scope or root namespace explicitly, and all members except
 * GetAllQualifiers return bool.
 */
using System.Collections.Generic;
using System.Management;

namespace StateTree.WMISpace
{
	public interface IWmiHelper
	{
		bool AddNamespace(string rootNamespace, string nameSpace);
		bool NamespaceExists(string rootNamespace, string nameSpace);
		bool DeleteNamespace(string rootNamespace, string nameSpace);
		bool AddClass(string scope, string className);
		bool ClassExists(string scope, string className);
		bool DeleteClass(string scope, string className);
		/// <summary>
		/// Variable types are given as System.Management CimType values.
		/// </summary>
		bool AddVariable(string scope, string className, string variable, CimType cimType);
		bool RenameVariable(string scope, string className, string oldName, string newName);
		bool DeleteVariable(string scope, string className, string variable);
		bool VariableExists(string scope, string className, string variable);
		bool UpdateVariableValue(string scope, string className, WmiVariable wmiVariable);
		bool InsertRow(string scope, string className, List<WmiVariable> row);
		bool UpdateRow(string scope, string className, List<WmiVariable> row);
		List<string> GetAllQualifiers(string scope, string className);
		bool DeleteRowsByCondition(string scope, string className, WmiCondition condition);
		bool DeleteRowOfValues(string scope, string className, string rowKey);
		bool ClearAllRows(string scope, string className);
		bool ClearAllVariables(string scope, string className);
	}
}
