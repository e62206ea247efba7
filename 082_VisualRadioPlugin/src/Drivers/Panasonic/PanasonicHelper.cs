using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Solrovan.Sys;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;

namespace VisualRadioPlugin.Drivers.Panasonic
{
    /// <summary>
    /// Помощник пользователя протоколом HTTP для Panasonic
    /// </summary>
    public static class PanasonicHelper
    {
        /// <summary>
        /// Results are built once per command and reused for every callback. Undefined is left
        /// out, so sending it throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<DeviceCommand, CmdResult> _commandCompleteDictionary = Enum.GetValues(typeof(DeviceCommand))
            .Cast<DeviceCommand>().Where(x => x != DeviceCommand.Undefined)
            .ToDictionary(x => x, x => new CmdResult(x, DeviceCommandResult.CommandComplete));

        private static readonly Dictionary<DeviceCommand, CmdResult> _commandDeviceDisabledDictionary = Enum.GetValues(typeof(DeviceCommand))
            .Cast<DeviceCommand>().Where(x => x != DeviceCommand.Undefined)
            .ToDictionary(x => x, x => new CmdResult(x, DeviceCommandResult.DeviceDisabled));

        #region Public Static Methods

        /// <summary>
        /// Перевести в строку, соотвествующую значению цветовой температуры
        /// </summary>
        /// <param name="value">Цветовая температура</param>
        /// <returns>Строка, соотвествующая значению цветовой температуры</returns>
        public static string ToKelvinString(this int value)
        {
            // Each unit is 100 K above a base of 2400 K. For example, 8 gives "3200K", 32 gives
            // "5600K" and 75 gives "9900K".
            return string.Format(@"{0}K", value * 100 + 2400);
        }

        /// <summary>
        /// Перевести в строку, соотвествующую значению выдержки
        /// </summary>
        /// <param name="value">Выдержка</param>
        /// <returns>Строка, соотвествующая выдержки</returns>
        public static string ToShutterString(this int value)
        {
            switch (value)
            {
                case 0x00:
                    return @"Shutter Off";
                case 0x03:
                    return @"1/100";
                case 0x04:
                    return @"1/120";
                case 0x05:
                    return @"1/250";
                case 0x06:
                    return @"1/500";
                case 0x07:
                    return @"1/1000";
                case 0x08:
                    return @"1/2000";
                case 0x09:
                    return @"1/4000";
                case 0x0a:
                    return @"1/10000";
                default:
                    return @"Undefined";
            }
        }

        /// <summary>
        /// Перевести в строку, соотвествующую значению диафрагмы
        /// </summary>
        /// <param name="value">Диафрагма</param>
        /// <returns>Строка, соотвествующая значению диафрагмы</returns>
        public static string ToIrisPercent(this int value)
        {
            // 27.857… is 780/28, which spreads 4095 at the top and 1365 at the bottom over roughly
            // 99 steps: 4095 gives "99%" and 1365 gives "1%". The cast truncates toward zero.
            return string.Format(@"{0}%", 99 - (int) ((4095 - value) / 27.85714285714286));
        }

        /// <summary>
        /// Перевести в строку, соотвествующую значению усиления
        /// </summary>
        /// <param name="value">Усиление</param>
        /// <returns>Строка, соотвествующая значению усиления</returns>
        public static string ToGainString(this int value)
        {
            // Protocol gain has its 0 dB point at 8, so 8 gives "0dB", 32 gives "24dB" and 56
            // gives "48dB".
            return string.Format(@"{0}dB", value - 8);
        }


        /// <summary>
        /// Получить строку, соотвествующую скорости в протоколе Panasonic
        /// </summary>
        /// <param name="focus_type">Тип фокуса камеры</param>
        /// <param name="speed">Скорость</param>
        /// <returns>Строка, соотвествующая скорости в протоколе Panasonic</returns>
        public static string GetPanasonicSpeed(CameraFocusType focus_type, int speed)
        {
            return ConvertSpeedValueToProtocol(GetSpeedType(focus_type), speed);
        }


        /// <summary>
        /// Получить строку, соотвествующую скорости в протоколе Panasonic
        /// </summary>
        /// <param name="zoom_type">Тип зума камеры</param>
        /// <param name="speed">Скорость</param>
        /// <returns>Строка, соотвествующая скорости в протоколе Panasonic</returns>
        public static string GetPanasonicSpeed(CameraZoomType zoom_type, int speed)
        {
            return ConvertSpeedValueToProtocol(GetSpeedType(zoom_type), speed);
        }


