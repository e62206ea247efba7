/*
 * Reports a TCP port as free when no active TCP connection uses it as its local port; ports that
 * are only listening are not in that list, so they count as free.
 */
using System.Net.NetworkInformation;

namespace NetHelpers
{
    public class TcpPortChecker
    {
        public static bool TryCheckTcpPort(int portNumber)
        {
            var ipProperties = IPGlobalProperties.GetIPGlobalProperties();

            foreach (var activeTcpConnection in ipProperties.GetActiveTcpConnections())
            {
                if (activeTcpConnection.LocalEndPoint.Port == portNumber)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
