/*
 * Set of block media kinds that can be combined as flags; for example, Commercials | News is 3.
 */
using System;
using Solrovan.Helpers;
using VisualRadioPlugin.Properties;

namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions
{
	[Flags]
	public enum BlockMediaType
	{
		[LocalizedDescription(nameof(Resources.Commercials), typeof(Resources))]
		Commercials = 1,

		[LocalizedDescription(nameof(Resources.News), typeof(Resources))]
		News = 2,

		[LocalizedDescription(nameof(Resources.Program), typeof(Resources))]
		Program = 4,

		[LocalizedDescription(nameof(Resources.Music), typeof(Resources))]
		Music = 16,

		/// <summary>
		/// Block is 1 &lt;&lt; 30 (1073741824), far above the other bits, and it takes its text
		/// from the Undefined resource key.
		/// </summary>
		[LocalizedDescription(nameof(Resources.Undefined), typeof(Resources))]
		Block = 1 << 30
	}
}
