/*
 * Event carrying a plugin configuration, which ConfigRepository fires whenever its cached config
 * changes. The type defaults to Info and the guid may be left null.
 */
using System;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Common.Events
{
	public class PluginConfigUpdaterCommonEvent : BaseLocalEvent
	{
		public PluginConfig PluginConfig { get; }

		public PluginConfigUpdaterCommonEvent(object sender, PluginConfig plugin_config,
			LocalEventType type = LocalEventType.Info, Guid? guid = null) : base(sender, type, guid)
		{
			PluginConfig = plugin_config;
		}
	}
}
