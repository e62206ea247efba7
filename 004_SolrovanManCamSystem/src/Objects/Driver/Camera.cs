/*
 * Camera is the concrete, serializable camera record that implements the abstract ICamera
 * contract. It stores its Id, Name, DriverId and CameraType in private fields behind overriding
 * properties, so the equality and hashing inherited from ICamera read these fields.
 */
using System.Runtime.Serialization;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    [DataContract(Namespace = "solrovan.ru/camera_driver_v1")]
    public class Camera : ICamera
    {
        private CameraProtocolType cameraType;
        private string id = string.Empty;
        private string name = string.Empty;
        private string driverId = string.Empty;

        /// <summary>
        /// Leaves the three strings empty and CameraType at its default enum value.
        /// </summary>
        public Camera()
        {
        }

        /// <summary>
        /// Sets only Id and Name; DriverId stays empty and CameraType stays at its default until
        /// set through the properties.
        /// </summary>
        public Camera(string camId, string camName)
        {
            this.id = camId;
            this.name = camName;
        }

        [DataMember]
        public override string Id
        {
            get { return id; }
            set { id = value; }
        }

        [DataMember]
        public override string Name
        {
            get { return name; }
            set { name = value; }
        }

        [DataMember]
        public override string DriverId
        {
            get { return driverId; }
            set { driverId = value; }
        }

        [DataMember]
        public override CameraProtocolType CameraType
        {
            get { return cameraType; }
            set { cameraType = value; }
        }
    }
}
