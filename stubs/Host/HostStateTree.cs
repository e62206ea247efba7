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
        /// Where the mirror writes: WMI itself, which runs only on Windows.
        /// </summary>
        public IWmiHelper WmiHelper { get; set; } = new WmiHelperSync();

        /// <summary>
        /// The WMI settings are those of the WMI extender's menu entry; the host attaches the
        /// mirror before the plug-ins start, so the nodes they make reach it.
        /// </summary>
        public void AttachWmi(IWmiSettings settings)
        {
            if (_wmi != null || !settings.IsActive)
                return;
            _wmi = new WmiStateTreeSubscriberAsync(settings, WmiHelper);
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
