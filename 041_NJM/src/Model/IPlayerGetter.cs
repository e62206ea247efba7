/*
 * Declares a call that asks for a remote player's state by instance id.
 */
namespace NJM.Model {
    public interface IPlayerGetter
    {
        void GetRemotePlayerState(string instance_id);
    }
}
