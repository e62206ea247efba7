using System;
using System.IO;
using System.Windows.Forms;
using WorkstationManager.Root.Workstations;

namespace WorkstationManager
{
    /// <summary>
    /// The workstation manager's start: the licence database's connection string, the licence
    /// info XML file and the system licence file from the command line.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: WorkstationManager.exe <connection string> <licence info XML file> <system licence file>");
                return 2;
            }
            Application.EnableVisualStyles();
            Application.Run(new WorkstationManagerForm(args[0], File.ReadAllBytes(args[1]), File.ReadAllBytes(args[2])));
            return 0;
        }
    }
}
