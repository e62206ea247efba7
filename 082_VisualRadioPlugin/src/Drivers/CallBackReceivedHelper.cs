using System;
using System.Collections.Generic;
using System.Linq;

namespace VisualRadioPlugin.Drivers
{
    /// <summary>
    /// Sends prebuilt results, one per command, so repeated sends reuse the same CmdResult
    /// instances.
    /// </summary>
    public static class CallbackReceivedHelper
    {
        public static void SendCompleteCommand(this ICallbackReceived callback_received, DeviceCommand device_command)
        {
            // DeviceCommand.Undefined has no entry, so passing it throws KeyNotFoundException, as does
            // any command added after the tables are built.
            callback_received.CallbackReceivedData(_commandCompleteDictionary[device_command]);
        }

        public static void SendDeviceDisabledCommand(this ICallbackReceived callback_received,
            DeviceCommand device_command)
        {
            callback_received.CallbackReceivedData(_commandDeviceDisabledDictionary[device_command]);
        }


        /// <summary>
        /// Built once when the type is first used, one entry per enum value except Undefined.
        /// </summary>
        private static readonly Dictionary<DeviceCommand, CmdResult> _commandCompleteDictionary =
            Enum.GetValues(typeof(DeviceCommand))
                .Cast<DeviceCommand>()
                .Where(x => x != DeviceCommand.Undefined)
                .ToDictionary(x => x, x => new CmdResult(x, DeviceCommandResult.CommandComplete));

        private static readonly Dictionary<DeviceCommand, CmdResult> _commandDeviceDisabledDictionary =
            Enum.GetValues(typeof(DeviceCommand))
                .Cast<DeviceCommand>()
                .Where(x => x != DeviceCommand.Undefined)
                .ToDictionary(x => x, x => new CmdResult(x, DeviceCommandResult.DeviceDisabled));
    }
}
