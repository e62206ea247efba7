/*
 * One mapping rule for a source path: routing type, destination path, grouping property and a
 * child segment name.
 */
namespace StateTree.SaymonSpace.BL.Configs
{
	public class SaymonObjectMapConfig
	{
		public SaymonObjectMapType Type { get; set; }
		public string DstPath{ get; set; }
		public string PropName { get; set; }
		public string ChildClassName { get; set; }
	}
}
