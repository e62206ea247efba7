using System;

namespace TORBEVIA.Core
{
    public enum DebugLogType { UNITED, SEPARATED};
    public interface IDebugLog : IDisposable
    {
        // stream ---------------------------------------------
        IDebugLogStream GetStream(string streamID);
        /// <summary>
        /// Like GetStream, with extra information attached to the stream.
        /// </summary>
        IDebugLogStream GetStreamWithInfo(string streamID, string additionInfo);
        // options --------------------------------------------
        void RegisterOption(DebugLogOption dbg_info);

        /// <summary>
        /// Unregister Log Option with given id
        /// </summary>
        /// <param name="option_id">Log option id just to be unregistered</param>
        void UnRegisterOption(string option_id);

        /// <summary>
        /// Get registered log option by streamID
        /// </summary>
        /// <param name="option_id">streamID</param>
        /// <returns>If registered, option with the given streamId, null otherwise</returns>
        DebugLogOption GetOption(string option_id);

        /// <summary>
        /// Switches a stream on or off; verbosity defaults to 0.
        /// </summary>
        void SetOptionState(string streamID, bool state, int verbosity = 0);

        IDebugLogStream GetStream(string streamID, DebugLogDescription description);

        /// <summary>
        /// Sets up flood detection: more messages than the limit within the time window triggers
        /// flood_reaction, subject to the given delays.
        /// </summary>
        void InitFloodDetector(int messages_per_time_window,
                                TimeSpan time_window,
                                TimeSpan detection_delay,
                                TimeSpan reaction_delay,
                                Action flood_reaction);
    }
}
