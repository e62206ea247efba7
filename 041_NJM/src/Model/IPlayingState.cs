using System.Collections.Generic;

namespace NJM.Model
{
    /// <summary>
    /// The buttons a player is playing now, with their positions and states.
    /// </summary>
    public interface IPlayingState : IEnumerable<IPlayingButton>
    {
    }
}
