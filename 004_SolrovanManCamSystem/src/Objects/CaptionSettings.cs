using System.Collections.Generic;

namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Settings of the caption manager: the module addresses, the caption actions, the action
    /// sequences that rules pick by element and block, and the CG module that plays the actions
    /// of each device name.
    /// </summary>
    public class CaptionSettings
    {
        public CaptionSettings()
        {
            ModuleAddressManager = new ModuleAddressManager();
            ActionManager = new TitrationActionManager();
            SequenceManager = new TitrationActionSequenceManager();
            DevicesMap = new Dictionary<string, string>();
        }

        public ModuleAddressManager ModuleAddressManager { get; private set; }

        public TitrationActionManager ActionManager { get; private set; }

        public TitrationActionSequenceManager SequenceManager { get; private set; }

        /// <summary>
        /// Module name of the CG driver by the device name an action names.
        /// </summary>
        public Dictionary<string, string> DevicesMap { get; private set; }
    }
}
