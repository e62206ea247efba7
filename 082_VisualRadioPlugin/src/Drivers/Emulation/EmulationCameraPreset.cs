/*
 * Records a camera state as a preset. UpdateFromCamera copies the emulated camera's speeds,
 * positions and modes into the preset, the reverse of EmulationCamera.UpdateFromPreset. Because
 * the class uses opt-in member serialization, only members marked for JSON are saved.
 */
using Newtonsoft.Json;
using VisualRadioPlugin.Drivers.Visca;

namespace VisualRadioPlugin.Drivers.Emulation
{
    /// <summary>
    /// Эмуляционный пресет камеры
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public sealed class EmulationCameraPreset : ViscaPreset
    {
        /// <summary>
        /// Пресет по умолчанию
        /// </summary>
        public new static BaseDevicePreset Default => new EmulationCameraPreset();

        /// <summary>
        /// Обновить пресет из посланной камеры
        /// </summary>
        /// <param name="camera"></param>
        public void UpdateFromCamera(EmulationCamera camera)
        {
            // Positions come from PanValue and TiltValue, while speeds come from the Pan and Tilt
            // dictionary entries.
            PanPosition = camera.PanValue.Value;
            PanSpeed = camera.GetEngineValue(CameraEngineType.Pan).Value;
            TiltPosition = camera.TiltValue.Value;
            TiltSpeed = camera.GetEngineValue(CameraEngineType.Tilt).Value;
            ZoomPosition = camera.GetEngineValue(CameraEngineType.ZoomValue).Value;
            ZoomSpeed = camera.GetEngineValue(CameraEngineType.ZoomSpeed).Value;
            FocusAuto = camera.IsAutoFocus;

            // Focus position, balance values and iris, shutter and gain are written only when they
            // apply; otherwise the preset keeps its earlier values. These are the same conditions
            // UpdateFromPreset uses when reading them back.
            if (!FocusAuto)
            {
                FocusPosition = camera.GetEngineValue(CameraEngineType.FocusValue).Value;
            }

            FocusSpeed = camera.GetEngineValue(CameraEngineType.FocusSpeed).Value;
            WhiteBalanceType = camera.WhiteBalanceType;

            // Other balance types, such as Auto or Indoor, store only the type.
            switch (WhiteBalanceType)
            {
                case CameraWhiteBalanceType.Manual:
                    RedGainValue = camera.GetEngineValue(CameraEngineType.RedGainValue).Value;
                    BlueGainValue = camera.GetEngineValue(CameraEngineType.BlueGainValue).Value;
                    break;
                case CameraWhiteBalanceType.ColorTemperature:
                    ColorTempValue = camera.GetEngineValue(CameraEngineType.WhiteBalanceValue).Value;
                    break;
            }

            AutoMode = camera.IsAutoMode;

            if (!AutoMode)
            {
                IrisPosition = camera.GetEngineValue(CameraEngineType.IrisValue).Value;
                ShutterValue = camera.GetEngineValue(CameraEngineType.ShutterValue).Value;
                GainValue = camera.GetEngineValue(CameraEngineType.GainValue).Value;
            }
        }
    }
}
