using System.Diagnostics;

namespace WpfHost.Core
{
    /// <summary>
    /// The hosting process of a StartupInfo, started when it is first asked for (and again when it
    /// has ended): the executable gets the main class and its parameters as two arguments, and
    /// takes its commands on its standard input and answers on its standard output.
    /// </summary>
    public class ProccesInstance
    {
        private Process _process;

        public HostStartupInfo StartupInfo { get; set; }

        public Process Process
        {
            get
            {
                if (_process == null || _process.HasExited)
                {
                    var start = new ProcessStartInfo(StartupInfo.FullAssemblyPath,
                                                     Quote(StartupInfo.MainClass) + " " + Quote(StartupInfo.Parameters))
                    {
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        RedirectStandardInput = true,
                        RedirectStandardOutput = true,
                    };
                    _process = Process.Start(start);
                }
                return _process;
            }
        }

        private static string Quote(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", "\\\"") + "\"";
        }
    }
}
