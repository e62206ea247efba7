/*
 * Drives camera functions by building short ASCII commands, sending each through
 * IHttpExplorer.SendSyncCommand, and treating a call as successful when the reply contains the
 * expected response prefix followed by the echoed value. AbstractCommand holds the request and
 * response prefixes that each subclass constructor fills in, and its shared Get, Set and SetSpeed
 * helpers do the sending, hex parsing and checking. Pan, tilt, zoom and focus move continuously
 * through speed commands whose values come from PanasonicHelper.ConvertSpeedValueToProtocol. Iris,
 * shutter, gain and white balance commands keep an EngineValue that ChangeState steps before
 * writing it back. ChangeState unboxes its object argument to each class's own enum, and
 * PowerCommand implements IPanasonicCommand directly for power queries and switching.
 */
using System;
using Solrovan.Sys;

namespace Solrovan.ManCamSystem.Objects.Driver.Panasonic
{
    /// <summary>
    /// Base for the command classes: the six prefix fields start empty until a subclass constructor
    /// sets them, Get, Set and SetSpeed combine them with formatted values, and ChangeState returns
    /// false unless a subclass overrides it.
    /// </summary>
    public abstract class AbstractCommand : IPanasonicCommand
    {
        /// <summary>
        /// Speed on the user scale, not the protocol scale; move branches pass it to SetSpeed, and
        /// it changes through the public SetSpeed or after a successful non-stop protocol SetSpeed.
        /// </summary>
        protected int _speed = 24;
        protected string _speedRequest = "";
        protected string _speedResponse = "";
        protected string _setValueRequest = "";
        protected string _setValueResponse = "";
        protected string _getValueRequest = "";
        protected string _getValueResponse = "";

        public virtual int GetSpeed()
        {
            return _speed;
        }

        public virtual void SetSpeed(int user_speed)
        {
            _speed = user_speed;
        }

        /// <summary>
        /// Converts the user speed to a two-digit protocol value and sends it after _speedRequest;
        /// e.g. for pan, speed 24 with SpeedType.Right gives 50 + 24 = 74, sends "#P74" and
        /// succeeds if the reply contains "pS74", while Left gives 26 and "#P26".
        /// </summary>
        protected bool SetSpeed(IHttpExplorer client, int user_speed, SpeedType speed_type)
        {
            int iProtocolSpeed = PanasonicHelper.ConvertSpeedValueToProtocol(user_speed, speed_type);
            // D2 pads to two digits, so a protocol value of 1 (Left at speed 49 or more) is sent
            // as "01".
            string strSpeed = iProtocolSpeed.ToString("D2");
            string strResult = client.SendSyncCommand(string.Concat(_speedRequest, strSpeed));

            bool bResult = strResult.Contains(string.Concat(_speedResponse, strSpeed));

            // A stop request is not stored, so the 50 that callers pass for Stop does not
            // overwrite the speed used by the next move.
            if (bResult && speed_type != SpeedType.Stop)
            {
                _speed = user_speed;
            }

            if (!bResult)
            {
                DebugLog.DoDbgLog("PanasonicDriver", "PanasonicCommand", string.Format("SetSpeed fail: {0}", strResult), EVT_LOG_TYPE.Error);
            }

            return bResult;
        }

        public virtual bool ChangeState(IHttpExplorer client, object state_type)
        {
            return false;
        }

        /// <summary>
        /// Sends the request and parses whatever follows the response prefix as hexadecimal; e.g.
        /// with prefix "gz" a reply "gz555" yields 0x555 = 1365. A reply without the prefix is
        /// logged as an error and gives 4095, and a parse exception is logged as a fault and also
        /// gives 4095.
        /// </summary>
        protected virtual int Get(IHttpExplorer client, string cmd_request, string cmd_response)
        {
            int iUndefVlaue = 4095;
            string strResult = client.SendSyncCommand(cmd_request);

            if (!strResult.Contains(cmd_response))
            {
                DebugLog.DoDbgLog("PanasonicDriver", "PanasonicCommand", string.Format("Get fail: {0}", strResult), EVT_LOG_TYPE.Error);
                return iUndefVlaue;
            }

            try
            {
                // The substring assumes the prefix sits at the start of the reply; a tail that is
                // not hex throws and leaves 4095 in place.
                iUndefVlaue = Convert.ToInt32(strResult.Substring(cmd_response.Length, strResult.Length - cmd_response.Length), 16);
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("PanasonicDriver", "PanasonicCommand", string.Format("GetPosition fail: {0}", ex.Message), EVT_LOG_TYPE.Fault);
            }

            return iUndefVlaue;
        }

