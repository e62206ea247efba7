/*
 * Reports whether the process runs without user interaction and gives the current process name.
 */
using System;

namespace NetHelpers.Unix
{
    public static class WindowChecker
    {
        // System.Environment.UserInteractive should return false for winservice
        public static bool CheckRunning()
        {
            return !System.Environment.UserInteractive;
        }
        public static string GetProcessInternalName()
        {
            return System.Diagnostics.Process.GetCurrentProcess().ProcessName;
        }
    }
}
