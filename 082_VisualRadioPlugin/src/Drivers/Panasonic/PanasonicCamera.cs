using System;
using System.Collections.Generic;
using Solrovan.Sys;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;

namespace VisualRadioPlugin.Drivers.Panasonic
{
    /// <summary>
    /// Камера управляемая по HTTP-протоколу
    /// </summary>
    public class PanasonicCamera: BaseCamera
    {
        #region Constants

        /// <summary>
        /// Выражнение в протоколе, обозначающее автоматическое значение
        /// </summary>
        public const int AUTO_GAIN_VALUE = 128;
        /// <summary>
        /// Выражнение в протоколе, обозначающее автоматическое значение
        /// </summary>
        public const int AUTO_SHUTTER_VALUE = 0x0b;
        /// <summary>
        /// Шаг выдержки для стандартного инкремента
        /// </summary>
        public const int MIDDLE_SHUTTER_VALUE = 0x05;
        /// <summary>
        /// Шаг усиления для стандартного инкремента
        /// </summary>
        public const int MIDDLE_GAIN_VALUE = 0x20;
        /// <summary>
        /// Выражнение в протоколе режима баланса белого для лампы индандесцентного
        /// освещения 3200k для AW-HE4X
        /// </summary>
        public const int P3200_VALUE = 0x08;
        /// <summary>
        /// Выражнение в протоколе режима баланса белого для лампы дневного освещения
        /// 5600k для AW-HE4X
        /// </summary>
        public const int P5600_VALUE = 0x20;
        /// <summary>
        /// Pan and Tilt Speed = 0 (stop)
        /// </summary>
        public const string PAN_AND_TILT_SPEEDS_STOP_VALUE = "5050";
        /// <summary>
        /// Home position Pan = 0, Tilt = 0
        /// </summary>
        public const string PAN_TILT_POSITION_HOME_VALUE = "80008000";
        /// <summary>
        /// Текстовая метка для авто режима
        /// </summary>
        public const string AUTO_LABEL = "Auto";
        /// <summary>
        /// Тип диафрагмы камеры по умолчанию
        /// </summary>
        public const CameraIrisType DEFAULT_IRIS_MODE = CameraIrisType.Auto;
        /// <summary>
        /// Тип выдержки камеры по умолчанию
        /// </summary>
        public const CameraShutterType DEFAULT_SHUTTER_MODE = CameraShutterType.Auto;
        /// <summary>
        /// Тип усиления камеры по умолчанию
        /// </summary>
        public const CameraGainType DEFAULT_GAIN_MODE = CameraGainType.Auto;
        /// <summary>
        /// Тип баланса белого камеры по умолчанию
        /// </summary>
        public const CameraWhiteBalanceType DEFAULT_WHITE_BALANCE_MODE = CameraWhiteBalanceType.Auto;


        #endregion

        #region Properties

        /// <summary>
        /// Each flag is read by GetLocalValueText. IsFullAuto outranks the rest, so while it is
        /// true every display value reads as the auto label whatever the other flags hold.
        /// </summary>
        public bool IsFullAuto { get; set; }
        public bool IsAutoIris { get; set; }
        public bool IsAutoShutter { get; set; }
        public bool IsAutoGain { get; set; }