        /// <summary>
        /// The format string sets the digits sent, e.g. value 32 with "X3" becomes "020", so the
        /// request is cmd_request + "020" and success requires the reply to contain cmd_response +
        /// "020".
        /// </summary>
        protected virtual bool Set(IHttpExplorer client, int value, string format, string cmd_request, string cmd_response)
        {
            string strValue = value.ToString(format);
            string strResult = client.SendSyncCommand(string.Concat(cmd_request, strValue));
            bool bResult = strResult.Contains(string.Concat(cmd_response, strValue));

            if (!bResult)
            {
                DebugLog.DoDbgLog("PanasonicDriver", "PanasonicCommand", string.Format("Set fail: {0}", strResult), EVT_LOG_TYPE.Error);
            }

            return bResult;
        }

        public virtual int GetPosition(IHttpExplorer client)
        {
            return Get(client, _getValueRequest, _getValueResponse);
        }

        public virtual bool SetPosition(IHttpExplorer client, int position, string format)
        {
            return Set(client, position, format, _setValueRequest, _setValueResponse);
        }

        /// <summary>
        /// Returns the decimal text of GetPosition; subclasses override it to return labelled or
        /// scaled values.
        /// </summary>
        public virtual string GetValue(IHttpExplorer client)
        {
            return GetPosition(client).ToString();
        }
    }

    /// <summary>
    /// Pan and tilt share one absolute position command, "#APC", whose "aPC" reply carries both
    /// axes; the subclasses only supply their own speed prefixes and pick one half of the reply.
    /// </summary>
    public abstract class PanTiltCommand : AbstractCommand
    {
        public PanTiltCommand()
        {
            _setValueRequest = _getValueRequest = "#APC";
            _setValueResponse = _getValueResponse = "aPC";
        }

        /// <summary>
        /// Unboxing to CameraMoveType throws InvalidCastException for an argument of any other
        /// type.
        /// </summary>
        public override bool ChangeState(IHttpExplorer client, object state_type)
        {
            CameraMoveType moveType = (CameraMoveType)state_type;
            return Move(client, moveType);
        }

        /// <summary>
        /// Reads both axes from one reply as two four-digit hex fields after the prefix; e.g.
        /// "aPC80004000" gives pan 0x8000 = 32768 and tilt 0x4000 = 16384. If the prefix is missing
        /// or a field cannot be parsed, the values not yet parsed stay at 32767.
        /// </summary>
        protected Tuple<int, int> GetPanTiltPosition(IHttpExplorer client)
        {
            string result = client.SendSyncCommand(_getValueRequest);
            int panPosition = 32767;
            int tiltPosition = 32767;

            if (result.Contains(_getValueResponse))
            {
                try
                {
                    // response prefix, e.g. "aPC"
                    int iCommandIndex = _getValueResponse.Length;
                    // pan, tilt each 4 chars length
                    int iValueLength = 4;

                    panPosition = Convert.ToInt32(result.Substring(iCommandIndex, iValueLength), 16);
                    tiltPosition = Convert.ToInt32(result.Substring(iCommandIndex + iValueLength, iValueLength), 16);
                }
                catch (Exception ex)
                {
                    DebugLog.DoDbgLog("PanasonicDriver", "PanasonicCommand", string.Format("GetPanTiltPosition fail: {0}", ex.Message), EVT_LOG_TYPE.Fault);
                }
            }

            return new Tuple<int, int>(panPosition, tiltPosition);
        }

