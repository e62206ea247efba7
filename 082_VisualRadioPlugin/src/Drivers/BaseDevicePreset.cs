/*
 * Base for camera presets stored as JSON: only the four tagged properties are serialised, under
 * camelCase names. ToString returns Name, and subclasses override UpdateBy, calling base first to
 * add their own fields.
 */
using Newtonsoft.Json;

namespace VisualRadioPlugin.Drivers
{
	[JsonObject(MemberSerialization.OptIn)]
	public abstract class BaseDevicePreset
	{
		[JsonProperty(PropertyName = "id")]
		public virtual string Id { get; set; }

		[JsonProperty(PropertyName = "internalId")]

		public virtual string InternalId { get; set; }

		[JsonProperty(PropertyName = "name")]

		public virtual string Name { get; set; }

		[JsonProperty(PropertyName = "cameraId")]

		public virtual string CameraId { get; set; }

		/// <summary>
		/// Copies the values across as they are. A null preset throws NullReferenceException on the
		/// first assignment.
		/// </summary>
		public virtual void UpdateBy(BaseDevicePreset preset)
		{
			this.Id = preset.Id;
			this.InternalId = preset.InternalId;
			this.Name = preset.Name;
			this.CameraId = preset.CameraId;
		}

		public override string ToString()
		{
			return this.Name;
		}
	}

}
