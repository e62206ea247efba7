// Stand-in for the Blackmagic ATEM Switchers SDK COM interop (BMDSwitcherAPI), which is not in
// the tree and not served: only the members 004's ATEM driver calls. No ATEM switcher can be
// reached here, so discovery answers every connection with "no response".
using System.Runtime.InteropServices;

namespace BMDSwitcherAPI
{
    public class CBMDSwitcherDiscovery : IBMDSwitcherDiscovery
    {
        /// <summary>
        /// Fails as the SDK does when no switcher answers at the address: the reason is set and a
        /// COMException thrown.
        /// </summary>
        public void ConnectTo(string deviceAddress, out IBMDSwitcher switcherDevice, out _BMDSwitcherConnectToFailure failReason)
        {
            switcherDevice = null;
            failReason = _BMDSwitcherConnectToFailure.bmdSwitcherConnectToFailureNoResponse;
            throw new COMException("No response from the switcher at " + deviceAddress);
        }
    }
}