        /// <summary>
        /// Left, Right, Up and Down start continuous motion at _speed: Right and Up map above the
        /// stop value 50, Left and Down below it, and the subclass's speed prefix decides which
        /// axis moves. Stop sends the protocol stop value, and Home sends an absolute position
        /// instead of a speed.
        /// </summary>
        private bool Move(IHttpExplorer client, CameraMoveType moveType)
        {
            var position = GetPanTiltPosition(client);
            string strCommand = string.Empty;

            if (moveType == CameraMoveType.Right)
            {
                return SetSpeed(client, _speed, SpeedType.Right);
            }
            else if (moveType == CameraMoveType.Left)
            {
                return SetSpeed(client, _speed, SpeedType.Left);
            }
            else if(moveType == CameraMoveType.Up)
            {
                return SetSpeed(client, _speed, SpeedType.Right);
            }
            else if (moveType == CameraMoveType.Down)
            {
                return SetSpeed(client, _speed, SpeedType.Left);
            }
            else if (moveType == CameraMoveType.Home)
            {
                // Home appends two four-character hex fields, pan then tilt, in the layout
                // GetPanTiltPosition reads.
                strCommand = string.Concat(_setValueRequest, "7FFF7FFF");
            }
            else if (moveType == CameraMoveType.Stop)
            {
                return SetSpeed(client, 50, SpeedType.Stop);
            }

            var result = client.SendSyncCommand(strCommand);
            // Removing the request prefix leaves the eight hex digits, so success means the reply
            // contains "aPC" followed by those same characters.
            return result.Contains(string.Concat(_setValueResponse, strCommand.Replace(_setValueRequest,"")));
        }

        /// <summary>
        /// Sends both axes in one "#APC" request with each value as four uppercase hex digits; e.g.
        /// pan 32768 and tilt 16384 give "#APC80004000", and success needs "aPC80004000" in the
        /// reply.
        /// </summary>
        public bool SetPosition(IHttpExplorer client, int pan_pos, int tilt_pos)
        {
            string strPanValue = pan_pos.ToString("X4");
            string strTiltValue = tilt_pos.ToString("X4");
            string strResult = client.SendSyncCommand(string.Concat(_setValueRequest, strPanValue, strTiltValue));
            bool bResult = strResult.Contains(string.Concat(_setValueResponse, strPanValue, strTiltValue));

            if (!bResult)
            {
                DebugLog.DoDbgLog("PanasonicDriver", "PanasonicCommand", string.Format("SetPosition (pan, tilt) fail: {0}", strResult), EVT_LOG_TYPE.Error);
            }

            return bResult;
        }
    }

    /// <summary>
    /// Pan axis: speed commands use "#P" and expect "pS" plus the same two digits, and the position
    /// is the first half of the shared pan/tilt reply.
    /// </summary>
    public class PanCommand : PanTiltCommand
    {
        public PanCommand()
        {
            _speedRequest = "#P";
            _speedResponse = "pS";
        }

        public override int GetPosition(IHttpExplorer client)
        {
            return GetPanTiltPosition(client).Item1;
        }

        /// <summary>
        /// Returns false without sending anything; the two-axis SetPosition writes pan and tilt
        /// together.
        /// </summary>
        public override bool SetPosition(IHttpExplorer client, int position, string format)
        {
            return false;
        }
    }

    /// <summary>
    /// Tilt axis: as PanCommand but with "#T"/"tS" speed prefixes and the second half of the
    /// pan/tilt reply.
    /// </summary>
    public class TiltCommand : PanTiltCommand
    {
        public TiltCommand()
        {
            _speedRequest = "#T";
            _speedResponse = "tS";
        }

        public override int GetPosition(IHttpExplorer client)
        {
            return GetPanTiltPosition(client).Item2;
        }

        public override bool SetPosition(IHttpExplorer client, int position, string format)
        {
            return false;
        }
    }

    /// <summary>
    /// Zoom: speed via "#Z"/"zS", absolute value written with "#AXZ" (reply "axz") and read with
    /// "#GZ" (reply "gz" plus hex).
    /// </summary>
    public class ZoomCommand : AbstractCommand
    {
        public ZoomCommand()
        {
            _speedRequest = "#Z";
            _speedResponse = "zS";
            _setValueRequest = "#AXZ";
            _setValueResponse = "axz";
            _getValueRequest = "#GZ";
            _getValueResponse = "gz"; 
        }

