/*
 * Per-path object settings: class id, send interval in DecrementInterval ticks (10 by default),
 * and an optional sort property and direction.
 */
namespace StateTree.SaymonSpace.BL.Configs
{
	public class SaymonObjectConfig
	{
		public const int DEFAULT_INTERVAL = 10;

		public string ClassId { get; set; }
		public int SendInterval { get; set; }
		public string SortPropName { get; set; }
		public bool SortDesc { get; set; }

		public SaymonObjectConfig()
		{
			SendInterval = DEFAULT_INTERVAL;
		}
	}
}
