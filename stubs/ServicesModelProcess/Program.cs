// Stand-in for D3's ServicesModelProcess.exe, which 014's D3Services starts to host the D3 services
// (DBExplorer, Player, Schedule, AudioMeter). Arguments: the main class
// ("ServicesModelProcess.StarterService") and the services, "ConName/host/port/ServiceName;...".
// The host's WpfHost framework sends the loader's name ("ServiceLoader") as a line on standard input;
// the stand-in then opens a TCP listener at each service's host and port (the services themselves
// don't run here) and answers "OK", or "ERROR text" when an entry or a port fails. It ends when its
// standard input is closed.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace ServicesModelProcess
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var loader = Console.ReadLine();
            if (loader != "ServiceLoader" || args.Length < 1 || args[0] != "ServicesModelProcess.StarterService")
            {
                Console.WriteLine("ERROR unknown loader {0} or main class {1}", loader, args.Length > 0 ? args[0] : "");
                return 1;
            }
            var listeners = new List<TcpListener>();
            try
            {
                var services = args.Length > 1 ? args[1] : "";
                foreach (var entry in services.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var parts = entry.Split('/');
                    if (parts.Length != 4)
                        throw new FormatException("bad service entry '" + entry + "'");
                    var address = parts[1] == "localhost" ? IPAddress.Loopback : Dns.GetHostAddresses(parts[1])[0];
                    var listener = new TcpListener(address, int.Parse(parts[2]));
                    listener.Start();
                    listeners.Add(listener);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR " + ex.Message);
                listeners.ForEach(l => l.Stop());
                return 1;
            }
            Console.WriteLine("OK");
            while (Console.ReadLine() != null)
            {
            }
            listeners.ForEach(l => l.Stop());
            return 0;
        }
    }
}