        /// <summary>
        /// In maps above the stop value 50 and Out below it, using the stored user speed; Stop
        /// sends 50.
        /// </summary>
        public override bool ChangeState(IHttpExplorer client, object state_type)
        {
            CameraZoomType zoomType = (CameraZoomType)state_type;
            string strCommand = string.Empty;

            if (zoomType == CameraZoomType.In)
            {
                return SetSpeed(client, _speed, SpeedType.Right);
            }
            else if (zoomType == CameraZoomType.Out)
            {
                return SetSpeed(client, _speed, SpeedType.Left);
            }
            else if (zoomType == CameraZoomType.Stop)
            {
                return SetSpeed(client, 50, SpeedType.Stop);
            }

            var result = client.SendSyncCommand(strCommand);
            return result.Contains(string.Concat(_setValueResponse, strCommand.Replace(_setValueRequest, "")));
        }
    }

    /// <summary>
    /// Focus: motion by speed commands as for zoom, plus an auto-focus switch sent as "#D1"
    /// followed by 1 or 0.
    /// </summary>
    public class FocusCommand : AbstractCommand
    {
        protected string _autoOnRequest = "#D1";
        protected string _autoOnResponse = "d1";

        public FocusCommand()
        {
            _speedRequest = "#F";
            _speedResponse = "fS";
            _setValueRequest = "#AXF";
            _setValueResponse = "axf";
            _getValueRequest = "#GF";
            _getValueResponse = "gf"; 
        }

        /// <summary>
        /// Sends "#D1" with no argument and reports Auto only when the reply is exactly "d11"; any
        /// other reply, including one with extra characters, counts as Manual.
        /// </summary>
        public CameraFocusType GetMode(IHttpExplorer client)
        {
            var result = client.SendSyncCommand(_autoOnRequest);

            if (result == string.Concat(_autoOnResponse, "1"))
            {
                return CameraFocusType.Auto;
            }

            return CameraFocusType.Manual;
        }

        /// <summary>
        /// Auto and Manual send "#D11" or "#D10" and succeed if the reply contains "d11" or "d10";
        /// Up and Down drive focus at _speed above or below the stop value, and Stop sends 50.
        /// </summary>
        public override bool ChangeState(IHttpExplorer client, object state_type)
        {
            CameraFocusType focusType = (CameraFocusType)state_type;
            string strRequest = string.Empty;
            string strResponse = string.Empty;
            string strCommand = string.Empty;

            if (focusType == CameraFocusType.Auto)
            {
                strRequest = _autoOnRequest;
                strResponse = _autoOnResponse;
                strCommand = string.Concat(strRequest, "1");
            }
            else if (focusType == CameraFocusType.Manual)
            {
                strRequest = _autoOnRequest;
                strResponse = _autoOnResponse;
                strCommand = string.Concat(strRequest, "0");
            }
            else if (focusType == CameraFocusType.Up)
            {
                strRequest = _setValueRequest;
                strResponse = _setValueResponse;
                return SetSpeed(client, _speed, SpeedType.Right);
            }
            else if (focusType == CameraFocusType.Down)
            {
                strRequest = _setValueRequest;
                strResponse = _setValueResponse;
                return SetSpeed(client, _speed, SpeedType.Left);
            }
            else if (focusType == CameraFocusType.Stop)
            {
                return SetSpeed(client, 50, SpeedType.Stop);
            }

            string result = client.SendSyncCommand(strCommand);
            // Stripping the request prefix from the command leaves just the digit, e.g. "#D10"
            // gives "0", so the expected text is "d10".
            bool res = result.Contains(string.Concat(strResponse, strCommand.Replace(strRequest, "")));

            if (!res)
            {
                DebugLog.DoDbgLog("PanasonicDriver", "PanasonicCommand", string.Format("Focus ChangeState fail: {0}", result), EVT_LOG_TYPE.Error);
            }

            return res;
        }
    }

    /// <summary>
    /// Scene mode, read with "QSF" (reply prefix "OSF:" plus hex) and written as "XSF:" plus the
    /// value in hex.
    /// </summary>
    public class SceneModeCommand : AbstractCommand
    {
        public SceneModeCommand()
        {
            _getValueRequest = "QSF";
            _getValueResponse = "OSF:";
            _setValueRequest = _setValueResponse = "XSF:";
        }
    
