/*
 * Settings for one sinus generator: the frequency and level it produces on a device, plus its Id,
 * name and enabled flag.
 */
namespace SinusGenerator.Models
{
	public class SinusGeneratorConfig
	{
		// Specific

		public int Frequency { get; set; }

		public double Level { get; set; }

#region Model

		public string Id { get; set; }

		public bool Enabled { get; set; }

		public string Name { get; set; }

		public string Device { get; set; }

		
		/// <summary>
		/// The strings start empty, not null.
		/// </summary>
		public SinusGeneratorConfig()
		{
			Id = string.Empty;
			Name = string.Empty;
			Device = string.Empty;
		}

		/// <summary>
		/// Copies all six properties into a new instance.
		/// </summary>
		public SinusGeneratorConfig Clone()
		{
			return new SinusGeneratorConfig
			{
				Id = this.Id,
				Enabled = this.Enabled,
				Name = this.Name,
				Device = this.Device,
				Frequency = this.Frequency,
				Level = this.Level
			};
		}

#endregion
	}
}
