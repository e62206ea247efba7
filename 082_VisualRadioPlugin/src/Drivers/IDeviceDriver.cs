/*
 * Contract that each camera driver meets: power, speed and engine values, zoom and movement,
 * exposure mode, iris, shutter, gain, focus, white balance, red and blue gain, presets and a
 * connection check. Each setting is driven by one of the enums in this namespace, mostly through
 * paired Set and Get calls. Drivers are disposable.
 */
using System;

namespace VisualRadioPlugin.Drivers
{
    public interface IDeviceDriver : IDisposable
    {
        BaseCamera GetActiveCamera();

        State GetPowerState();

        void SetPower(State power);

        void SetSpeed(CameraEngineType engineType, int speed);

        EngineValue GetEngineValue(CameraEngineType engineType);

        string GetCustomValue(CameraEngineType engineType);

        void Zoom(CameraZoomType zoomType);

        void MoveDevice(CameraMoveType moveType);

        void SetStateMode(StateMode stateMode);

        StateMode GetStateMode();

        void SetIris(CameraIrisType irisType);

        CameraIrisType GetIris();

        void SetShutter(CameraShutterType shutterType);

        CameraShutterType GetShutter();

        void SetGain(CameraGainType gainType);

        CameraGainType GetGain();

        void SetFocus(CameraFocusType focusType);

        CameraFocusType GetFocus();

        void SetWhiteBalance(CameraWhiteBalanceType wbType);

        CameraWhiteBalanceType GetWhiteBalance();

        /// <summary>
        /// PrepareStateCache and ReleaseStateCache are declared as a pair. The interface itself
        /// enforces no order between them or between them and the Get calls.
        /// </summary>
        void PrepareStateCache();

        void ReleaseStateCache();

        /// <summary>
        /// Red and blue gain take and return plain ints, and the interface sets no range for them.
        /// </summary>
        void SetRedGain(int value);

        void SetBlueGain(int value);

        int GetRedGain();

        int GetBlueGain();

        bool IsConnected();

        void ApplyPreset(BaseDevicePreset preset);

        void SavePreset(BaseDevicePreset preset);

    }
}