        /// <summary>
        /// Only one reading counts as Auto; every other value, including 4095 from a failed read,
        /// is Manual.
        /// </summary>
        public StateMode GetMode(IHttpExplorer client)
        {
            int iModeVlaue = GetPosition(client);

            if (iModeVlaue + 1 != 4)
            {
                return StateMode.Manual;
            }

            return StateMode.Auto;
        }

        public override bool ChangeState(IHttpExplorer client, object state_type)
        {
            StateMode stateMode = (StateMode)state_type;
            // Writes 4 for Auto and 1 for anything else, so a Manual request sends "XSF:1" and
            // succeeds if the reply contains "XSF:1".
            return SetPosition(client, (stateMode == StateMode.Auto ? 4 : 1), "X");
        }
    }

    /// <summary>
    /// Iris: the auto switch is "#D3" plus 1 or 0, and manual steps write an absolute value with
    /// "#AXI" computed from a locally cached EngineValue, not from a camera reading.
    /// </summary>
    public class IrisCommand : AbstractCommand
    {
        protected string _autoOnRequest = "#D3";
        protected string _autoOnResponse = "d3";
        /// <summary>
        /// Cached iris value that persists across calls on this instance and is the base for each
        /// Up or Down step; GetValue treats 1365 as its minimum and 4095 as its maximum.
        /// </summary>
        private EngineValue _engineValue = new EngineValue(1365, 4095, 4095);

        public IrisCommand()
        {
            _speedRequest = "#F";
            _speedResponse = "fS";
            _setValueRequest = "#AXI";
            _setValueResponse = "axi";
            _getValueRequest = "#GI";
            _getValueResponse = "gi"; 
            // Step size for Up and Down is 270.
            _engineValue.IncrementValue = GetValueStep();
        }

        /// <summary>
        /// Auto only when the reply to "#D3" is exactly "d31"; otherwise Manual.
        /// </summary>
        public CameraIrisType GetMode(IHttpExplorer client)
        {
            var result = client.SendSyncCommand(_autoOnRequest);

            if (result == string.Concat(_autoOnResponse, "1"))
            {
                return CameraIrisType.Auto;
            }

            return CameraIrisType.Manual;
        }

        /// <summary>
        /// Auto and Manual send "#D31" or "#D30"; Up and Down step the cached value with
        /// ChangeValue and send it as uppercase hex after "#AXI", expecting "axi" plus the same
        /// digits.
        /// </summary>
        public override bool ChangeState(IHttpExplorer client, object state_type)
        {
            CameraIrisType irisType = (CameraIrisType)state_type;
            string strRequest = string.Empty;
            string strResponse = string.Empty;
            string strCommand = string.Empty;

            if (irisType == CameraIrisType.Auto)
            {
                strRequest = _autoOnRequest;
                strResponse = _autoOnResponse;
                strCommand = string.Concat(strRequest, "1");
            }
            else if (irisType == CameraIrisType.Manual)
            {
                strRequest = _autoOnRequest;
                strResponse = _autoOnResponse;
                strCommand = string.Concat(strRequest, "0");
            }
            else if (irisType == CameraIrisType.Up)
            {
                strRequest = _setValueRequest;
                strResponse = _setValueResponse;
                _engineValue.ChangeValue(ValueChangeType.Increment);
                strCommand = string.Concat(strRequest, _engineValue.Value.ToString("X"));
            }
            else if (irisType == CameraIrisType.Down)
            {
                strRequest = _setValueRequest;
                strResponse = _setValueResponse;
                _engineValue.ChangeValue(ValueChangeType.Decrement);
                strCommand = string.Concat(strRequest, _engineValue.Value.ToString("X"));
            }

            string result = client.SendSyncCommand(strCommand);
            bool res = result.Contains(string.Concat(strResponse, strCommand.Replace(strRequest, "")));

            if (!res)
            {
                DebugLog.DoDbgLog("PanasonicDriver", "PanasonicCommand", string.Format(" Iris ChangeState fail: {0}", result), EVT_LOG_TYPE.Error);
            }

            return res;
        }

        private int GetValueStep()
        {
            return 270;
        }

