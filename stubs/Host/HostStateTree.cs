// Stand-in for the native host's state tree: the host holds the root namespace of the program's
// state tree, gives it to whoever asks the host's service provider for IStateTreeSpace, and
// attaches the WMI mirror (070) to it when the WMI settings say IsActive, as the native host did.
using System.Collections.Generic;
using System.Linq;
using Solrovan.Actions;
using StateTree.StateTreeSpace;
using StateTree.WMISpace;

namespace Host
{
    public class HostStateTree
    {
        private WmiStateTreeSubscriberAsync _wmi;

        public StateTreeSpace Root { get; } = new StateTreeSpace("Root");

        /// <summary>
        /// The WMI settings are those of the WMI extender's menu entry among the host's actions.
        /// </summary>
        public void AttachWmi(IEnumerable<IAction> actions)
        {
            var settings = actions.OfType<IWmiSettings>().FirstOrDefault();
            if (_wmi != null || settings == null || !WmiStateTreeExtender.IsWmiEnable)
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
