/*
 * Looks up an item's state by string id and announces state changes.
 */
namespace D23API.Crud
{
    public delegate void StateChangedEventHandler<TState>(string id, TState state);
    public interface IStateProvider<TState>
    {
        TState GetState(string id);
        event StateChangedEventHandler<TState> StateChanged;
    }
}
