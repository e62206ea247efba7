/*
 * Wraps camera commands in a small typed API over ViscaJvcHttpClient. Each method packs its
 * arguments into a JObject of named parameters, pairs it with a command constant in a
 * ViscaJvcCommandRequest and sends it synchronously through the shared client. The method then
 * reports only whether the camera answered with a success result. Enum arguments are sent as their
 * member names, so renaming an enum member changes what goes over the wire. The client turns
 * exceptions into failed responses, so these methods return false instead of throwing on network
 * or parse errors. The manager owns the client and disposes it.
 */
using System;
using Solrovan.Sys;
using Newtonsoft.Json.Linq;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;

namespace VisualRadioPlugin.Drivers.ViscaJvc
{
    public class ViscaJvcCameraManager : IDisposable
    {
        public enum PanDirection
        {
            Stop,
            Left,
            Right,
            Home,
            Position
        }

        public enum TiltDirection
        {
            Stop,
            Up,
            Down,
            Home,
            Position
        }

        public enum ZoomDirection
        {
            Stop,
            Wide,
            Tele
        }

        public enum SetPtzPresetOperation
        {
            Move,
            Set,
            Delete
        }

        /// <summary>
        /// Created in the constructor and shared by every command, so the cached session id carries
        /// over from one call to the next.
        /// </summary>
        private readonly ViscaJvcHttpClient _cameraHttpClient;

        public ViscaJvcCameraManager(DeviceConfig config, string login, string password, IDebugLog logger)
        {
            _cameraHttpClient = new ViscaJvcHttpClient(config, login, password, logger);
        }

        public bool SetPanTiltControl(PanDirection pan_direction, int pan_pos, int pan_speed,
            TiltDirection tilt_direction, int tilt_pos, int tilt_speed)
        {
            // All six values are sent whatever the directions are, so a Stop or Home direction
            // still carries the given positions and speeds.
            JObject data = new JObject
            {
                {"PanDirection", pan_direction.ToString()},
                {"PanPosition", pan_pos},
                {"PanSpeed", pan_speed},

                {"TiltDirection", tilt_direction.ToString()},
                {"TiltPosition", tilt_pos},
                {"TiltSpeed", tilt_speed}
            };
            ViscaJvcCommandRequest request = new ViscaJvcCommandRequest
            {
                Command = ViscaJvcCommands.SET_PT_CTRL_COMMAND,
                Params = data
            };

            ViscaJvcCommandResponse response = _cameraHttpClient.PostSyncRequest(request);
            return response.IsSuccess;
        }

        public bool ControlZoomPosition(int position)
        {
            JObject data = new JObject
            {
                {"Position", position}
            };
            ViscaJvcCommandRequest request = new ViscaJvcCommandRequest
            {
                Command = ViscaJvcCommands.SET_ZOOM_CTRL_COMMAND,
                Params = data
            };

            ViscaJvcCommandResponse response = _cameraHttpClient.PostSyncRequest(request);
            return response.IsSuccess;
        }

        public bool ZoomSwitchOperation(ZoomDirection direction, int speed)
        {
            JObject data = new JObject
            {
                {"Direction", direction.ToString()},
                {"Speed", speed}
            };
            ViscaJvcCommandRequest request = new ViscaJvcCommandRequest
            {
                Command = ViscaJvcCommands.ZOOM_SWITCH_OPERATION_COMMAND,
                Params = data
            };

            ViscaJvcCommandResponse response = _cameraHttpClient.PostSyncRequest(request);
            return response.IsSuccess;
        }

        /// <summary>
        /// Requests the short status; for this one command the client patches the reply text before
        /// parsing it.
        /// </summary>
        public bool GetCameraStatusMinimum(out JObject data)
        {
            ViscaJvcCommandRequest request = new ViscaJvcCommandRequest
            {
                Command = ViscaJvcCommands.GET_CAM_STATUS_MINIMUM_COMMAND
            };

            ViscaJvcCommandResponse response = _cameraHttpClient.PostSyncRequest(request);

            // On failure data is set to null. On success it is the reply's Data object, which is
            // itself null when Data is missing or is not a JSON object.
            data = response.IsSuccess ? response.Data : null;
            return response.IsSuccess;
        }

        /// <summary>
        /// Same flow as GetCameraStatusMinimum but with the full status command, whose reply is
        /// parsed without any patching.
        /// </summary>
        public bool GetCameraStatus(out JObject data)
        {
            ViscaJvcCommandRequest request = new ViscaJvcCommandRequest
            {
                Command = ViscaJvcCommands.GET_CAM_STATUS_COMMAND
            };

            ViscaJvcCommandResponse response = _cameraHttpClient.PostSyncRequest(request);

            data = response.IsSuccess ? response.Data : null;
            return response.IsSuccess;
        }


        public bool SetWebButtonEvent(string kind, string button)
        {
            JObject data = new JObject
            {
                {"Kind", kind},
                {"Button", button}
            };
            ViscaJvcCommandRequest request = new ViscaJvcCommandRequest
            {
                Command = ViscaJvcCommands.SET_WEB_BUTTON_EVENT_COMMAND,
                Params = data
            };

            ViscaJvcCommandResponse response = _cameraHttpClient.PostSyncRequest(request);
            return response.IsSuccess;
        }

        public bool SetPtzPreset(SetPtzPresetOperation operation, int id)
        {
            // Every operation sends the preset number under the key No, with the operation name
            // beside it; for example, Move with id 3 sends No 3 and Operation "Move".
            JObject data = new JObject
            {
                {"No", id},
                {"Operation", operation.ToString()}
            };
            ViscaJvcCommandRequest request = new ViscaJvcCommandRequest
            {
                Command = ViscaJvcCommands.SET_PTZ_PRESET_COMMAND,
                Params = data
            };

            ViscaJvcCommandResponse response = _cameraHttpClient.PostSyncRequest(request);

            return response.IsSuccess;
        }

        public void Dispose()
        {
            // Disposing the client disposes its HttpClient, so any later command on this manager
            // goes through a disposed HttpClient.
            _cameraHttpClient?.Dispose();
        }
    }
}
