/*
 * Exposes which kind of matrix change an event carries.
 */
namespace StateTree.StateTreeSpace
{
	public interface IStateTreeMatrixChange
	{
		MatrixChangeEventType ChangeEventType { get; }
	}
}
