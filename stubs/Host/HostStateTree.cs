// Stand-in for the native host's state tree: the host holds the root namespace of the program's
// state tree, gives it to whoever asks the host's service provider for IStateTreeSpace, and
// attaches the WMI mirror (070) to it when the WMI settings say IsActive, as the native host did.
using StateTree.StateTreeSpace;
using StateTree.WMISpace;

namespace Host
{
    public class HostStateTree
    {
        private WmiStateTreeSubscriberAsync _wmi;

        public StateTreeSpace Root { get; } = new StateTreeSpace("Root");

        /// <summary>
        /// The WMI settings are the WMI extender's menu entry, the one the user edits; the mirror
        /// writes to WMI itself, which runs only on Windows.
        /// </summary>
        public void AttachWmi(IWmiSettings settings)
        {
            if (_wmi != null || settings?.IsActive != true)
                return;
            _wmi = new WmiStateTreeSubscriberAsync(settings, new WmiHelperSync());
            Root.Attach(_wmi);
        }

        public void Close()
        {
            if (_wmi == null)
                return;
            Root.Detach(_wmi);
            _wmi.Close();
            _wmi = null;
        }
    }
}
