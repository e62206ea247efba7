/*
 * Runtime state reported for a detector, keyed by Id, with a Clone that copies all five
 * properties.
 */
namespace SinusGenerator.Models
{
	public class SinusDetectorState
	{
		public int State { get; set; }

		public bool Writing { get; set; }

		public int Count { get; set; }

		public long RunTm { get; set; }

#region Model

		/// <summary>
		/// There is no constructor here, so Id stays null until it is set.
		/// </summary>
		public string Id { get; set; }

		public SinusDetectorState Clone()
		{
			return new SinusDetectorState
			{
				Id = this.Id,
				State = this.State,
				Writing = this.Writing,
				Count = this.Count,
				RunTm = this.RunTm
			};
		}

#endregion

	}
}
