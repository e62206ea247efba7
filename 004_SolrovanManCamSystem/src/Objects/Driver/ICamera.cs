/*
 * Abstract, serializable camera description exchanged with the driver service. Two cameras are
 * equal when Id, Name, DriverId and CameraType all match. Equals also requires the same runtime
 * type, while the == operator compares only the four values, so two different subclasses with
 * equal values are == but not Equals. GetHashCode uses the same four values, which keeps it
 * consistent with Equals.
 */
using System.Runtime.Serialization;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    [DataContract(Namespace = "solrovan.ru/camera_driver")]
    public abstract class ICamera
    {
        [DataMember]
        public virtual string Id { get; set; }

        [DataMember]
        public virtual string Name { get; set; }

        [DataMember]
        public virtual string DriverId { get; set; }

        [DataMember]
        public virtual CameraProtocolType CameraType { get; set; }

        /// <summary>
        /// Assumes other is non-null; the public Equals has already checked that.
        /// </summary>
        private bool Equals(ICamera other)
        {
            return Id == other.Id && Name == other.Name && DriverId == other.DriverId && CameraType == other.CameraType;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact runtime type match, so a subclass instance never equals a base-typed instance
            // of another subclass.
            if (obj.GetType() != GetType()) return false;
            return Equals((ICamera)obj);
        }

        public override int GetHashCode()
        {
            // Folds each value in with the multiplier 397; unchecked lets the multiplication wrap
            // on overflow instead of throwing. Null strings contribute 0.
            unchecked
            {
                var hashCode = (Id != null ? Id.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (DriverId != null ? DriverId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)CameraType;
                return hashCode;
            }
        }

        /// <summary>
        /// Two null references are equal, and null never equals a non-null camera.
        /// </summary>
        public static bool operator ==(ICamera cam1, ICamera cam2)
        {
            if (ReferenceEquals(cam1, null))
            {
                return ReferenceEquals(cam2, null);
            }

            if (ReferenceEquals(cam2, null))
            {
                return false;
            }

            return cam1.Id == cam2.Id && cam1.Name == cam2.Name && cam1.DriverId == cam2.DriverId && cam1.CameraType == cam2.CameraType;
        }

        public static bool operator !=(ICamera cam1, ICamera cam2)
        {
            return !(cam1 == cam2);
        }
    }
}
