/*
 * Holds one camera preset as four strings: a GUID-based Id, the preset number text in InternalId
 * that the driver sends to the device, a display name and the owning camera's id.
 */
using System;
using System.Runtime.Serialization;
using Solrovan.ManCamSystem.Objects.Driver;

namespace Solrovan.ManCamSystem.Objects
{
	[DataContract(Namespace = "solrovan.ru/camera_device_preset_PCC")]
	public class PrecissionControllerPreset : IDevicePreset
	{
		private string id = string.Empty;
		private string internalId = string.Empty;
		private string name = string.Empty;
		private string camId = string.Empty;
	
		public PrecissionControllerPreset()
		{
			id = Guid.NewGuid().ToString();
		}
	
		public PrecissionControllerPreset(string presetId, string presetName)
		{
			id = Guid.NewGuid().ToString();
			internalId = presetId;
			name = presetName;
		}
	
		/// <summary>
		/// The Id setter ignores null or empty values, so a preset loaded without a stored Id keeps
		/// the GUID made by its constructor.
		/// </summary>
		[DataMember]
		public override string Id { get { return id; } set { if (!string.IsNullOrEmpty(value)) id = value; } }
		[DataMember]
		public override string InternalId { get { return internalId; } set { internalId = value; } }
		[DataMember]
		public override string Name { get { return name; } set { name = value; } }
		[DataMember]
		public override string CameraId { get { return camId; } set { camId = value; } }
	}
}