        /// <summary>
        /// Scales the cached value, not a fresh reading, onto 1..99: the step is (4095 - 1365) / 98
        /// ≈ 27.86, so 4095 gives 99 - 0 = 99 and 1365 gives 99 - 98 = 1. The client argument is
        /// not used.
        /// </summary>
        public override string GetValue(IHttpExplorer client)
        {
            // Max = 4095, Min = 1365, range split in 98 steps
            int iAdjust = _engineValue.Value;
            double adjustStep = (_engineValue.Max - _engineValue.Min) / 98.0;
            return ((99) - (int)((_engineValue.Max - _engineValue.Value) / adjustStep)).ToString();
        }
    }

    /// <summary>
    /// Shutter: read with "QSH" and written as "OSH:" plus the value in hex; the reply has to echo
    /// "OSH:" and that value.
    /// </summary>
    public class ShutterCommand : AbstractCommand
    {
        private string _cmd;
        private EngineValue _engineValue = new EngineValue(0, 11, 11);

        public ShutterCommand()
        {
            _cmd = "OSH:";
            _getValueRequest = "QSH";
            _getValueResponse = _cmd;
            _setValueRequest = _cmd;
            _setValueResponse = _cmd;
        }

        /// <summary>
        /// Returns Manual without contacting the camera.
        /// </summary>
        public CameraShutterType GetMode(IHttpExplorer client)
        {
            return CameraShutterType.Manual;
        }

        public override bool ChangeState(IHttpExplorer client, object state_type)
        {
            CameraShutterType shutterType = (CameraShutterType)state_type;
            string strCommand = string.Empty;
            // Re-reading the camera first makes each step start from its current value rather than
            // from the cached one.
            _engineValue.Value = GetPosition(client);

            // Up moves 0 to 3 and 3 to 5, stepping past 1, 2 and 4; any other value goes through
            // ChangeValue.
            if (shutterType == CameraShutterType.Up)
            {
                if (_engineValue.Value == 0)
                {
                    _engineValue.Value = 3;
                }
                else if (_engineValue.Value == 3)
                {
                    _engineValue.Value = 5;
                }
                else
                {
                    _engineValue.ChangeValue(ValueChangeType.Increment);
                }

                return SetPosition(client, _engineValue.Value, "X");
            }
            else if (shutterType == CameraShutterType.Down)
            {
                // Down mirrors Up: 5 to 3, 3 to 0, otherwise ChangeValue.
                if (_engineValue.Value == 5)
                {
                    _engineValue.Value = 3;
                }
                else if (_engineValue.Value == 3)
                {
                    _engineValue.Value = 0;
                }
                else
                {
                    _engineValue.ChangeValue(ValueChangeType.Decrement);
                }

                return SetPosition(client, _engineValue.Value, "X");
            }

            string result = client.SendSyncCommand(strCommand);
            bool res = result == strCommand;

            if (!res)
            {
                DebugLog.DoDbgLog("PanasonicDriver", "PanasonicCommand", string.Format("Shutter ChangeState fail: {0}", result), EVT_LOG_TYPE.Error);
            }

            return res;
        }

        /// <summary>
        /// Maps the raw shutter code to a label; codes not listed, such as 1, 2 or the 4095 failure
        /// value, give "Undefined".
        /// </summary>
        public override string GetValue(IHttpExplorer client)
        {
            switch (GetPosition(client))
            {
                default:
                    return "Undefined";
                case 0:
                    return "Shutter Off";
                case 3:
                    return "1/100";
                case 4:
                    return "1/120";
                case 5:
                    return "1/250";
                case 6:
                    return "1/500";
                case 7:
                    return "1/1000";
                case 8:
                    return "1/2000";
                case 9:
                    return "1/4000";
                case 10:
                    return "1/10000";
                case 11:
                    return "Synchro-Scan";
            }
        }
    }

    /// <summary>
    /// Gain: read with "QGU" and written as "OGU:" plus two hex digits; 128 is the auto setting,
    /// and the manual codes run 8 to 26 in steps of 3.
    /// </summary>
    public class GainCommand : AbstractCommand
    {
        private string _cmd;
        /// <summary>
        /// Cached gain code, stepped by an increment of 3 that matches the 3dB spacing of the codes
        /// in GetValue.
        /// </summary>
        private EngineValue _engineValue = new EngineValue(8, 26, 20);

