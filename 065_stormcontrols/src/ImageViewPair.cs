/*
 * Pairs an integer image identifier with an Image and implements ISerializable so both fields are
 * written and read back under the keys imageId and image.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace storm.controls {
	[Serializable]
	public class ImageViewPair : ISerializable{
		private Int32 imageId;
		private Image image;

		public ImageViewPair() { }
		public ImageViewPair(Int32 imageId, Image image) {
			this.imageId = imageId;
			this.image = image;
		}

		public Int32 ImageId {
			get {
				return imageId;
			}
			set {
				imageId = value;
			}
		}

		public Image Image {
			get {
				return image;
			}
			set {
				image = value;
			}
		}

		/// <summary>
		/// Deserialization constructor; its keys must match those written in GetObjectData or
		/// reading throws.
		/// </summary>
		protected ImageViewPair(SerializationInfo info, StreamingContext context) {
			imageId = info.GetInt32("imageId");
			image=(Image)info.GetValue("image",typeof(Image));
		}

	    public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("imageId", imageId);
			info.AddValue("image", image);
		}
	}
}
