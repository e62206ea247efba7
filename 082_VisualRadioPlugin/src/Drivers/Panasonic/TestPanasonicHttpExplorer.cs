/*
 * Simulates a Panasonic camera in memory for IHttpExplorer users. SendCommand never touches the
 * network: control commands write fields and query commands read them, so a value that is set and
 * then queried comes back in the format the query uses. The answers stand for the value part that
 * the real explorer returns after stripping the response prefix, mostly as uppercase hex of fixed
 * width. The asynchronous path throws NotSupportedException, so callers must use SendCommand. The
 * constructor starts the simulated camera powered on with full auto, auto focus and auto iris.
 */
using System;
using System.Threading.Tasks;
using Solrovan.Sys;

namespace VisualRadioPlugin.Drivers.Panasonic
{
    /// <summary>
    /// Тестовый обозреватель протокола HTTP камеры Panasonic
    /// (отвечает на все запросы позитивно симулирую состояния камеры)
    /// </summary>
    public class TestPanasonicHttpExplorer : IHttpExplorer, IDisposable
    {
        #region Private Types

        /// <summary>
        /// Numeric codes returned by AwbModeQuery. AwbModeControl accepts either these names or
        /// their numbers as text.
        /// </summary>
        private enum AwbMode
        {
            /// <summary>
            /// Автоматического режим установки баланса белого
            /// </summary>
            Auto = 0x00,
            /// <summary>
            /// Лампы индандесцентного освещения 3200k
            /// </summary>
            P3200K = 0x04,
            /// <summary>
            /// Лампы дневного освещения 5600k
            /// </summary>
            P5600K = 0x05,
            /// <summary>
            /// Ручной режим установки баланса белого
            /// </summary>
            Manual = 0x09,
        }

        #endregion

        #region Private Fields

        private readonly IDebugLog _logger;
        private bool _isOn;
        private bool _isFocusAuto;
        private int _focusValue;
        private bool _isFullAuto;
        private bool _isIrisAuto;
        private int _irisValue;
        private int _shutterValue;
        private int _gainValue;
        private AwbMode _awbMode;
        private int _wbValue;
        /// <summary>
        /// Pan and tilt are kept as two ints. The start value 32768 is 0x8000 for each, which is
        /// reported as "80008000", the same text as PanasonicCamera.PAN_TILT_POSITION_HOME_VALUE.
        /// </summary>
        private Tuple<int, int> _panTiltValues;
        private int _zoomValue;

        #endregion

        #region Constructors

