/*
 * Looks up a scene's mixer type in the repository's cached config without loading it. An unknown
 * scene or mixer id yields null.
 */
using System.Linq;
using VisualRadioPlugin.BL.Models.Types;

namespace VisualRadioPlugin.BL.Components.Common.Extensions
{
	public static class ConfigRepositoryExtensions
	{
		public static MixerType? GetMixerTypeFromCachedConfig(this ConfigRepository repo, int scene_id)
		{
			var scene_config = repo.CachedConfig.Scenes.FirstOrDefault(x => x.Id == scene_id);
			return repo.CachedConfig.Mixers.FirstOrDefault(x => x.Id == scene_config?.MixerId)?.MixerType;
		}
	}
}
