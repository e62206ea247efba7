/*
 * Reports true only when the license check for the "*LITE_SYNERGY" key returns exactly 1.
 */
using Solrovan.Sys;

namespace Solrovan.ManCamSystem.Objects
{
	public class CheckVersion
	{
		public static bool IsSynergy()
		{
			return Configuration.CheckLicense("*LITE_SYNERGY") == 1;
		}
	}
}