        public TestPanasonicHttpExplorer(IDebugLog logger)
        {
            _logger = logger;
            _isOn = true;
            _isFocusAuto = true;
            // 2730 is 0xAAA, so focus, iris and zoom queries first answer "AAA". Shutter 5 and
            // gain 32 match PanasonicCamera's middle shutter and gain steps.
            _focusValue = 2730;
            _isFullAuto = true;
            _isIrisAuto = true;
            _irisValue = 2730;
            _shutterValue = 5;
            _gainValue = 32;
            _awbMode = AwbMode.Auto;
            _wbValue = 32;
            _panTiltValues = new Tuple<int, int>(32768, 32768);
            _zoomValue = 2730;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Отправка команды
        /// </summary>
        /// <param name="command">Команда</param>
        /// <returns>Результат (если успешный)</returns>
        public string SendCommand(PanasonicCommand command)
        {
            // Only the command type and request value are used. The request and response prefixes
            // play no part in the simulation.
            return GetResponseValue(command.Command, command.RequestValue);
        }

        /// <inheritdoc />
        public Task<string> SendCommandAsync(PanasonicCommand command)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region Private Methods

        private string GetResponseValue(PanasonicCommandTypes command_type, string request_value)
        {
            // Control commands echo their request value unless a case below replaces it. The value
            // is never null, because PanasonicCommand turns null into an empty string.
            var responseValue = request_value;
            switch (command_type)
            {
                case PanasonicCommandTypes.ModelNumberQuery:
                    responseValue = "AW-UE70";
                    break;
                case PanasonicCommandTypes.SoftwareVersionQuery:
                    responseValue = "Ver1.88";
                    break;
                case PanasonicCommandTypes.PowerOnStandbyControl:
                    // Any value other than "1", an empty one included, switches the simulated
                    // camera to standby.
                    _isOn = request_value == "1";
                    break;
                case PanasonicCommandTypes.PowerOnStandbyQuery:
                    responseValue = _isOn ? "1" : "0";
                    break;
                // Accepted without moving. Only PanTiltWithSpeedControl changes the stored
                // position.
                case PanasonicCommandTypes.PanTiltPositionControl:
                    break;
                case PanasonicCommandTypes.PanTiltPositionQuery:
                    responseValue = $"{_panTiltValues.Item1:X4}{_panTiltValues.Item2:X4}";
                    break;
                case PanasonicCommandTypes.PanSpeedControl:
                    break;
                case PanasonicCommandTypes.TiltSpeedControl:
                    break;
                case PanasonicCommandTypes.PanAndTiltSpeedsControl:
                    break;
                case PanasonicCommandTypes.PanTiltWithSpeedControl:
                    // The first four hex digits are pan and the next four are tilt, and anything
                    // after that is ignored. For example, "80008000" gives 32768 and 32768. A
                    // value shorter than eight characters throws from Substring, and non-hex text
                    // throws FormatException from FromHexString.
                    var pan = request_value.Substring(0, 4);
                    var tilt = request_value.Substring(4, 4);
                    _panTiltValues = new Tuple<int, int>(pan.FromHexString(), tilt.FromHexString());
                    break;
                case PanasonicCommandTypes.ZoomPositionControl:
                    _zoomValue = request_value.FromHexString();
                    break;
                case PanasonicCommandTypes.ZoomPositionQuery:
                    // X3 pads to three uppercase hex digits. For example, 2730 gives "AAA" and 10
                    // gives "00A".
                    responseValue = _zoomValue.ToString(@"X3");
                    break;
                case PanasonicCommandTypes.ZoomSpeedControl:
                    break;
                case PanasonicCommandTypes.FocusPositionControl:
                    _focusValue = request_value.FromHexString();
                    break;
                case PanasonicCommandTypes.FocusPositionQuery:
                    responseValue = _focusValue.ToString(@"X3");
                    break;
                case PanasonicCommandTypes.FocusSpeedControl:
                    break;
                case PanasonicCommandTypes.AutoFocusOnOffControl:
                    _isFocusAuto = request_value == "1";
                    break;
                case PanasonicCommandTypes.AutoFocusOnOffQuery:
                    responseValue = _isFocusAuto ? "1" : "0";
                    break;
                case PanasonicCommandTypes.SceneFileControl:
                    // Only request "4" turns full auto on. Any other scene value turns it off.
                    _isFullAuto = request_value == "4";
                    break;
                case PanasonicCommandTypes.SceneFileQuery:
                    // Full auto is reported as "3", and anything else as "0".
                    responseValue = _isFullAuto ? "3" : "0";
                    break;
                case PanasonicCommandTypes.IrisPositionControl:
                    _irisValue = request_value.FromHexString();
                    break;
                case PanasonicCommandTypes.IrisPositionQuery:
                    responseValue = _irisValue.ToString(@"X3");
                    break;
                case PanasonicCommandTypes.AutoIrisOnOffControl:
                    _isIrisAuto = request_value == "1";
                    break;
                case PanasonicCommandTypes.AutoIrisOnOffQuery:
                    responseValue = _isIrisAuto ? "1" : "0";
                    break;
                case PanasonicCommandTypes.ShutterPositionControl:
                    _shutterValue = request_value.FromHexString();
                    break;
                case PanasonicCommandTypes.ShutterPositionQuery:
                    // Plain X has no padding, so 5 gives "5" and 10 gives "A".
                    responseValue = _shutterValue.ToString(@"X");
                    break;
                case PanasonicCommandTypes.GainPositionControl:
                    _gainValue = request_value.FromHexString();
                    break;
                case PanasonicCommandTypes.GainPositionQuery:
                    // X2 gives two digits, so the start value 32 is reported as "20".
                    responseValue = _gainValue.ToString(@"X2");
                    break;
                case PanasonicCommandTypes.AwbModeControl:
                    // Enum.Parse takes a name or a number. For example, "9" and "Manual" both give
                    // Manual. A number with no matching name is stored as is, and an unknown name
                    // throws ArgumentException.
                    _awbMode = (AwbMode) Enum.Parse(typeof(AwbMode), request_value);
                    break;
                case PanasonicCommandTypes.AwbModeQuery:
                    // Reported as decimal text of the enum's number, so Manual gives "9" and
                    // P5600K gives "5".
                    responseValue = ((int)_awbMode).ToString(@"D");
                    break;
                case PanasonicCommandTypes.ColorTemperatureB1Control:
                    _wbValue = request_value.FromHexString();
                    break;
                case PanasonicCommandTypes.ColorTemperatureB1Query:
                    responseValue = _wbValue.ToString(@"X3");
                    break;
                default:
                    // Any command type not listed above throws, and so does the asynchronous path.
                    throw new ArgumentOutOfRangeException(nameof(command_type), command_type, null);
            }
            return responseValue;
        }

        #endregion
        /// <summary>
        /// The simulator holds no connection or client, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
            //--- ничего не надо закрывать для эмулятора
        }
    }
}