        /// <summary>
        /// Режим баланса белого в котором работает камера
        /// </summary>
        public CameraWhiteBalanceType WhiteBalanceMode { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Создание нового экземпляра камеры управляемой по HTTP
        /// протоколу
        /// </summary>
        /// <param name="config">Конфигурация устройства</param>
        public PanasonicCamera(DeviceConfig config) : this()
        {
            // Id and DriverId both take the config's unique id, so one camera's two identifiers
            // are always the same.
            Id = config.UniqId;
            DriverId = config.UniqId;
            Name = config.Name;
            CameraType = config.ProtocolType;
        }

        #endregion

        #region Overrides Fields

        /// <summary>
        /// Per-regulator ranges and starting values, listed in the same order EngineValue's
        /// constructor takes them. Iris moves in steps of 270 across 1365..4095 and gain in steps
        /// of 3 across 8..56. Shutter starts at 5, the same as MIDDLE_SHUTTER_VALUE, and gain
        /// starts at 32, the same as MIDDLE_GAIN_VALUE.
        /// </summary>
        private readonly Dictionary<CameraEngineType, EngineValue> _engineValues = new Dictionary<CameraEngineType, EngineValue>
        {
            {CameraEngineType.Pan, new EngineValue(1, 49, 24)},
            {CameraEngineType.Tilt, new EngineValue(1, 49, 24)},
            {CameraEngineType.ZoomSpeed, new EngineValue(1, 49, 24)},
            {CameraEngineType.FocusSpeed, new EngineValue(1, 49, 24)},
            {CameraEngineType.PresetSpeed, new EngineValue(1, 29, 29)},
            {CameraEngineType.IrisValue, new EngineValue(1365, 4095, 4095){IncrementValue = 270}},
            {CameraEngineType.ShutterValue,new EngineValue(0, 10, 5) },
            {CameraEngineType.GainValue, new EngineValue(8, 56, 32){IncrementValue = 3}},
            {CameraEngineType.WhiteBalanceValue, new EngineValue(0, 75, 32)}
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Создание нового экземпляра камеры управляемой по HTTP-протоколу
        /// </summary>
        public PanasonicCamera()
        {
            // A new camera starts fully automatic. The display therefore shows the auto label
            // until the flags are cleared from the device's actual state.
            IsFullAuto = true;
            IsAutoIris = true;
            IsAutoShutter = true;
            IsAutoGain = true;
            WhiteBalanceMode = CameraWhiteBalanceType.Auto;
        }

        #endregion

        #region Overrides Methods


        /// <summary>
        /// Returns the display text for one regulator. Any type missing from _engineValues gives an
        /// empty string, and that check runs before the full-auto check, so an unknown type never
        /// reads as the auto label.
        /// </summary>
        public string GetLocalValueText(CameraEngineType engine_type)
        {
            EngineValue engine_value;

            if (!_engineValues.TryGetValue(engine_type, out engine_value))
            {
                return string.Empty;
            }
            if (IsFullAuto)
            {
                return AUTO_LABEL;
            }
            switch (engine_type)
            {
                case CameraEngineType.IrisValue:
                    //--- диафрагма
                    return IsAutoIris ? AUTO_LABEL : engine_value.Value.ToIrisPercent();
                //--- выдержка
                case CameraEngineType.ShutterValue:
                    // Shutter also shows as auto while the iris is auto. Clearing IsAutoShutter
                    // alone does not make the numeric shutter value appear.
                    if (IsAutoIris)
                    {
                        return AUTO_LABEL;
                    }
                    return IsAutoShutter ? AUTO_LABEL : engine_value.Value.ToShutterString();
                //чувствительность
                case CameraEngineType.GainValue:
                    return IsAutoGain ? AUTO_LABEL : engine_value.Value.ToGainString();
                //Цветовая температура
                case CameraEngineType.WhiteBalanceValue:
                    // Indoor and Outdoor show fixed presets rather than the stored value. Only
                    // Manual shows the regulator's own value, converted through ToKelvinString.
                    switch (WhiteBalanceMode)
                    {
                        case CameraWhiteBalanceType.Indoor:
                            return P3200_VALUE.ToKelvinString();
                        case CameraWhiteBalanceType.Outdoor:
                            return P5600_VALUE.ToKelvinString();
                        case CameraWhiteBalanceType.Auto:
                            return AUTO_LABEL;
                        case CameraWhiteBalanceType.Manual:
                            return (engine_value.Value).ToKelvinString();
                        default:
                            return string.Empty;
                    }
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Получить словарь параметров управляющих камерой по типу (регулятору)
        /// </summary>
        /// <param name="engine_type">Тип регулятора</param>
        /// <returns>Настройки регулятора</returns>
        public EngineValue GetEngineValue(CameraEngineType engine_type)
        {
            // Only the listed types are served. Any other type throws ArgumentOutOfRangeException
            // instead of a KeyNotFoundException from the dictionary, so a type added here also
            // needs an entry in _engineValues.
            switch (engine_type)
            {
                case CameraEngineType.Pan:
                case CameraEngineType.Tilt:
                case CameraEngineType.ZoomSpeed:
                case CameraEngineType.FocusSpeed:
                case CameraEngineType.IrisValue:
                case CameraEngineType.ShutterValue:
                case CameraEngineType.GainValue:
                case CameraEngineType.WhiteBalanceValue:
                case CameraEngineType.PresetSpeed:
                    return _engineValues[engine_type];
                    
            }
            throw new ArgumentOutOfRangeException("engine_type", engine_type, null);
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Определение типа камеры по моделе
        /// </summary>
        /// <param name="model">Модель камеры</param>
        /// <returns>Тип камеры</returns>
        public static PanasonicCameraType GetPanasonicCameraType(string model)
        {
            // Compared exactly and case-sensitively against the model string. Any model not
            // listed, including null, maps to UnSupported.
            switch (model)
            {
                case "AW-HE35":
                case "AW-HE38":
                case "AW-HE40":
                case "AW-HE48":
                case "AW-HE58":
                case "AW-HE65":
                case "AW-HE70":
                case "AW-HN38":
                case "AW-HN40":
                case "AW-HN65":
                case "AW-HN70":
                    return PanasonicCameraType.AwHe40Series;
                case "AW-HE42":
                case "AW-HE68":
                case "AW-HE75":
                    return PanasonicCameraType.AwHe42Series;
                case "AW-UE63":
                case "AW-UE65":
                case "AW-UE70":
                case "AW-UN70":
                    return PanasonicCameraType.AwUe70Series;
            }
            return PanasonicCameraType.UnSupported;
        }

        #endregion
    }
}
