/*
 * Camera control protocols, shown by their description text through EnumToDescriptionConverter.
 * None has an empty description, and Emulation takes a localized one.
 */
using System.ComponentModel;
using Solrovan.Helpers;
using VisualRadioPlugin.Converters;
using VisualRadioPlugin.Properties;

namespace VisualRadioPlugin.BL.Models.Configs.DeviceConfigs
{
	[System.ComponentModel.TypeConverter(typeof(EnumToDescriptionConverter))]
	public enum CameraProtocolType 
	{
		[Description("")]
		None,

		[Description("Visca over IP (TCP)")]
		Visca ,

		[Description("Panasonic")]
		Panasonic,

		[Description("ViscaJvc")]
		ViscaJvc,

		[LocalizedDescription(nameof(Resources.Emulation), typeof(Resources))]
		Emulation,

		[Description("TeleView (TCP)")]
		TeleView
	}
}
