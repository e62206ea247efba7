using System;
using System.Runtime.InteropServices;

namespace NetHelpers.Unix
{
    /// <summary>
    /// This class detects is there is exception in the current thread
    ///     ATTENTION !!!
    ///     From http://msdn.microsoft.com/en-us/library/x3b8b3c4.aspx
    ///     Calling this method from a filter, case label, or finally block
    ///     might cause unexpected behavior.
    /// </summary>
    public static class ExceptionDetector
    {
        /// <summary>
        /// Gets an indicator if there is exception in the thread contex.
        /// </summary>
        public static bool IsInException
        {
            // Reads the current thread's exception state through Marshal; the outcome inside
            // filters, case labels or finally blocks is not reliable.
            get
            {
                IntPtr exceptionPointers = Marshal.GetExceptionPointers();
                return exceptionPointers != IntPtr.Zero || Marshal.GetExceptionCode() != 0;
            }
        }
    }
}
