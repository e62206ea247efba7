/*
 * Wraps the camera's command API. Each public method builds a ViscaJvcCommandRequest from a fixed
 * command name and a JObject of parameters, posts it synchronously through one shared
 * ViscaJvcHttpClient, and reduces the answer to its IsSuccess flag. The two status methods also
 * return the response data through an out parameter. Enum values are sent by their member names,
 * so renaming a member changes what the camera receives.
 */
namespace Solrovan.ManCamSystem.Objects.Driver.ViscaJvc
{
    using Newtonsoft.Json.Linq;

    public class ViscaJvcCameraManager
    {
        #region enum

        /// <summary>
        /// Member names go on the wire through ToString(); for example, TiltDirection.Up is sent as
        /// "Up".
        /// </summary>
        public enum TiltDirection
        {
            Stop,
            Up,
            Down,
            Home,
            Position
        }

        public enum PanDirection
        {
            Stop,
            Left,
            Right,
            Home,
            Position
        }

        public enum ZoomDirection
        {
            Stop,
            Wide,
            Tele
        }

        /// <summary>
        /// Sent as the Operation text. The driver uses Move to recall a position and Set to store
        /// one.
        /// </summary>
        public enum SetPtzPresetOperation
        {
            Move,
            Set,
            Delete
        }

        #endregion // enum

        /// <summary>
        /// One client serves every request. It is created from the address, port and credentials
        /// given to the constructor.
        /// </summary>
        private readonly ViscaJvcHttpClient _cameraHttpClient;

        public ViscaJvcCameraManager(string address, string port, string login, string password)
        {
            _cameraHttpClient = new ViscaJvcHttpClient(address, port, login, password);
        }

        #region REST methods

        /// <summary>
        /// The REST method to control the Pan/Tilt of camera.
        /// </summary>
        /// <returns>True if the camera accepted the command.</returns>
        public bool SetPanTiltControl(PanDirection pan_direction, int pan_pos, int pan_speed,
                                      TiltDirection tilt_direction, int tilt_pos, int tilt_speed)
        {
            // Positions travel next to directions. For example, Left with pan_pos 0 and pan_speed
            // 30 posts PanDirection "Left", PanPosition 0 and PanSpeed 30.
            var @params = new JObject
            {
                { "PanDirection", pan_direction.ToString() },
                { "PanPosition", pan_pos },
                { "PanSpeed", pan_speed },
                { "TiltDirection", tilt_direction.ToString() },
                { "TiltPosition", tilt_pos },
                { "TiltSpeed", tilt_speed }
            };
            var request = new ViscaJvcCommandRequest
            {
                Command = "SetPTCtrl",
                Params = @params
            };
            var response = _cameraHttpClient.PostSyncRequest(request);

            return response.IsSuccess;
        }

        /// <summary>
        /// The REST method to control the Zoom of camera.
        /// </summary>
        /// <returns>True if the camera accepted the command.</returns>
        public bool ControlZoomPosition(int position)
        {
            // Sends an absolute zoom position rather than a direction.
            var @params = new JObject
            {
                { "Position", position }
            };
            var request = new ViscaJvcCommandRequest
            {
                Command = "SetZoomCtrl",
                Params = @params
            };
            var response = _cameraHttpClient.PostSyncRequest(request);

            return response.IsSuccess;
        }

        public bool ZoomSwitchOperation(ZoomDirection direction, int speed)
        {
            // Direction by name plus a speed; for example, Tele with speed 8 posts Direction
            // "Tele" and Speed 8.
            var @params = new JObject
            {
                { "Direction", direction.ToString() },
                { "Speed", speed }
            };
            var request = new ViscaJvcCommandRequest
            {
                Command = "ZoomSwitchOperation",
                Params = @params
            };
            var response = _cameraHttpClient.PostSyncRequest(request);

            return response.IsSuccess;
        }

        public bool GetCameraStatusMinimum(out JObject data)
        {
            // Same pattern as GetCameraStatus but with the GetCamStatusMinimum command, and no
            // Params are set.
            var request = new ViscaJvcCommandRequest
            {
                Command = "GetCamStatusMinimum"
            };

            var response = _cameraHttpClient.PostSyncRequest(request);
            data = response.IsSuccess ? response.Data : null;

            return response.IsSuccess;
        }

        public bool GetCameraStatus(out JObject data)
        {
            var request = new ViscaJvcCommandRequest
            {
                Command = "GetCamStatus"
            };

            var response = _cameraHttpClient.PostSyncRequest(request);
            // On failure data is null, so callers must test the return value before indexing into
            // it.
            data = response.IsSuccess ? response.Data : null;

            return response.IsSuccess;
        }

        public bool SetWebButtonEvent(string kind, string button)
        {
            // A general button press: Kind names the control group and Button the action, for
            // example Kind "Focus" with Button "Near2".
            var @params = new JObject
            {
                { "Kind", kind },
                { "Button", button }
            };
            var request = new ViscaJvcCommandRequest
            {
                Command = "SetWebButtonEvent",
                Params = @params
            };
            var response = _cameraHttpClient.PostSyncRequest(request);

            return response.IsSuccess;
        }

        public bool SetPtzPreset(SetPtzPresetOperation operation, int id)
        {
            // No carries the camera-side preset number and Operation the action name.
            var @params = new JObject
            {
                { "No", id },
                { "Operation", operation.ToString() }
            };
            var request = new ViscaJvcCommandRequest
            {
                Command = "SetPTZPreset",
                Params = @params
            };
            var response = _cameraHttpClient.PostSyncRequest(request);

            return response.IsSuccess;
        }

        #endregion // REST methods

    }
}