        public GainCommand()
        {
            _cmd = "OGU:";
            _engineValue.IncrementValue = 3;
            _getValueRequest = "QGU";
            _getValueResponse = _cmd;
            _setValueRequest = _cmd;
            _setValueResponse = _cmd;
        }

        public CameraGainType GetMode(IHttpExplorer client)
        {
            // Any reading other than 128, including 4095 from a failed read, is Manual.
            if (GetPosition(client) != 128)
            {
                return CameraGainType.Manual;
            }

            return CameraGainType.Auto;
        }

        /// <summary>
        /// Auto writes 128, sent as "OGU:80". Manual switches to the Max code when the camera is on
        /// auto and otherwise writes the cached code. Up and Down read the camera, step by the
        /// increment and write the result, e.g. 11 becomes 14 and is sent as "OGU:0E" if
        /// ChangeValue adds the increment.
        /// </summary>
        public override bool ChangeState(IHttpExplorer client, object state_type)
        {
            CameraGainType gainType = (CameraGainType)state_type;
            string strCommand = string.Empty;

            if (gainType == CameraGainType.Auto)
            {
                return SetPosition(client, 128, "X2");
            }
            else if (gainType == CameraGainType.Manual)
            {
                if (GetPosition(client) == 128)
                {
                    // Get max value
                    _engineValue.Value = _engineValue.Max;
                }

                return SetPosition(client, _engineValue.Value, "X2");
            }
            else if (gainType == CameraGainType.Up)
            {
                _engineValue.Value = GetPosition(client);
                _engineValue.ChangeValue(ValueChangeType.Increment);
                return SetPosition(client, _engineValue.Value, "X2");
            }
            else if (gainType == CameraGainType.Down)
            {
                _engineValue.Value = GetPosition(client);
                _engineValue.ChangeValue(ValueChangeType.Decrement);
                return SetPosition(client, _engineValue.Value, "X2");
            }

            string result = client.SendSyncCommand(strCommand);
            bool res = result == strCommand;

            if (!res)
            {
                DebugLog.DoDbgLog("PanasonicDriver", "PanasonicCommand", string.Format("Gain ChangeState fail: {0}", result), EVT_LOG_TYPE.Error);
            }

            return res;
        }

        /// <summary>
        /// Maps gain codes to dB labels, 3dB per step of 3 from 8 = 0dB to 26 = 18dB, with 128 as
        /// Auto; anything else is "Undefined".
        /// </summary>
        public override string GetValue(IHttpExplorer client)
        {
            switch (GetPosition(client))
            {
                default:
                    return "Undefined";
                case 8:
                    return "0dB";
                case 11:
                    return "3dB";
                case 14:
                    return "6dB";
                case 17:
                    return "9dB";
                case 20:
                    return "12dB";
                case 23:
                    return "15dB";
                case 26:
                    return "18dB";
                case 128:
                    return "Auto";
            }
        }
    }

    /// <summary>
    /// White balance: the mode is read with "QAW" (reply "OAW:" plus hex); the colour temperature
    /// is read with "QSD:B1" and written as "OSD:B1:" plus three hex digits, one unit per 100 K
    /// above 2400 K.
    /// </summary>
    public class WhiteBalanceCommand : AbstractCommand
    {
        private string _modeCmdRequest;
        private string _modeCmdResponse;
        /// <summary>
        /// Cached colour temperature code: P3200K and P5600K assign it directly, High and Low step
        /// it, and GetValue refreshes it from the camera.
        /// </summary>
        private EngineValue _colorTempValue = new EngineValue(0, 75, 32);
        private System.Collections.Generic.Dictionary<int, string> _colorTemp = new System.Collections.Generic.Dictionary<int, string>();

        public WhiteBalanceCommand()
        {
            _modeCmdRequest = "QAW";
            _modeCmdResponse = "OAW:";
            _setValueRequest = _setValueResponse = "OSD:B1:";
        }

