/*
 * Kinds of matrix change, from column creation to row and column removal.
 */
namespace StateTree.StateTreeSpace
{
	public enum MatrixChangeEventType
	{
		None = 0,
		CreateColumn = 1,
		InsertRow = 2,
		UpdateRow = 3,
		ClearValues = 4,
		RemoveRow = 5,
		RemoveColumns = 6
	}
}
