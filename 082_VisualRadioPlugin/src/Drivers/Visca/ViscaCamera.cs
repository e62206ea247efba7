/*
 * Describes a VISCA camera built from a device config. The public constructor runs the private one
 * first, which turns every automatic mode on, and then copies the identity fields from the config.
 * A per-instance table maps six engine types to fixed EngineValue settings, and GetEngineValue
 * reads that table and rejects any other engine type.
 */
using System;
using System.Collections.Generic;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;

namespace VisualRadioPlugin.Drivers.Visca
{
    public class ViscaCamera : BaseCamera
    {
        /// <summary>
        /// Each engine type gets three fixed integers. The same six keys are listed again in
        /// GetEngineValue, so a type added here must also be added there before it can be read.
        /// </summary>
        private readonly Dictionary<CameraEngineType, EngineValue> _engineValues = new Dictionary<CameraEngineType, EngineValue>
        {
            { CameraEngineType.Pan, new EngineValue(1, 24, 24) },
            { CameraEngineType.Tilt, new EngineValue(1, 20, 20) },
            { CameraEngineType.ZoomSpeed, new EngineValue(1, 7, 7) },
            { CameraEngineType.FocusSpeed, new EngineValue(1, 7, 1) },
            { CameraEngineType.RedGainValue, new EngineValue(0, 255, 127) },
            { CameraEngineType.BlueGainValue, new EngineValue(0, 255, 127) },
        };
        public bool IsFullAuto { get; set; }
        public bool IsFocusAuto { get; set; }
        public CameraWhiteBalanceType WhiteBalanceMode { get; set; }
        public CameraAutomaticExposureMode AutomaticExposureMode { get; set; }

        public ViscaCamera(DeviceConfig config) : this()
        {
            // Id and DriverId both take UniqId, so the two always match for cameras built this
            // way.
            Id = config.UniqId;
            DriverId = config.UniqId;
            Name = config.Name;
            CameraType = config.ProtocolType;
        }

        private ViscaCamera()
        {
            AutomaticExposureMode = CameraAutomaticExposureMode.FullAuto;
            IsFullAuto = true;
            IsFocusAuto = true;
            WhiteBalanceMode = CameraWhiteBalanceType.Auto;
        }

        public EngineValue GetEngineValue(CameraEngineType engine_type)
        {
            switch (engine_type)
            {
                case CameraEngineType.Pan:
                case CameraEngineType.Tilt:
                case CameraEngineType.ZoomSpeed:
                case CameraEngineType.FocusSpeed:
                case CameraEngineType.RedGainValue:
                case CameraEngineType.BlueGainValue:
                    return _engineValues[engine_type];

                default:
                    throw new ArgumentOutOfRangeException(nameof(engine_type), engine_type, null);
            }
        }
    }
}
