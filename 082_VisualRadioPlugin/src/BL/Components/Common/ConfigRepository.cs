/*
 * Keeps the plugin configuration from a JSON file on disk in a cache and tracks which scene is
 * active. Loading deserializes the file and then rebuilds the links from scene sources to devices
 * and presets by id. Saving serializes the device presets first, writes the file and then reloads
 * it. Each change of the cached value raises a config update event through the injected event
 * manager. The constructor loads the file at once, so the cache and the active scene are set
 * before any caller asks.
 */
using System;
using CommonUtils.Collections;
using Solrovan;
using Newtonsoft.Json;
using System.Linq;
using System.IO;
using VisualRadioPlugin.BL.Components.Common.Events;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.Utils;
using VisualRadioPlugin.Utils.EventManagers;

namespace VisualRadioPlugin.BL.Components.Common
{
	public interface IConfigRepository
	{
		int? GetActiveSceneId();

		void SetActiveSceneId(int scene_id);

		SceneFullConfig GetSceneFullConfig(int scene_id);

		PluginConfig ForceLoadPluginConfig();

		void StorePluginConfig(PluginConfig config);
	}

	public class ConfigRepository : IDisposable, IConfigRepository 
	{
		#region CacheProperties

		private readonly ILocalEventManager _eventManager;
		/// <summary>
		/// Active scene id. ReloadCachedConfig resets it to the first scene's id when it is unset
		/// or no longer names a scene in the config.
		/// </summary>
		protected int? _lastSceneId;

		private PluginConfig _cachedConfig;

		public PluginConfig CachedConfig
		{
			get => _cachedConfig;
			protected set
			{
				// Assigning the same config again fires no event.
				if (_cachedConfig == value) 
					return;

				_cachedConfig = value;

				_eventManager.FireEvent(new PluginConfigUpdaterCommonEvent(this, value));
			}
		}
		#endregion

		#region MainCode

		public ConfigRepository(ILocalEventManager event_manager)
		{
			// This must be set before ReloadCachedConfig runs, because assigning CachedConfig
			// fires its event through the manager.
			_eventManager = event_manager;

			ReloadCachedConfig();
		}

		#region IConfigRepository

		public int? GetActiveSceneId()
		{
			return _lastSceneId;
		}

		public void SetActiveSceneId(int scene_id)
		{
			_lastSceneId = scene_id;
		}

		public SceneFullConfig GetSceneFullConfig(int scene_id)
		{
			// Loads from disk only when the cache is empty, and the loaded result stays cached.
			var plugin_config = CachedConfig ?? (CachedConfig = ForceLoadPluginConfig());

			var scene_config = plugin_config?.Scenes.FirstOrDefault(x => x.Id == scene_id);

			if (scene_config == null) 
				return null;

			var mixer_config = plugin_config.Mixers.FirstOrDefault(x => x.Id == scene_config.MixerId);

			// Each detector id from all sources, taken once: sources with [1,2] and [2,3] give
			// [1,2,3].
			var detector_ids = scene_config.Sources.SelectMany(x => x.DetectorIds).Distinct().ToList();

			var detector_configs = plugin_config.Detectors.Where(x => detector_ids.Contains(x.Id)).ToList();

			// An unknown scene id or a mixer id that matches no mixer yields null. Detector ids
			// with no matching detector are left out of the list.
			if (mixer_config != null)
				return new SceneFullConfig(scene_config, mixer_config, detector_configs);

			return null;
		}

		/// <summary>
		/// Reads the file on every call, without touching the cache or firing events.
		/// </summary>
		public PluginConfig ForceLoadPluginConfig()
		{
			return LoadPluginConfigFromStorage();
		}

		public void StorePluginConfig(PluginConfig config)
		{
			// Reloading re-reads the written file, so source links are rebuilt and the active
			// scene is checked against the new scene list.
			SavePluginConfigFromStorage(config);

			ReloadCachedConfig();
		}

		#endregion

		#region Tech

		private void ReloadCachedConfig()
		{
			//1. Load config first
			CachedConfig = ForceLoadPluginConfig();

			// Example: with scenes 3 and 5 and a last id of 7, the id becomes 3. A last id of 5
			// stays 5. With no scenes it becomes null.
			if (!_lastSceneId.HasValue || CachedConfig == null || CachedConfig.Scenes.All(x => x.Id != _lastSceneId))
				_lastSceneId = CachedConfig?.Scenes.FirstOrDefault()?.Id;
		}

		private PluginConfig LoadPluginConfigFromStorage()
		{
			try
			{
				var path = GetConfigFilePath();

				// A missing file, a version other than "1" or any exception each give an empty
				// PluginConfig instead of null.
				if (!File.Exists(path))
					return new PluginConfig();

				var config = JsonConvert.DeserializeObject<PluginConfig>(File.ReadAllText(path));

				if (config.ConfigVersion != "1") 
					return new PluginConfig();

				AfterLoadPluginConfig(config);

				return config;
			}
			catch (Exception e)
			{
				PluginLog.LogException(e);

				return new PluginConfig();
			}
		}

		private void SavePluginConfigFromStorage(PluginConfig config)
		{
			try
			{
				PreSavePluginConfig(config);

				// Stamps the version that LoadPluginConfigFromStorage accepts.
				config.ConfigVersion = "1";

				var json_str = JsonConvert.SerializeObject(config);

				File.WriteAllText(GetConfigFilePath(), json_str);

				// Sets the cache to the saved object; StorePluginConfig then replaces it with the
				// copy reloaded from disk.
				CachedConfig = config;
			}
			catch (Exception e)
			{
				PluginLog.LogException(e);
			}
		}

		private void AfterLoadPluginConfig(PluginConfig config)
		{
			//1. Select correct Device for Sources
			foreach (var device_config in config.Devices)
				device_config.DeserializePresets();

			// Runs after DeserializePresets has been called on every device, because the lookups
			// below read each device's Presets.
			foreach (var source_config in config.Scenes.SelectMany(x => x.Sources))
			{
				// A null preset list becomes an empty one, so the loop below can run.
				if(source_config.DevicePresets == null)
					source_config.DevicePresets = new TrulyObservableCollection<DevicePreset>();

				// When no device has a matching id, the device link and every preset link below
				// stay null.
				source_config.DeviceIdModel = config.Devices.FirstOrDefault(x => x.Id == source_config.DeviceId);

				source_config.DeviceDefaultPresetIdModel = source_config.DeviceIdModel?.Presets
					.FirstOrDefault(x => x.Id == source_config.DeviceDefaultPresetId);

				foreach (var device_preset in source_config.DevicePresets)
				{
					device_preset.PresetIdModel = source_config.DeviceIdModel?.Presets
						.FirstOrDefault(x => x.Id == device_preset.PresetId);
				}
			}
		}

		private void PreSavePluginConfig(PluginConfig config)
		{
			// Called before JSON serialization, as the counterpart of DeserializePresets in
			// AfterLoadPluginConfig.
			foreach (var device_config in config.Devices)
				device_config.SerializePresets();
		}

		private string GetConfigFilePath()
		{
			// The folder PluginConfigs\VisualRadioConfig sits in the parent of the system path. It
			// is created on first use, even when the file is only being read.
			var root = Path.Combine(SolrovanEnvironment.ConfigurationImpl.GetSystemPath(), @"..\PluginConfigs\VisualRadioConfig");
			
			if (!Directory.Exists(root))
				Directory.CreateDirectory(root);

			return Path.Combine(root, $"PluginConfig.json");
		}

		#endregion

		#endregion

		#region Dispose

		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Empty hook that subclasses can override; it does nothing here.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}

		#endregion
	}
}
