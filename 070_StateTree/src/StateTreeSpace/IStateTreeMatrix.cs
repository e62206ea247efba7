/*
 * A matrix node: named typed columns and keyed rows, with cell and whole-row writes, reads, row
 * deletion and clearing, plus the inherited node contracts.
 */
using System.Collections;
using System.Collections.Generic;

namespace StateTree.StateTreeSpace
{
	public interface IStateTreeMatrix : IStateTreeNode, IStateTreeChange, IStateTreeParent, IStateTreeFinder
	{
		IEnumerable Columns { get; }
		IEnumerable Keys { get; }
		object Tag { get; set; }
		Dictionary<string, List<IStateTreeValue>> MatrixValues { get; }
		void AddColumn(string name, StateTreeVariableType columnType);
		bool SetValue(string column, string row, object value);
		/// <summary>
		/// Writes several cells of one row at once, keyed by column name.
		/// </summary>
		bool SetValue(string row, Dictionary<string, object> values);
		object GetValue(string column, string row);
		StateTreeVariableType GetColumnType(string column);
		bool KeyExists(string key);
		void DeleteRow(string key);
		void ClearRows();
		void ClearAll();
	}
}
