/*
 * Three holders of string constants that name camera statuses, request results and command names.
 * C# inlines const values at each place they are used, so other assemblies see a changed value
 * only after they are rebuilt.
 */
namespace VisualRadioPlugin.Drivers.ViscaJvc
{
    public static class CameraStatuses
    {
        public const string NO_CARD = "NoCard";
        public const string STOP = "Stop";
        public const string STANDBY = "Standby";
        public const string REC = "Rec";
        public const string REC_PAUSE = "RecPause";
    }

    /// <summary>
    /// Names of request outcomes; SUCCESS is the only value here that does not end in Error.
    /// </summary>
    public static class RequestResults
    {
        public const string SUCCESS = "Success";
        public const string DISABLE_ERROR = "DisableError";
        public const string REQUESTED_ERROR = "RequestedError";
        public const string FORMAT_ERROR = "FormatError";
        public const string COMMAND_ERROR = "CommandError";
        public const string SESSION_ERROR = "SessionError";
        public const string DUAL_EXE_ERROR = "DualExeError";
    }

    /// <summary>
    /// Names of the commands, compared or sent as text, so their spelling must stay exact.
    /// </summary>
    public static class ViscaJvcCommands
    {
        public const string GET_CAM_STATUS_MINIMUM_COMMAND = "GetCamStatusMinimum";
        public const string GET_CAM_STATUS_COMMAND = "GetCamStatus";
        public const string SET_PT_CTRL_COMMAND = "SetPTCtrl";
        public const string SET_ZOOM_CTRL_COMMAND = "SetZoomCtrl";
        public const string ZOOM_SWITCH_OPERATION_COMMAND = "ZoomSwitchOperation";
        public const string SET_WEB_BUTTON_EVENT_COMMAND = "SetWebButtonEvent";
        public const string SET_PTZ_PRESET_COMMAND = "SetPTZPreset";
    }
}
