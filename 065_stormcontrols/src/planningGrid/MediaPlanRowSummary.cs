/*
 * Pairs a row's count and price, both held as strings.
 */
namespace storm.controls.planningGrid
{
	public struct MediaPlanRowSummary
	{
		public readonly string Count, Price;

		public MediaPlanRowSummary(string count, string price)
		{
			Count = count;
			Price = price;
		}
	}
}
