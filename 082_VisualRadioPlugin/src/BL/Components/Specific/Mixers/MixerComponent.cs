/*
 * Holds an optional mixer brain: the vMix brain is built on the supplied event manager only when
 * the license check reports a vMix driver license.
 */
using VisualRadioPlugin.BL.Components.Specific.Mixers.Brains;
using VisualRadioPlugin.Utils.EventManagers;

namespace VisualRadioPlugin.BL.Components.Specific.Mixers
{
  public class MixerComponent
  {
    #region Properties
    /// <summary>
    /// Stays null when that license is absent, so callers must check it.
    /// </summary>
    public ILocalEventSubscriber Brain { get; }
    #endregion


    #region .ctor
    public MixerComponent(ILocalEventManager event_manager)
    {
      // Create vMix Mixer brain if license had available driver
      if (VisualRadioPluginLicenseChecker.HasVmixDriverLicense)
      {
        Brain = new VmixMixerBrain(event_manager);
      }
    }
    #endregion
  }
}
