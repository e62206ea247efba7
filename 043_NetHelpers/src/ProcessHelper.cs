/*
 * Starts a process through Win32 CreateProcess instead of Process.Start. It takes FileName,
 * Arguments, WorkingDirectory, CreateNoWindow and WindowStyle from a ProcessStartInfo, and the
 * caller decides whether handles are inherited. Afterwards it wraps the new process id in a
 * Process object and closes the raw thread and process handles that CreateProcess returned.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace NetHelpers
{
    public static class ProcessHelper
    {
        [DllImport("Kernel32")]
        private static extern bool CloseHandle(IntPtr handle);

        [DllImport("kernel32.dll")]
        private static extern bool CreateProcess(string lpApplicationName,
                                                 // The name of the application to launch
                                                 string lpCommandLine,
                                                 // The command line (i.e. the program name and all it's arguments)
                                                 IntPtr lpProcessAttributes,
                                                 // Process handle not inheritable 
                                                 IntPtr lpThreadAttributes,
                                                 // Thread handle not inheritable 
                                                 bool bInheritHandles,
                                                 // Handle inheritance (should generaly be false)
                                                 uint dwCreationFlags,
                                                 // Creation flagsenv
                                                 IntPtr lpEnvironment,
                                                 // Pointer to environment (rarely used, set to null to keep our own)
                                                 string lpCurrentDirectory,
                                                 // The applications default directory.
                                                 ref STARTUPINFO lpStartupInfo,
                                                 // Our startup information, the only member normally set is the cb (size of type)
                                                 out PROCESS_INFORMATION lpProcessInformation); // Process info

        public static Process Start(ProcessStartInfo info, bool inherit_handles = false)
        {
            // cb must hold the size of the structure for CreateProcess to accept it.
            var startupInfo = new STARTUPINFO
            {
                cb = (uint) Marshal.SizeOf(typeof(STARTUPINFO)),
                dwFlags = 1
            };
            // The window starts hidden; when CreateNoWindow is true the switch is skipped and the
            // value stays 0, the same as Hidden.
            startupInfo.wShowWindow = 0;
            if (!info.CreateNoWindow)
            {
                switch (info.WindowStyle)
                {
                    case ProcessWindowStyle.Hidden:
                        startupInfo.wShowWindow = 0;
                        break;
                    case ProcessWindowStyle.Maximized:
                        startupInfo.wShowWindow = 3;
                        break;
                    case ProcessWindowStyle.Minimized:
                        startupInfo.wShowWindow = 2;
                        break;
                    case ProcessWindowStyle.Normal:
                        startupInfo.wShowWindow = 5;
                        break;
                }
            }

            // The file name is quoted so a path with spaces stays one token, and Arguments is
            // appended unchanged after a space; FileName a b.exe with Arguments -v gives "a b.exe"
            // -v.
            string commandLine = "\"" + info.FileName + "\"";
            if (!string.IsNullOrEmpty(info.Arguments))
            {
                commandLine = commandLine + " " + info.Arguments;
            }
            // lpApplicationName is passed as well, so the executable is taken from FileName
            // without a PATH search. An empty WorkingDirectory becomes null, so the child uses the
            // caller's current directory. Creation flags are 0 and the environment is inherited.
            if (!CreateProcess(info.FileName, commandLine, IntPtr.Zero, IntPtr.Zero, inherit_handles, 0U, IntPtr.Zero,
                               string.IsNullOrEmpty(info.WorkingDirectory) ? null : info.WorkingDirectory,
                               ref startupInfo, out var lpProcessInformation))
            {
                throw new Win32Exception("Can not start process: " + info.FileName);
            }

            // GetProcessById throws ArgumentException if the process has already exited by this
            // point.
            var process = Process.GetProcessById((int) lpProcessInformation.dwProcessId);
            // Process opens its own handle when it needs one, so the handles from CreateProcess
            // are closed here to keep them from leaking.
            if (lpProcessInformation.hThread != IntPtr.Zero)
            {
                CloseHandle(lpProcessInformation.hThread);
            }
            if (lpProcessInformation.hProcess != IntPtr.Zero)
            {
                CloseHandle(lpProcessInformation.hProcess);
            }
            return process;
        }
    }
}
