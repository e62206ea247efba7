namespace TORBEVIA.Core
{
    /// <summary>
    /// Log option registered with IDebugLog.RegisterOption; no caller reads its members yet.
    /// </summary>
    public class DebugLogOption
    {
    }
}