        /// <summary>
        /// Получить строку, соотвествующую скорости в протоколе Panasonic
        /// </summary>
        /// <param name="move_type">Тип перехода камеры</param>
        /// <param name="speed">Скорость</param>
        /// <returns>Строка, соотвествующая скорости в протоколе Panasonic</returns>
        public static string GetPanasonicSpeed(CameraMoveType move_type, int speed)
        {
            return ConvertSpeedValueToProtocol(GetSpeedType(move_type), speed);
        }

        private static SpeedActionType GetSpeedType(CameraFocusType focus_type)
        {
            switch (focus_type)
            {
                case CameraFocusType.Up:
                    return SpeedActionType.Right;
                case CameraFocusType.None:
                case CameraFocusType.Auto:
                case CameraFocusType.Manual:
                case CameraFocusType.Stop:
                    return SpeedActionType.Stop;
                case CameraFocusType.Down:
                    return SpeedActionType.Left;
                default:
                    throw new ArgumentOutOfRangeException(nameof(focus_type), focus_type, null);
            }
        }

        private static SpeedActionType GetSpeedType(CameraZoomType zoom_type)
        {
            switch (zoom_type)
            {
                case CameraZoomType.In:
                    return SpeedActionType.Right;
                case CameraZoomType.Stop:
                    return SpeedActionType.Stop;
                case CameraZoomType.Out:
                    return SpeedActionType.Left;
                default:
                    throw new ArgumentOutOfRangeException(nameof(zoom_type), zoom_type, null);
            }
        }

        private static SpeedActionType GetSpeedType(CameraMoveType move_type)
        {
            switch (move_type)
            {
                case CameraMoveType.Up:
                case CameraMoveType.Right:
                    return SpeedActionType.Right;
                case CameraMoveType.Stop:
                case CameraMoveType.Home:
                    return SpeedActionType.Stop;
                case CameraMoveType.Down:
                case CameraMoveType.Left:
                    return SpeedActionType.Left;
                default:
                    throw new ArgumentOutOfRangeException(nameof(move_type), move_type, null);
            }
        }

        /// <summary>
        /// Speed must be in 1..50 even for Stop, otherwise it throws. 50 is the stop point, and
        /// speed is subtracted from it for Left and added to it for Right. For example, Left 10
        /// gives "40", Right 49 gives "99", and Stop always gives "50". Speed 50 moves as 49, so
        /// Right 50 gives "99" and Left 50 gives "01".
        /// </summary>
        private static string ConvertSpeedValueToProtocol(SpeedActionType speed_action_type, int speed)
        {
            if (speed < 1 || speed > 50)
            {
                throw new ArgumentOutOfRangeException(nameof(speed));
            }
            var speedInProtocol = 50;
            switch (speed_action_type)
            {
                case SpeedActionType.Left:
                    speedInProtocol = 50 - Math.Min(speed, 49);
                    break;
                case SpeedActionType.Stop:
                    break;
                case SpeedActionType.Right:
                    speedInProtocol = 50 + Math.Min(speed, 49);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(speed_action_type), speed_action_type, null);
            }
            return speedInProtocol.ToString("D2");
        }


        /// <summary>
        /// Построить http-клиент для работы с камерой Panasonic
        /// </summary>
        /// <param name="config">Конфигурация</param>
        /// <returns>Клиент</returns>
        public static HttpClient BuildHttpClient(DeviceConfig config)
        {
            // Port is parsed with int.Parse, so a non-numeric or empty port throws FormatException
            // here. Each call returns a new client that the caller must dispose.
            return new HttpClient
            {
                BaseAddress = new UriBuilder("http", config.IpAddress, int.Parse(config.Port)).Uri
            };
        }

        /// <summary>
        /// Отправить информацию о завершении команды протокола
        /// </summary>
        /// <param name="callback_received">Функция обработчик ответа</param>
        /// <param name="device_command">Команда</param>
        public static void SendCompleteCommand(this ICallbackReceived callback_received, DeviceCommand device_command)
        {
            var commandResult = _commandCompleteDictionary[device_command];
            callback_received.CallbackReceivedData(commandResult);
        }

        /// <summary>
        /// Отправить информацию о не доступности устройства для команды протокола 
        /// </summary>
        /// <param name="callback_received">Функция обработчик ответа</param>
        /// <param name="device_command">Команда</param>
        public static void SendDeviceDisabledCommand(this ICallbackReceived callback_received,
            DeviceCommand device_command)
        {
            var commandResult = _commandDeviceDisabledDictionary[device_command];
            callback_received.CallbackReceivedData(commandResult);
        }

        /// <summary>
        /// Parses hexadecimal text, with or without a "0x" prefix. Invalid text throws
        /// FormatException, and a null value returns 0.
        /// </summary>
        public static int FromHexString(this string value)
        {
            return Convert.ToInt32(value, 16);
        }

        #endregion
    }
}
