/*
 * Settings for one sinus detector: its audio device, frequency, level, quality and the writing and
 * logging flags, plus its identity and enabled flag.
 */
namespace SinusGenerator.Models
{
	public class SinusDetectorConfig
	{
		// Specific

		public double Level { get; set; }

		public bool Writing { get; set; }

		public double Quality { get; set; }

#region Model

		public string Id { get; set; }

		public bool Enabled { get; set; }

		public string Name { get; set; }

		public string Device { get; set; }

		public int Frequency { get; set; }

		public bool Logging { get; set; }

		public SinusDetectorConfig()
		{
			// The string properties start empty rather than null.
			Id = string.Empty;
			Name = string.Empty;
			Device = string.Empty;
		}

		/// <summary>
		/// Returns a new instance with all nine properties copied; the copy holds the same
		/// immutable strings, so changing either object's properties leaves the other unchanged.
		/// </summary>
		public SinusDetectorConfig Clone()
		{
			return new SinusDetectorConfig
			{
				Id = this.Id,
				Enabled = this.Enabled,
				Name = this.Name,
				Device = this.Device,
				Frequency = this.Frequency,
				Level = this.Level,
				Writing = this.Writing,
				Quality = this.Quality,
				Logging = this.Logging,
			};
		}

#endregion
	}
}
