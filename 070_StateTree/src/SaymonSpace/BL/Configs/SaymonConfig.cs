/*
 * Root of the integration JSON: per-path object settings and per-source mapping rules. Both start
 * empty unless the file supplies them.
 */
using System.Collections.Generic;

namespace StateTree.SaymonSpace.BL.Configs
{
	public class SaymonConfig
	{
		public Dictionary<string, SaymonObjectConfig> Configs { get; set; }
		public Dictionary<string, SaymonObjectMapConfig> Maps { get; set; }

		public SaymonConfig()
		{
			Configs = new Dictionary<string, SaymonObjectConfig>();
			Maps = new Dictionary<string, SaymonObjectMapConfig>();
		}
	}
}
