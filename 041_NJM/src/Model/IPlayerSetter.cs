/*
 * Declares a call that pushes a player's state to a remote side.
 */
namespace NJM.Model
{
    public interface IPlayerSetter
    {
        void SetRemotePlayerState(IPlayer player);
    }
}
