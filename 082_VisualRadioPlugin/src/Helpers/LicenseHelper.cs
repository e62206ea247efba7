using VisualRadioPlugin.BL.Components.Common;
using VisualRadioPlugin.BL.Components.Common.Extensions;
using VisualRadioPlugin.BL.Models.Types;

namespace VisualRadioPlugin.Helpers
{
	internal static class LicenseHelper
	{
		/// <summary>
		/// Сцену можно загрузить, только если mixer_type => Vmix и для vmix есть лицензия
		/// </summary>
		public static bool CanLoadScene(int scene_id, ConfigRepository config_rep)
		{
			var mixer_type = config_rep.GetMixerTypeFromCachedConfig(scene_id);

			if (!mixer_type.HasValue)
			{
				return false;
			}

			return mixer_type.Value == MixerType.Vmix && VisualRadioPluginLicenseChecker.HasVmixDriverLicense;
		}
	}
}
