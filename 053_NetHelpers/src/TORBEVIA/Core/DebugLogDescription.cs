namespace TORBEVIA.Core
{
    /// <summary>
    /// Description of a debug log stream passed to IDebugLog.GetStream; no caller reads its
    /// members yet.
    /// </summary>
    public class DebugLogDescription
    {
    }
}
