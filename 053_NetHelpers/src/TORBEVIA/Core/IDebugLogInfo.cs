/*
 * Declares queries for debug log stream ids, a stream's description and the registered options.
 */
using System.Collections.Generic;

namespace TORBEVIA.Core
{
    public interface IDebugLogInfo
    {
        ICollection<string> GetDebugLogStreams();
        DebugLogDescription GetDebugLogDescription(string streamId);
        ICollection<DebugLogOption> GetDebugLogOptions();
    }
}
