/*
 * Three conflict handling modes; DisallowAction is a second name for Disallow.
 */
namespace MediaPlanner.ObjectModel
{
    public enum ConflictWorkType
    {
        Disallow,
        AllowWithConflict,
        AllowWithoutConflict,

        DisallowAction = Disallow
    }
}
