using System.ServiceModel;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// Callback contract of the camera-control service: the result of each command a camera ran.
    /// </summary>
    [ServiceContract(Namespace = "solrovan.ru/camera_driver")]
    public interface IDeviceDriverCallback
    {
        [OperationContract(IsOneWay = true)]
        void Receive(DeviceCommand devCmd, DeviceCommandResult cmdResult);
    }
}
