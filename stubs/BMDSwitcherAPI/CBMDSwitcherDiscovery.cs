// Stand-in for the Blackmagic ATEM Switchers SDK COM interop (BMDSwitcherAPI), which is not in
// the tree and not served: only the members 004's ATEM driver calls. The switcher's own network
// protocol is not rebuilt: the stand-in talks plain text lines over TCP to a switcher (or a
// stand-in for one) at "host[:port]" (port 9910 when none is given). On connecting, the switcher
// sends "name <product>", "input <id> <long name>" for each input, "program <id>",
// "preview <id>" and "end"; later it sends "program <id>" / "preview <id>" when they change. The
// stand-in sends "program <id>" / "preview <id>" to switch.
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace BMDSwitcherAPI
{
    public class CBMDSwitcherDiscovery : IBMDSwitcherDiscovery
    {
        /// <summary>
        /// Connects and reads the switcher's state. Fails as the SDK does when no switcher answers
        /// at the address: the reason is set and a COMException thrown.
        /// </summary>
        public void ConnectTo(string deviceAddress, out IBMDSwitcher switcherDevice, out _BMDSwitcherConnectToFailure failReason)
        {
            switcherDevice = null;
            failReason = _BMDSwitcherConnectToFailure.bmdSwitcherConnectToFailureNoResponse;
            var parts = deviceAddress.Split(':');
            try
            {
                var client = new TcpClient();
                client.Connect(parts[0], parts.Length > 1 ? int.Parse(parts[1]) : 9910);
                client.ReceiveTimeout = 5000;
                var switcher = new Switcher(client);
                client.ReceiveTimeout = 0;
                switcher.Listen();
                switcherDevice = switcher;
            }
            catch (Exception ex) when (ex is SocketException || ex is System.IO.IOException)
            {
                throw new COMException("No response from the switcher at " + deviceAddress);
            }
            catch (FormatException)
            {
                failReason = _BMDSwitcherConnectToFailure.bmdSwitcherConnectToFailureCorruptData;
                throw new COMException("Unreadable state from the switcher at " + deviceAddress);
            }
        }
    }
}
