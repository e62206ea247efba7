/*
 * Declares log levels and a log stream contract; Write's theme defaults to the calling member's
 * name through CallerMemberName.
 */
namespace TORBEVIA.Core
{
    public enum LogLevelEnum { Debug, Info, Warning, Error }
    public interface IDebugLogStream
    {
        bool StreamActive { get; }
        IDebugLog Parent { get; }
        string StreamID { get; }
        void Write(LogLevelEnum messageType, string bodyFmt,
                    [System.Runtime.CompilerServices.CallerMemberName] string theme = null,
                    params object[] args);
    }
}
