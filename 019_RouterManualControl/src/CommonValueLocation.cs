/*
 * Wraps a location id that is set once through the constructor and can only be read afterwards.
 */
using MatrixTypes;

namespace RouterManualControl
{
	public class CommonValueLocation : ICommonValueLocation
	{
		private string locationId = string.Empty;
		public CommonValueLocation(string loc)
		{
			locationId = loc;
		}
		
		public string LocationId {
			get { return locationId; }
		}
	}
}
