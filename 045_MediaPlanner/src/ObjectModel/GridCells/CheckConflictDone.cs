/*
 * A parameterless callback signalling that a conflict check has finished.
 */
namespace MediaPlanner.ObjectModel.GridCells
{
    public delegate void CheckConflictDone();
}
