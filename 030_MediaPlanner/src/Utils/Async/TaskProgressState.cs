/*
 * Lists task lifecycle states; NotStarted is value zero, so a new TaskProgress starts in that
 * state.
 */
namespace Utils.Async
{
    public enum TaskProgressState
    {
        NotStarted,
        Working,
        Completed,
        Canceled,
        Failed
    }
}
