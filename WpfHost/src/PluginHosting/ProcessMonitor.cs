using System;
using System.Diagnostics;

namespace WpfHost.PluginHosting
{
    /// <summary>
    /// Calls back when a process ends.
    /// </summary>
    public class ProcessMonitor
    {
        private readonly Action _onProcessExited;

        public ProcessMonitor(Action on_process_exited)
        {
            _onProcessExited = on_process_exited;
        }

        public void Start(Process process)
        {
            process.EnableRaisingEvents = true;
            process.Exited += (s, e) => _onProcessExited();
        }
    }
}
