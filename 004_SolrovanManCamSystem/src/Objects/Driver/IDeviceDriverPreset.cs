using System.ServiceModel;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// The preset part of a camera driver and of the camera-control service.
    /// </summary>
    [ServiceContract(Namespace = "solrovan.ru/camera_driver")]
    public interface IDeviceDriverPreset
    {
        [OperationContract]
        int GetMaxAvailablePresets();

        [OperationContract]
        IDevicePreset[] GetDevicePresets();

        [OperationContract]
        IDevicePreset[] GetAllDevicePresets();

        [OperationContract]
        void SelectPreset(IDevicePreset preset);

        [OperationContract]
        void SelectPresetById(string presetId);

        [OperationContract]
        void SavePreset(IDevicePreset preset);

        [OperationContract]
        void RemovePreset(IDevicePreset preset);

        [OperationContract]
        void RefreshPresetList();

        [OperationContract]
        void ClearAllPresets();
    }
}