        public CameraWhiteBalanceType GetMode(IHttpExplorer client)
        {
            int iModeVlaue = Get(client, _modeCmdRequest, _modeCmdResponse);

            // Mode values 1 and 2 count as Auto; anything else, including 4095 from a failed read,
            // is Manual.
            if (iModeVlaue != 1 && iModeVlaue != 2)
            {
                return CameraWhiteBalanceType.Manual;
            }

            return CameraWhiteBalanceType.Auto;
        }

        public override int GetPosition(IHttpExplorer client)
        {
            return Get(client, "QSD:B1", "OSD:B1:");
        }

        public override bool SetPosition(IHttpExplorer client, int position, string format)
        {
            return Set(client, position, format, _setValueRequest, _setValueResponse);
        }

        public override bool ChangeState(IHttpExplorer client, object state_type)
        {
            CameraWhiteBalanceType gainType = (CameraWhiteBalanceType)state_type;

            switch (gainType)
            {
                case CameraWhiteBalanceType.Auto:
                    // Auto sends "OAW:1" and Manual sends "OAW:9", each expecting the same text
                    // echoed in the reply.
                    return Set(client, 1, "X", _modeCmdResponse, _modeCmdResponse);
                case CameraWhiteBalanceType.Manual:
                    return Set(client, 9, "X", _modeCmdResponse, _modeCmdResponse);
                // The presets write codes 8 and 32, which GetValue shows as 8 × 100 + 2400 = 3200K
                // and 32 × 100 + 2400 = 5600K; e.g. 32 is sent as "OSD:B1:020".
                case CameraWhiteBalanceType.P3200K:
                    _colorTempValue.Value = 8;
                    return SetPosition(client, _colorTempValue.Value, "X3");
                case CameraWhiteBalanceType.P5600K:
                    _colorTempValue.Value = 32;
                    return SetPosition(client, _colorTempValue.Value, "X3");
                case CameraWhiteBalanceType.High:
                    // High and Low step from the cached code, so a prior GetValue call aligns it
                    // with the camera.
                    _colorTempValue.ChangeValue(ValueChangeType.Increment);
                    return SetPosition(client, _colorTempValue.Value, "X3");
                case CameraWhiteBalanceType.Low:
                    _colorTempValue.ChangeValue(ValueChangeType.Decrement);
                    return SetPosition(client, _colorTempValue.Value, "X3");
                default:
                    return false;
            }
        }

        public override string GetValue(IHttpExplorer client)
        {
            int iCurrentTemp = GetPosition(client);
            _colorTempValue.Value = iCurrentTemp;
            // Get parses the code as hex, e.g. a reply "OSD:B1:020" gives 32 and "5600K".
            return string.Format("{0}K", iCurrentTemp * 100 + 2400);
        }
    }

    /// <summary>
    /// Power control: only GetMode, ChangeState and GetValue talk to the camera; the speed and
    /// position members do nothing or return fixed values.
    /// </summary>
    public class PowerCommand : IPanasonicCommand
    {
        public int GetSpeed()
        {
            return 0;
        }

        public void SetSpeed(int user_speed)
        {
        }

        public int GetPosition(IHttpExplorer client)
        {
            return 0;
        }

        public bool SetPosition(IHttpExplorer client, int position, string format)
        {
            return false;
        }

        public State GetMode(IHttpExplorer client)
        {
            var result = client.SendSyncCommand("#O");
            return CheckPowerState(result);
        }

        public bool ChangeState(IHttpExplorer client, object state_type)
        {
            State state = (State)state_type;
            // On sends "#O1" and every other State sends "#O0"; success means the reply maps back
            // to the requested state.
            var result = client.SendSyncCommand(state == State.On ? "#O1" : "#O0");
            return CheckPowerState(result) == state;
        }

        /// <summary>
        /// Exact replies only: "p0" is Off, "p1" and "p3" are On, and anything else is State.None.
        /// </summary>
        private State CheckPowerState(string result)
        {
            State stateMode = State.None;

            if (result == "p0")
            {
                stateMode = State.Off;
            }
            else if (result == "p1" || result == "p3")
            {
                stateMode = State.On;
            }

            return stateMode;
        }

        public string GetValue(IHttpExplorer client)
        {
            // Returns the enum name of the queried state, e.g. "On".
            return GetMode(client).ToString();
        }
    }
}
