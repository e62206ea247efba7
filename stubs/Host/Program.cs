// Stand-in for the native host program: starts the plug-ins named by a config file and shows
// the main window.
using System;
using System.Windows.Forms;

namespace Host
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: Host.exe <config file>");
                return 2;
            }
            Application.EnableVisualStyles();
            var host = new PluginHost { MainThreadContext = new WindowsFormsSynchronizationContext() };
            host.Load(args[0]);
            foreach (var error in host.Errors)
                Console.Error.WriteLine(error);
            Application.Run(new MainForm(host));
            host.Shutdown();
            return 0;
        }
    }
}
