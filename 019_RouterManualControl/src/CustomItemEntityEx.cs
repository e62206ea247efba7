/*
 * Extends CustomItemEntity with a value location, kept in a plain field with no checks on get or
 * set.
 */
namespace RouterManualControl
{
	public class CustomItemEntityEx : CustomItemEntity, ICustomItemEntityEx
	{
		private ICommonValueLocation valueLocation;
		public CustomItemEntityEx()
		{
		}
		
		public ICommonValueLocation Location {
			get { return valueLocation; }
			set { valueLocation = value; }
		}
	}
}
