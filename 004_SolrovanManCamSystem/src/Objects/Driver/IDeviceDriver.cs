using System;
using System.ServiceModel;
using Solrovan.ManCamSystem.Objects.Driver.Panasonic;
using Solrovan.ManCamSystem.Objects.Driver.ViscaJvc;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// A PTZ camera driver. The camera-control service (CameraControlDriver) serves it over
    /// net.tcp with the result of each command called back through IDeviceDriverCallback; the
    /// cameras and presets cross the wire as their data contracts.
    /// </summary>
    [ServiceContract(Namespace = "solrovan.ru/camera_driver", CallbackContract = typeof(IDeviceDriverCallback))]
    [ServiceKnownType(typeof(Camera))]
    [ServiceKnownType(typeof(PrecissionControllerPreset))]
    [ServiceKnownType(typeof(ViscaPreset))]
    [ServiceKnownType(typeof(PanasonicPreset))]
    [ServiceKnownType(typeof(ViscaJvcPreset))]
    public interface IDeviceDriver : IDeviceDriverPreset, IDisposable
    {
        [OperationContract]
        void RefreshDevicesList();

        [OperationContract]
        ICamera[] GetDevices();

        [OperationContract]
        void SetActiveCamera(ICamera device);

        [OperationContract]
        ICamera GetActiveCamera();

        [OperationContract]
        State GetPowerState();

        [OperationContract]
        void SetPower(State power);

        [OperationContract]
        void SetStateMode(StateMode stateMode);

        [OperationContract]
        StateMode GetStateMode();

        [OperationContract]
        void SetIris(CameraIrisType irisType);

        [OperationContract]
        CameraIrisType GetIris();

        [OperationContract]
        void SetShutter(CameraShutterType shutterType);

        [OperationContract]
        CameraShutterType GetShutter();

        [OperationContract]
        void SetGain(CameraGainType gainType);

        [OperationContract]
        CameraGainType GetGain();

        [OperationContract]
        void SetFocus(CameraFocusType focusType);

        [OperationContract]
        CameraFocusType GetFocus();

        [OperationContract]
        void SetWhiteBalance(CameraWhiteBalanceType wbType);

        [OperationContract]
        CameraWhiteBalanceType GetWhiteBalance();

        [OperationContract]
        EngineValue GetEngineValue(CameraEngineType engineType);

        [OperationContract]
        string GetCustomValue(CameraEngineType engineType);

        [OperationContract]
        void SetSpeed(CameraEngineType engineType, int speed);

        [OperationContract]
        void Zoom(CameraZoomType zoomType);

        [OperationContract]
        void MoveDevice(CameraMoveType moveType);

        [OperationContract]
        void CheckState();

        [OperationContract]
        void ResetCamerasState();

        [OperationContract]
        void CallbackSubscribe();

        [OperationContract]
        void CallbackUnsubscribe();

        [OperationContract]
        void PrepareStateCache();

        [OperationContract]
        void ReleaseStateCache();
    }
}
