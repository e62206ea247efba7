/*
 * Visual transitions between sources. Each is shown through a localized description whose resource
 * key is SourceTransition_ followed by the member name. The values follow declaration order, from
 * Cut at 0 to VerticalSlideReverse at 16, so inserting a member shifts every later number and
 * changes what any stored number means.
 */
using Solrovan.Helpers;
using VisualRadioPlugin.Properties;

namespace VisualRadioPlugin.BL.Models.Configs
{
	public enum SourceTransition
	{
		/// <summary>
		/// Cut is 0, so it is the value of an unset SourceTransition field.
		/// </summary>
		[LocalizedDescription(nameof(Resources.SourceTransition_Cut), typeof(Resources))]
		Cut,

		[LocalizedDescription(nameof(Resources.SourceTransition_Fade), typeof(Resources))]
		Fade,

		[LocalizedDescription(nameof(Resources.SourceTransition_Zoom), typeof(Resources))]
		Zoom,

		[LocalizedDescription(nameof(Resources.SourceTransition_Wipe), typeof(Resources))]
		Wipe,

		[LocalizedDescription(nameof(Resources.SourceTransition_Slide), typeof(Resources))]
		Slide,

		[LocalizedDescription(nameof(Resources.SourceTransition_Fly), typeof(Resources))]
		Fly,

		[LocalizedDescription(nameof(Resources.SourceTransition_CrossZoom), typeof(Resources))]
		CrossZoom,

		[LocalizedDescription(nameof(Resources.SourceTransition_FlyRotate), typeof(Resources))]
		FlyRotate,

		[LocalizedDescription(nameof(Resources.SourceTransition_Cube), typeof(Resources))]
		Cube,

		[LocalizedDescription(nameof(Resources.SourceTransition_CubeZoom), typeof(Resources))]
		CubeZoom,

		[LocalizedDescription(nameof(Resources.SourceTransition_VerticalWipe), typeof(Resources))]
		VerticalWipe,

		[LocalizedDescription(nameof(Resources.SourceTransition_VerticalSlide), typeof(Resources))]
		VerticalSlide,

		[LocalizedDescription(nameof(Resources.SourceTransition_Merge), typeof(Resources))]
		Merge,

		/// <summary>
		/// From here to the end, values 13 to 16 are the reverse forms named after Wipe, Slide,
		/// VerticalWipe and VerticalSlide.
		/// </summary>
		[LocalizedDescription(nameof(Resources.SourceTransition_WipeReverse), typeof(Resources))]
		WipeReverse,

		[LocalizedDescription(nameof(Resources.SourceTransition_SlideReverse), typeof(Resources))]
		SlideReverse,

		[LocalizedDescription(nameof(Resources.SourceTransition_VerticalWipeReverse), typeof(Resources))]
		VerticalWipeReverse,

		[LocalizedDescription(nameof(Resources.SourceTransition_VerticalSlideReverse), typeof(Resources))]
		VerticalSlideReverse,
	}
}
