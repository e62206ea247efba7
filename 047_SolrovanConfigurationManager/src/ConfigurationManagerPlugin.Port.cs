using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace Solrovan.ConfigurationManager
{
    public partial class ConfigurationManagerPlugin
    {
        /// <summary>
        /// Gives a new WCF component the first port, from the one its Port parameter asks for
        /// upwards, that no listener of this machine and no component registered for the current
        /// computer holds. Called inside the plug-in's lock.
        /// </summary>
        private void GetAvailablePort(Component comp)
        {
            var port = comp.ComponentParameters.FirstOrDefault(o => o.Name == Component.PortProperty);
            if (port == null || port.ValAsInt == null)
                return;

            var used = new HashSet<int>(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Select(o => o.Port));
            used.UnionWith(DbContext.ComponentParameters
                .Where(o => o.Name == Component.PortProperty && o.ValAsInt != null && o.Component.Profile.Application.ComputerID == CurrentComputer.ID)
                .Select(o => o.ValAsInt.Value));

            int value = port.ValAsInt.Value;
            while (used.Contains(value))
                value++;
            port.ValAsInt = value;
        }
    }
}
