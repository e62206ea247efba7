/*
 * Stores camera presets in the plugin's settings tree and restores them from it. Presets sit under
 * one root node that holds a PresetCount value and child nodes Preset_0, Preset_1 and so on, each
 * with Id, InternalId, Name and CameraId. The driver calls LoadPresets when it is built and
 * SavePresets when it is disposed.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Solrovan.Plugins;

namespace Solrovan.ManCamSystem.Objects
{
	[DataContract(Namespace = "solrovan.ru/camera_device_preset_manager_PCC")]
	public class PCCPresetManager: IPresetManager
	{
		#region IPresetManager realization
		private string RootNode = "Precission_Camera_Controller_Preset_Node";
		
		public PCCPresetManager(int maxAvailablePreset)
		{
			maxPresetCount = maxAvailablePreset;
		}
		
		/// <summary>
		/// Выполняет восстановление пресетов ранее сохраненных пользователем
		/// </summary>
		public void LoadPresets(IPluginSitePersist sitePersist)
		{
			var pluginSettings = sitePersist.GetSettingsNode(Solrovan.Plugins.SettingsScope.Plugin);
			if (pluginSettings == null)
				return;
			
			var rootPTS = pluginSettings.FindNode(RootNode);
			if (rootPTS == null)
				return;
			
			int presetCount = Convert.ToInt32(rootPTS.GetValue("PresetCount"));
			// Indexes run from 0 to PresetCount - 1. A missing Preset_i node is skipped, and each
			// loaded preset goes through UpdatePreset in the same way as a user edit.
			for (int i=0; i<presetCount; i++)
			{
				var curPTS = rootPTS.FindNode(string.Format("Preset_{0}", i));
				if (curPTS != null)
				{
					var PTZPreset = new PrecissionControllerPreset();
					PTZPreset.Id = Convert.ToString(curPTS.GetValue("Id"));
					PTZPreset.InternalId = Convert.ToString(curPTS.GetValue("InternalId"));
					PTZPreset.Name = Convert.ToString(curPTS.GetValue("Name"));
					PTZPreset.CameraId = Convert.ToString(curPTS.GetValue("CameraId"));
					
					UpdatePreset(PTZPreset);
				}
			}
		}
		
		/// <summary>
		/// Выполняет сохранение пресетов на диск
		/// </summary>
		public void SavePresets(IPluginSitePersist sitePersist)
		{
			var pluginSettings = sitePersist.GetSettingsNode(Solrovan.Plugins.SettingsScope.Plugin);
			if (pluginSettings == null)
				return;
			
			var rootPTS = pluginSettings.FindNode(RootNode);
			if (rootPTS == null)
				rootPTS = pluginSettings.CreateNode(RootNode, string.Empty);
			
			// The count is written first, and nodes are numbered from 0 in list order, matching
			// the loop that LoadPresets uses to read them back.
			rootPTS.SetValue("PresetCount", _presets.Count);
			var curPresetCount = 0;
			foreach (var preset in _presets)
			{
				var curPTS = rootPTS.CreateNode(string.Format("Preset_{0}", curPresetCount++), string.Empty);
				curPTS.SetValue("Id", preset.Id);
				curPTS.SetValue("InternalId", preset.InternalId);
				curPTS.SetValue("Name", preset.Name);
				curPTS.SetValue("CameraId", preset.CameraId);
			}
		}
		#endregion
	}
}
