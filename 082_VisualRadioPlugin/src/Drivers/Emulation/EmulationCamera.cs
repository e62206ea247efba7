/*
 * Emulates a pan-tilt-zoom camera in memory for a device driver. EmulationCamera holds the mode
 * flags and a dictionary of engine values, and EmulationCameraDriver carries out driver commands
 * by changing that state and reporting each accepted command through the callback. One-shot
 * commands such as power, mode, iris and white balance change values at once. Move, zoom and focus
 * up/down only store a direction, which a background loop started in the camera constructor
 * applies about every 50 ms until the direction changes. Presets are copied in through
 * UpdateFromPreset and out through EmulationCameraPreset.UpdateFromCamera. Callbacks run on
 * separate pool tasks, so they can arrive in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;


namespace VisualRadioPlugin.Drivers.Emulation
{
    /// <summary>
    /// Класс описывает эмуляционную камеру
    /// </summary>
    public sealed class EmulationCamera : BaseCamera
    {
        /// <summary>
        /// Константа для воспроизведения ошибки подключения к камере
        /// </summary>
        public const string TEST_BAD_CONNECTION = "test_bad_connection";

        /// <summary>
        /// Callback
        /// </summary>
        private readonly ICallbackReceived _callbackReceived;

        /// <summary>
        /// Типы перемещения
        /// </summary>
        public CameraMoveType MoveType { get; set; } = CameraMoveType.Stop;

        /// <summary>
        /// Тип зума (приближения)
        /// </summary>
        public CameraZoomType ZoomType { get; set; } = CameraZoomType.Stop;

        /// <summary>
        /// Задержка в мс. по умолчанию
        /// </summary>
        private const int DEFAULT_DELAY = 50;

        /// <summary>
        /// Значение движка по умолчанию
        /// </summary>
        public static EngineValue DefaultEngineValue => new EngineValue(0, 10000, 5000);

        /// <summary>
        /// Словарь значений движков
        /// </summary>
        private readonly Dictionary<CameraEngineType, EngineValue> _engineValues;

        /// <summary>
        /// Builds the engine dictionary from defaults, then takes from engine_values only the keys
        /// that already exist in the defaults. Any other key is ignored, and a null engine_values
        /// means nothing is replaced. It then sets every mode to On or Auto and starts the update
        /// loop. The replaced entries are the caller's own instances, so later changes made through
        /// GetEngineValue also reach the caller's objects.
        /// </summary>
        public EmulationCamera(DeviceConfig config,
            Dictionary<CameraEngineType, EngineValue> engine_values, ICallbackReceived callback_received)
        {
            _callbackReceived = callback_received;

            // Id and DriverId both take the configured unique id.
            Id = DriverId = config.UniqId;
            // The name is also read by the driver's IsConnected to simulate a failed connection.
            Name = config.Name;
            CameraType = config.ProtocolType;

            // Defaults come first so that every key GetEngineValue accepts exists before the
            // caller's values are applied. For example, the driver's Pan entry replaces the
            // default Pan entry, while IrisValue keeps its default instance.
            _engineValues = GetDefaultEngineValues();
            if (engine_values != null)
            {
                foreach (var engine_value in engine_values.Keys)
                {
                    //Если такое значение есть в словаре, то меняем его на новое
                    if (_engineValues.ContainsKey(engine_value))
                    {
                        _engineValues[engine_value] = engine_values[engine_value];
                    }
                }
            }

            PowerMode = State.On;
            StateMode = StateMode.Auto;
            FocusType = CameraFocusType.Auto;
            IrisType = CameraIrisType.Auto;
            ShutterType = CameraShutterType.Auto;
            GainType = CameraGainType.Auto;
            WhiteBalanceType = CameraWhiteBalanceType.Auto;

            // DefaultEngineValue builds a new instance on every read, so PanValue and TiltValue
            // are separate objects and stepping one never moves the other.
            PanValue = DefaultEngineValue;
            TiltValue = DefaultEngineValue;

            // The loop task is started and not stored, and it begins before the constructor
            // returns. It therefore reads MoveType, ZoomType and FocusType at the same time as
            // other threads may be setting them.
            Task.Run(async () => { await ChangeInnerStateTask(DEFAULT_DELAY); });
        }

        /// <summary>
        /// Функция по изменению внутреннего состояния
        /// </summary>
        /// <returns></returns>
        private async Task ChangeInnerStateTask(int delay)
        {
            // Has no exit condition. Each pass reads the three direction properties once, applies
            // at most one pan or tilt step, one zoom step and one focus step, then waits. A
            // direction therefore keeps stepping on every pass until it is set to Stop, or to a
            // non-stepping type for focus. An enum value that no switch lists throws and ends the
            // task.
            while (true)
            {
                switch (MoveType)
                {
                    //Левое и правое движения камеры
                    case CameraMoveType.Left:
                    case CameraMoveType.Right:
                        //Тип движения
                        var move_type = MoveType == CameraMoveType.Right
                            ? ValueChangeType.Increment
                            : ValueChangeType.Decrement;

                        // The Pan dictionary entry is the step size: its Value becomes PanValue's
                        // IncrementValue before each step. So SetSpeed(Pan, n) changes how far
                        // every later pass moves.
                        var pan_value = GetEngineValue(CameraEngineType.Pan).Value;
                        PanValue.IncrementValue = pan_value;
                        PanValue.ChangeValue(move_type);
                        // A Move completion is reported on every pass while moving, not once per
                        // command.
                        SendCallbackResult(new CmdResult(DeviceCommand.Move, DeviceCommandResult.CommandComplete));
                        break;
                    case CameraMoveType.Up:
                    case CameraMoveType.Down:
                        //Тип движения
                        move_type = MoveType == CameraMoveType.Up
                            ? ValueChangeType.Increment
                            : ValueChangeType.Decrement;

                        // Mirrors the pan case: Up increments and Down decrements TiltValue, with
                        // the Tilt speed entry as the step size.
                        var tilt_value = GetEngineValue(CameraEngineType.Tilt).Value;
                        TiltValue.IncrementValue = tilt_value;
                        TiltValue.ChangeValue(move_type);
                        SendCallbackResult(new CmdResult(DeviceCommand.Move, DeviceCommandResult.CommandComplete));
                        break;
                    case CameraMoveType.Stop:
                    // Home does nothing here; MoveDevice resets pan and tilt when Home is set, and
                    // this branch then leaves them in place.
                    case CameraMoveType.Home:
                        //Нет действия
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                switch (ZoomType)
                {
                    case CameraZoomType.Increment:
                    case CameraZoomType.Decrement:
                        //Тип зума
                        var move_type = ZoomType == CameraZoomType.Increment
                            ? ValueChangeType.Increment
                            : ValueChangeType.Decrement;

                        //Скорость зума
                        var zoom_speed = GetEngineValue(CameraEngineType.ZoomSpeed).Value;
                        // ZoomValue is the stored dictionary instance, so the step changes the
                        // zoom position directly. Unlike pan and tilt, zoom keeps both its
                        // position and its speed in the dictionary.
                        var zoom_value = GetEngineValue(CameraEngineType.ZoomValue);

                        zoom_value.IncrementValue = zoom_speed;
                        zoom_value.ChangeValue(move_type);

                        SendCallbackResult(new CmdResult(DeviceCommand.Zoom, DeviceCommandResult.CommandComplete));
                        break;
                    case CameraZoomType.Stop:
                        //Нет зума
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // Only Up and Down step the focus position; Auto, Manual, Stop and None leave it
                // unchanged.
                switch (FocusType)
                {
                    //Вверх или вниз фокус
                    case CameraFocusType.Up:
                    case CameraFocusType.Down:
                        //Тип перемещения фокуса
                        var move_type = FocusType == CameraFocusType.Up
                            ? ValueChangeType.Increment
                            : ValueChangeType.Decrement;

                        //Скорость фокусировки
                        var focus_speed = GetEngineValue(CameraEngineType.FocusSpeed).Value;
                        var focus_value = GetEngineValue(CameraEngineType.FocusValue);

                        // Step size comes from the FocusSpeed entry, the same way pan uses the Pan
                        // entry.
                        focus_value.IncrementValue = focus_speed;
                        focus_value.ChangeValue(move_type);

                        SendCallbackResult(new CmdResult(DeviceCommand.Focus, DeviceCommandResult.CommandComplete));
                        break;
                    case CameraFocusType.None:
                    case CameraFocusType.Auto:
                    case CameraFocusType.Manual:
                    case CameraFocusType.Stop:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // The delay keeps the loop from spinning. The real period is delay plus the time
                // spent in the switches.
                await Task.Delay(delay);
            }
        }

        /// <summary>
        /// Получить словарь параметров по-умолчанию
        /// </summary>
        /// <returns></returns>
        private static Dictionary<CameraEngineType, EngineValue> GetDefaultEngineValues()
        {
            // Walks every member of CameraEngineType, so a new enum member that is not listed
            // below makes construction throw ArgumentOutOfRangeException. Each of the 13 speed and
            // position types gets its own fresh DefaultEngineValue. Mode types get no entry, so
            // GetEngineValue throws for them and GetCustomValue returns an empty string.
            var engine_types = Enum.GetValues(typeof(CameraEngineType)).Cast<CameraEngineType>().ToList();
            var engine_values = new Dictionary<CameraEngineType, EngineValue>();

            foreach (var engine_type in engine_types)
            {
                switch (engine_type)
                {
                    //Все настраиваемые значения получают значение по умолчанию:
                    //Speed движков
                    case CameraEngineType.Pan:
                    case CameraEngineType.Tilt:
                    case CameraEngineType.ZoomSpeed:
                    case CameraEngineType.FocusSpeed:
                    case CameraEngineType.PresetSpeed:

                    //Позиции движков
                    case CameraEngineType.ZoomValue:
                    case CameraEngineType.FocusValue:
                    case CameraEngineType.IrisValue:
                    case CameraEngineType.ShutterValue:
                    case CameraEngineType.GainValue:
                    case CameraEngineType.WhiteBalanceValue:
                    case CameraEngineType.RedGainValue:
                    case CameraEngineType.BlueGainValue:
                        engine_values[engine_type] = DefaultEngineValue;
                        break;

                    //Остальные значения не добавляются
                    case CameraEngineType.Zoom:
                    case CameraEngineType.Focus:
                    case CameraEngineType.StateMode:
                    case CameraEngineType.Iris:
                    case CameraEngineType.Shutter:
                    case CameraEngineType.Gain:
                    case CameraEngineType.Power:
                    case CameraEngineType.ApertureValue:
                    case CameraEngineType.WhiteBalance:
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return engine_values;
        }

        /// <summary>
        /// Pan значение
        /// </summary>
        public EngineValue PanValue { get; set; }

        /// <summary>
        /// Tilt значение
        /// </summary>
        public EngineValue TiltValue { get; set; }

        /// <summary>
        /// Мод питания
        /// </summary>
        public State PowerMode { get; set; }

        /// <summary>
        /// Работает?
        /// </summary>
        public bool IsOn => PowerMode == State.On;

        /// <summary>
        /// Режим Auto/Manual
        /// </summary>
        public StateMode StateMode { get; set; }

        /// <summary>
        /// Mode = Auto?
        /// </summary>
        public bool IsAutoMode => StateMode == StateMode.Auto;

        /// <summary>
        /// Мод радужки
        /// </summary>
        public CameraIrisType IrisType { get; set; }

        /// <summary>
        /// Мод затвора
        /// </summary>
        public CameraShutterType ShutterType { get; set; }

        /// <summary>
        /// Мод gain
        /// </summary>
        public CameraGainType GainType { get; set; }

        /// <summary>
        /// Мод white balance
        /// </summary>
        public CameraWhiteBalanceType WhiteBalanceType { get; set; }

        /// <summary>
        /// Мод фокусировки
        /// </summary>
        public CameraFocusType FocusType { get; set; }

        /// <summary>
        /// Only Auto counts. Manual, Stop, Up, Down and None all give false, and SetFocus and
        /// UpdateFromCamera depend on that.
        /// </summary>
        public bool IsAutoFocus => FocusType == CameraFocusType.Auto;

        /// <summary>
        /// Обновить из пресета
        /// </summary>
        /// <param name="preset"></param>
        public void UpdateFromPreset(EmulationCameraPreset preset)
        {
            // Writes into the existing engine value instances instead of replacing them.
            // PresetSpeed is not read from the preset.
            _engineValues[CameraEngineType.Pan].Value = preset.PanSpeed;
            _engineValues[CameraEngineType.Tilt].Value = preset.TiltSpeed;
            _engineValues[CameraEngineType.ZoomSpeed].Value = preset.ZoomSpeed;
            _engineValues[CameraEngineType.FocusSpeed].Value = preset.FocusSpeed;

            // Positions are set on the current PanValue and TiltValue objects, which are the ones
            // the update loop steps.
            PanValue.Value = preset.PanPosition;
            TiltValue.Value = preset.TiltPosition;

            _engineValues[CameraEngineType.ZoomValue].Value = preset.ZoomPosition;

            // FocusPosition is applied only for manual focus; with FocusAuto the stored focus
            // position stays as it was.
            if (preset.FocusAuto)
            {
                FocusType = CameraFocusType.Auto;
            }
            else
            {
                FocusType = CameraFocusType.Manual;
                _engineValues[CameraEngineType.FocusValue].Value = preset.FocusPosition;
            }

            WhiteBalanceType = preset.WhiteBalanceType;

            // ColorTemperature applies ColorTempValue and Manual applies the red and blue gains.
            // Other balance types only set WhiteBalanceType and keep the stored values.
            if (preset.WhiteBalanceType == CameraWhiteBalanceType.ColorTemperature)
            {
                _engineValues[CameraEngineType.WhiteBalanceValue].Value = preset.ColorTempValue;
            }
            else if (preset.WhiteBalanceType == CameraWhiteBalanceType.Manual)
            {
                _engineValues[CameraEngineType.RedGainValue].Value = preset.RedGainValue;
                _engineValues[CameraEngineType.BlueGainValue].Value = preset.BlueGainValue;
            }

            // Iris, shutter and gain values are applied only for a manual preset, matching
            // UpdateFromCamera, which saves them only in Manual mode.
            if (preset.AutoMode)
            {
                StateMode = StateMode.Auto;
            }
            else
            {
                StateMode = StateMode.Manual;
                _engineValues[CameraEngineType.IrisValue].Value = preset.IrisPosition;
                _engineValues[CameraEngineType.ShutterValue].Value = preset.ShutterValue;
                _engineValues[CameraEngineType.GainValue].Value = preset.GainValue;
            }
        }

        /// <summary>
        /// Получить значение по типу движка
        /// </summary>
        /// <param name="engine_type"></param>
        /// <returns></returns>
        public EngineValue GetEngineValue(CameraEngineType engine_type)
        {
            // Accepts exactly the 13 keys that GetDefaultEngineValues adds, so the indexer below
            // always finds them. Any other type, such as Zoom or Power, throws.
            switch (engine_type)
            {
                case CameraEngineType.Pan:
                case CameraEngineType.Tilt:
                case CameraEngineType.ZoomSpeed:
                case CameraEngineType.ZoomValue:
                case CameraEngineType.FocusSpeed:
                case CameraEngineType.FocusValue:
                case CameraEngineType.IrisValue:
                case CameraEngineType.ShutterValue:
                case CameraEngineType.GainValue:
                case CameraEngineType.WhiteBalanceValue:
                case CameraEngineType.PresetSpeed:
                case CameraEngineType.RedGainValue:
                case CameraEngineType.BlueGainValue:
                    // Returns the stored instance, so a caller that sets Value changes the
                    // camera's state directly.
                    return _engineValues[engine_type];

                default:
                    throw new ArgumentOutOfRangeException(nameof(engine_type), engine_type, null);
            }
        }

        /// <summary>
        /// Получить кастомное значение в строковом виде
        /// </summary>
        /// <param name="engine_type"></param>
        /// <returns></returns>
        public string GetCustomValue(CameraEngineType engine_type)
        {
            // Unlike GetEngineValue, this never throws for a type with no entry; it returns an
            // empty string instead. A found value is formatted with ToString.
            if (!_engineValues.TryGetValue(engine_type, out EngineValue engine_value))
            {
                return string.Empty;
            }

            return engine_value.Value.ToString();
        }

        /// <summary>
        /// Отправить результат в собственном потоке
        /// </summary>
        /// <param name="cmd_result"></param>
        private void SendCallbackResult(CmdResult cmd_result)
        {
            // Each result goes to the callback on its own pool task, so the caller never waits.
            // Callbacks may run in parallel or out of order.
            Task.Run(() => { _callbackReceived.CallbackReceivedData(cmd_result); });
        }
    }

    /// <summary>
    /// Эмуляционный драйвер камеры
    /// </summary>
    public class EmulationCameraDriver : IDeviceDriver, IDisposable
    {
        /// <summary>
        /// Камера
        /// </summary>
        private readonly EmulationCamera _camera;

        /// <summary>
        /// Callback обратной связи
        /// </summary>
        private readonly ICallbackReceived _callbackReceived;

        /// <summary>
        /// The dictionary below sets the speed entries and the red and blue gains. Every key in it
        /// exists in the camera's defaults, so all are applied. One callback serves both the camera
        /// loop's reports and this driver's command reports.
        /// </summary>
        public EmulationCameraDriver(ICallbackReceived callback, DeviceConfig config)
        {
            _callbackReceived = callback;

            var engine_values = new Dictionary<CameraEngineType, EngineValue>
            {
                [CameraEngineType.Pan] = new EngineValue(1, 24, 24),
                [CameraEngineType.Tilt] = new EngineValue(1, 20, 20),
                [CameraEngineType.ZoomSpeed] = new EngineValue(1, 7, 7),
                [CameraEngineType.FocusSpeed] = new EngineValue(1, 7, 1),
                [CameraEngineType.PresetSpeed] = new EngineValue(1, 30, 30),
                [CameraEngineType.RedGainValue] = new EngineValue(0, 255, 127),
                [CameraEngineType.BlueGainValue] = new EngineValue(0, 255, 127)
            };

            _camera = new EmulationCamera(config, engine_values, _callbackReceived);
        }

        /// <summary>
        /// Получить активную камеру
        /// </summary>
        /// <returns></returns>
        public BaseCamera GetActiveCamera()
        {
            // Always returns the single camera built in the constructor.
            return _camera;
        }

        /// <summary>
        /// Получить состояние питания камеры
        /// </summary>
        /// <returns></returns>
        public State GetPowerState()
        {
            return _camera.PowerMode;
        }

        /// <summary>
        /// Установить состояние питания
        /// </summary>
        /// <param name="power_mode"></param>
        public void SetPower(State power_mode)
        {
            // Only On and Off are applied; any other value returns without a callback.
            switch (power_mode)
            {
                case State.On:
                case State.Off:
                    _camera.PowerMode = power_mode;
                    break;
                default:
                    return;
            }

            SendCallbackResult(new CmdResult(DeviceCommand.Power, DeviceCommandResult.CommandComplete));
        }

        /// <summary>
        /// Получить режим Auto/Manual
        /// </summary>
        /// <returns></returns>
        public StateMode GetStateMode()
        {
            return _camera.StateMode;
        }

        /// <summary>
        /// Установить режим Auto/Manual
        /// </summary>
        /// <param name="state_mode"></param>
        public void SetStateMode(StateMode state_mode)
        {
            // Follows the same pattern as SetPower: modes other than Auto and Manual are dropped
            // with no callback.
            switch (state_mode)
            {
                case StateMode.Auto:
                case StateMode.Manual:
                    _camera.StateMode = state_mode;
                    break;
                default:
                    return;
            }

            SendCallbackResult(new CmdResult(DeviceCommand.StateMode, DeviceCommandResult.CommandComplete));
        }

        /// <summary>
        /// Получить мод Iris
        /// </summary>
        /// <returns></returns>
        public CameraIrisType GetIris()
        {
            // Derived only from StateMode, so Manual mode reports Manual whatever the camera's
            // IrisType holds.
            return _camera.IsAutoMode ? CameraIrisType.Auto : CameraIrisType.Manual;
        }

        /// <summary>
        /// Установить значение Iris
        /// </summary>
        /// <param name="iris_type"></param>
        public void SetIris(CameraIrisType iris_type)
        {
            // Iris steps are allowed only in Manual mode; in Auto mode the call is ignored and no
            // callback is sent.
            if (_camera.IsAutoMode) return;

            var iris_value = _camera.GetEngineValue(CameraEngineType.IrisValue);
            // Each Up or Down call steps IrisValue exactly once, with nothing repeated by the
            // loop. Other iris types return with no callback.
            switch (iris_type)
            {
                case CameraIrisType.Up:
                    iris_value.ChangeValue(ValueChangeType.Increment);
                    break;

                case CameraIrisType.Down:
                    iris_value.ChangeValue(ValueChangeType.Decrement);
                    break;

                default:
                    return;
            }

            SendCallbackResult(new CmdResult(DeviceCommand.Iris, DeviceCommandResult.CommandComplete));
        }

        /// <summary>
        /// Получить режим Shutter
        /// </summary>
        /// <returns></returns>
        public CameraShutterType GetShutter()
        {
            // Like GetIris, this follows StateMode.
            return _camera.IsAutoMode ? CameraShutterType.Auto : CameraShutterType.Manual;
        }

        /// <summary>
        /// Установить режим затвора камеры
        /// </summary>
        /// <param name="shutter_type"></param>
        public void SetShutter(CameraShutterType shutter_type)
        {
            // Follows the same rules as SetIris, applied to the shutter value.
            if (_camera.IsAutoMode) return;
            var shutter_value = _camera.GetEngineValue(CameraEngineType.ShutterValue);
            switch (shutter_type)
            {
                case CameraShutterType.Up:
                    shutter_value.ChangeValue(ValueChangeType.Increment);
                    break;

                case CameraShutterType.Down:
                    shutter_value.ChangeValue(ValueChangeType.Decrement);
                    break;

                default:
                    return;
            }

            SendCallbackResult(new CmdResult(DeviceCommand.Shutter, DeviceCommandResult.CommandComplete));
        }

        /// <summary>
        /// Получить состояние Gain
        /// </summary>
        /// <returns></returns>
        public CameraGainType GetGain()
        {
            // Like GetIris, this follows StateMode.
            return _camera.IsAutoMode ? CameraGainType.Auto : CameraGainType.Manual;
        }

        /// <summary>
        /// Установить значение Gain
        /// </summary>
        /// <param name="gain_type"></param>
        public void SetGain(CameraGainType gain_type)
        {
            // Manual mode only, with one step per Up or Down call.
            if (_camera.IsAutoMode) return;
            var gain_value = _camera.GetEngineValue(CameraEngineType.GainValue);

            //Если не Up и не Down, то возврат из метода
            switch (gain_type)
            {
                case CameraGainType.Up:
                    gain_value.ChangeValue(ValueChangeType.Increment);
                    break;

                case CameraGainType.Down:
                    gain_value.ChangeValue(ValueChangeType.Decrement);
                    break;

                default:
                    return;
            }

            SendCallbackResult(new CmdResult(DeviceCommand.Gain, DeviceCommandResult.CommandComplete));
        }

        /// <summary>
        /// Получить состояние фокуса
        /// </summary>
        /// <returns></returns>
        public CameraFocusType GetFocus()
        {
            // Can also return Up or Down while the loop is stepping focus.
            return _camera.FocusType;
        }

        /// <summary>
        /// Установить тип перемещения фокуса
        /// </summary>
        /// <param name="focus_type"></param>
        public void SetFocus(CameraFocusType focus_type)
        {
            // With auto focus on, Up, Down and Stop are ignored, so only Auto or Manual can change
            // the mode. To move focus, switch to Manual first and then send Up or Down.
            if (_camera.IsAutoFocus)
                if (focus_type == CameraFocusType.Up || focus_type == CameraFocusType.Down ||
                    focus_type == CameraFocusType.Stop)
                    return;

            switch (focus_type)
            {
                // Up and Down only store the direction. The loop steps FocusValue and sends a
                // Focus callback on each pass, so none is sent here.
                case CameraFocusType.Up:
                case CameraFocusType.Down:
                    _camera.FocusType = focus_type;
                    break;

                case CameraFocusType.Auto:
                case CameraFocusType.Manual:
                // Stop ends the loop's stepping. All three types here report completion at once.
                case CameraFocusType.Stop:
                    _camera.FocusType = focus_type;
                    SendCallbackResult(new CmdResult(DeviceCommand.Focus, DeviceCommandResult.CommandComplete));
                    break;

                // None and any other value are dropped silently.
                default:
                    return;
            }
        }

        /// <summary>
        /// Получить состояние white balance
        /// </summary>
        /// <returns></returns>
        public CameraWhiteBalanceType GetWhiteBalance()
        {
            return _camera.WhiteBalanceType;
        }

        /// <summary>
        /// Установить white balance
        /// </summary>
        /// <param name="wb_type"></param>
        public void SetWhiteBalance(CameraWhiteBalanceType wb_type)
        {
            // Fetched before the switch because both the step branch and the Indoor/Outdoor branch
            // use it. GetEngineValue always has an entry for WhiteBalanceValue.
            var wb_val = _camera.GetEngineValue(CameraEngineType.WhiteBalanceValue);

            switch (wb_type)
            {
                // High and Low step the value once, except when the current type is Auto, and they
                // never change WhiteBalanceType.
                case CameraWhiteBalanceType.High:
                case CameraWhiteBalanceType.Low:
                    //Если тип белого при auto, то возврат
                    if (_camera.WhiteBalanceType == CameraWhiteBalanceType.Auto)
                        return;

                    var change_type = wb_type == CameraWhiteBalanceType.High
                        ? ValueChangeType.Increment
                        : ValueChangeType.Decrement;

                    wb_val.ChangeValue(change_type);
                    break;

                case CameraWhiteBalanceType.Indoor:
                case CameraWhiteBalanceType.Outdoor:
                    _camera.WhiteBalanceType = wb_type;
                    // Indoor sets the value to 3200 and Outdoor to 5600, overwriting any stepped
                    // value.
                    wb_val.Value = wb_type == CameraWhiteBalanceType.Indoor ? 3200 : 5600;
                    break;

                case CameraWhiteBalanceType.Auto:
                case CameraWhiteBalanceType.Manual:
                // Only the mode changes here; the stored value is kept.
                case CameraWhiteBalanceType.ColorTemperature:
                    _camera.WhiteBalanceType = wb_type;
                    break;

                default:
                    return;
            }

            SendCallbackResult(new CmdResult(DeviceCommand.WhiteBalance, DeviceCommandResult.CommandComplete));
        }

        /// <summary>
        /// Получить текущее состояние движка
        /// </summary>
        /// <param name="engine_type"></param>
        /// <returns></returns>
        public EngineValue GetEngineValue(CameraEngineType engine_type)
        {
            // Passes straight to the camera, so mode types throw ArgumentOutOfRangeException.
            return _camera.GetEngineValue(engine_type);
        }

        /// <summary>
        /// Получить кастомное значение
        /// </summary>
        /// <param name="engine_type"></param>
        /// <returns></returns>
        public string GetCustomValue(CameraEngineType engine_type)
        {
            // Only six value types are exposed as text. Positions such as ZoomValue or FocusValue
            // return an empty string here even though the camera holds them.
            switch (engine_type)
            {
                case CameraEngineType.IrisValue:
                case CameraEngineType.ShutterValue:
                case CameraEngineType.GainValue:
                case CameraEngineType.WhiteBalanceValue:
                case CameraEngineType.RedGainValue:
                case CameraEngineType.BlueGainValue:
                    return _camera.GetCustomValue(engine_type);

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Установить скорость движку
        /// </summary>
        /// <param name="engine_type"></param>
        /// <param name="speed"></param>
        public void SetSpeed(CameraEngineType engine_type, int speed)
        {
            // Only speed entries can be set; all other types are ignored. No callback is sent and
            // the speed goes to the Value setter unchanged. A new Pan or Tilt speed takes effect
            // on the next loop pass.
            switch (engine_type)
            {
                case CameraEngineType.Pan:
                case CameraEngineType.Tilt:
                case CameraEngineType.ZoomSpeed:
                case CameraEngineType.FocusSpeed:
                case CameraEngineType.PresetSpeed:
                    _camera.GetEngineValue(engine_type).Value = speed;
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// Зум
        /// </summary>
        /// <param name="zoom_type"></param>
        public void Zoom(CameraZoomType zoom_type)
        {
            // Only stores the direction; the loop applies it and reports completion on each pass.
            // Nothing is checked here, so an unlisted value makes the loop throw on its next pass.
            _camera.ZoomType = zoom_type;
        }

        /// <summary>
        /// Передвинуть камеру
        /// </summary>
        /// <param name="move_type"></param>
        public void MoveDevice(CameraMoveType move_type)
        {
            // Stores the direction for the loop. Unlike Zoom, an unlisted value throws here before
            // anything is stored.
            switch (move_type)
            {
                case CameraMoveType.Left:
                case CameraMoveType.Right:
                case CameraMoveType.Up:
                case CameraMoveType.Down:
                case CameraMoveType.Stop:
                    _camera.MoveType = move_type;
                    break;

                case CameraMoveType.Home:
                    _camera.MoveType = move_type;
                    // Home replaces pan and tilt with fresh default instances. The loop treats
                    // Home like Stop, so they stay there until a new move starts.
                    _camera.PanValue = EmulationCamera.DefaultEngineValue;
                    _camera.TiltValue = EmulationCamera.DefaultEngineValue;
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(move_type), move_type, null);
            }

            // Sends one immediate Move callback per accepted command, on top of the loop's
            // per-pass callbacks while moving.
            SendCallbackResult(new CmdResult(DeviceCommand.Move, DeviceCommandResult.CommandComplete));
        }

        /// <summary>
        /// Отправить результат в собственном потоке
        /// </summary>
        /// <param name="cmd_result"></param>
        private void SendCallbackResult(CmdResult cmd_result)
        {
            Task.Run(() => { _callbackReceived.CallbackReceivedData(cmd_result); });
        }

        /// <summary>
        /// No cache is kept because state is read live from the camera, so both methods do nothing.
        /// </summary>
        public void PrepareStateCache() { }

        public void ReleaseStateCache() { }

        /// <summary>
        /// Работает?
        /// </summary>
        /// <returns></returns>
        public bool IsConnected()
        {
            // Reports disconnected only when the configured name equals TEST_BAD_CONNECTION; the
            // emulation itself keeps running either way.
            return _camera.Name != EmulationCamera.TEST_BAD_CONNECTION;
        }

        /// <summary>
        /// Установить красный
        /// </summary>
        /// <param name="value"></param>
        public void SetRedGain(int value)
        {
            // Sets the value directly, whatever the white balance or Auto mode, and always reports
            // completion.
            _camera.GetEngineValue(CameraEngineType.RedGainValue).Value = value;
            SendCallbackResult(new CmdResult(DeviceCommand.RedGain, DeviceCommandResult.CommandComplete));
        }

        /// <summary>
        /// Установить синий
        /// </summary>
        /// <param name="value"></param>
        public void SetBlueGain(int value)
        {
            _camera.GetEngineValue(CameraEngineType.BlueGainValue).Value = value;
            SendCallbackResult(new CmdResult(DeviceCommand.BlueGain, DeviceCommandResult.CommandComplete));
        }

        /// <summary>
        /// Получить red gain
        /// </summary>
        /// <returns></returns>
        public int GetRedGain()
        {
            // Reads the same entry that GetCustomValue formats as text.
            return _camera.GetEngineValue(CameraEngineType.RedGainValue).Value;
        }

        /// <summary>
        /// Получить blue gain
        /// </summary>
        /// <returns></returns>
        public int GetBlueGain()
        {
            return _camera.GetEngineValue(CameraEngineType.BlueGainValue).Value;
        }

        /// <summary>
        /// Применить пресет
        /// </summary>
        /// <param name="base_preset"></param>
        public void ApplyPreset(BaseDevicePreset base_preset)
        {
            // The cast throws InvalidCastException for any other preset type. A null preset passes
            // the cast and then fails inside UpdateFromPreset with a NullReferenceException.
            var emulation_preset = (EmulationCameraPreset)base_preset;
            _camera.UpdateFromPreset(emulation_preset);
            SendCallbackResult(new CmdResult(DeviceCommand.SetPreset, DeviceCommandResult.CommandComplete));
        }

        /// <summary>
        /// Сохранить пресет
        /// </summary>
        /// <param name="base_preset"></param>
        public void SavePreset(BaseDevicePreset base_preset)
        {
            ((EmulationCameraPreset)base_preset).UpdateFromCamera(_camera);
        }


        /// <summary>
        /// Nothing is released here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
