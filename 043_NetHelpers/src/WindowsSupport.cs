/*
 * Declares managed layouts of the Win32 STARTUPINFO and PROCESS_INFORMATION structures for
 * platform invoke. LayoutKind.Sequential places fields in declaration order, so order and sizes
 * must match the native definitions. CharSet.Unicode marshals the string fields as UTF-16.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace NetHelpers
{
    [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Unicode )]
    public struct STARTUPINFO
    {
        /// <summary>
        /// The caller sets cb to the structure's byte size, for example
        /// Marshal.SizeOf(typeof(STARTUPINFO)), before passing it to Win32.
        /// </summary>
        public UInt32 cb;
        public String lpReserved;
        public String lpDesktop;
        public String lpTitle;
        public UInt32 dwX;
        public UInt32 dwY;
        public UInt32 dwXSize;
        public UInt32 dwYSize;
        public UInt32 dwXCountChars;
        public UInt32 dwYCountChars;
        public UInt32 dwFillAttribute;
        public UInt32 dwFlags;
        public Int16 wShowWindow;
        public Int16 cbReserved2;
        public IntPtr lpReserved2;
        public IntPtr hStdInput;
        public IntPtr hStdOutput;
        public IntPtr hStdError;
    }

    [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Unicode )]
    public struct PROCESS_INFORMATION
    {
        /// <summary>
        /// The process and thread handles are returned by Win32 and are owned by the caller.
        /// </summary>
        public IntPtr hProcess;
        public IntPtr hThread;
        public uint dwProcessId;
        public uint dwThreadId;
    }
}
