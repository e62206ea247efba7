using System;
using System.Web;

namespace VisualRadioPlugin.Drivers.Panasonic
{
    /// <summary>
    /// Команда камеры или томатрона Panasonic - камеры по http
    /// </summary>
    public class PanasonicCommand
    {
        #region Private Types

        /// <summary>
        /// Вид команды
        /// </summary>
        private enum PanasonicCommandType
        {
            /// <summary>
            /// Команда управления головой камеры
            /// </summary>
            PanTiltHeadControl,
            /// <summary>
            /// Команда управления самой камерой
            /// </summary>
            CameraControl,
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Команда
        /// </summary>
        public PanasonicCommandTypes Command { get; }

        /// <summary>
        /// Префикс ответа
        /// </summary>
        public string ResponsePrefix { get; }

        /// <summary>
        /// Значение запроса
        /// </summary>
        public string RequestValue { get; }

        /// <summary>
        /// Запрос ввиде строки c учетом команды и ее значения
        /// </summary>
        public string RequestWithValue => _requestPrefix + RequestValue;

        #endregion

        #region Private Field



        /// <summary>
        /// The type is fixed from the request prefix in the constructor. It decides which CGI
        /// endpoint BuildHttpGetRequestUri targets.
        /// </summary>
        private readonly PanasonicCommandType _type;
        private readonly string _requestPrefix;

        #endregion

        #region Public Methods

        /// <summary>
        /// Получить полную uri HTTP-Get запроса
        /// </summary>
        /// <returns>Uri</returns>
        public string BuildHttpGetRequestUri()
        {
            //--- тип команды для камеры и/или головы камеры (томатрона)
            string command_part = _type == PanasonicCommandType.PanTiltHeadControl ? @"aw_ptz" : @"aw_cam";
            // Gives, for example, "/cgi-bin/aw_ptz?cmd=%23O1&res=1" for prefix "#O" and value "1".
            // The value itself is appended without URL encoding.
            return @"/cgi-bin/" + command_part + @"?cmd=" + RequestWithValue + @"&res=1";
        }

        /// <summary>
        /// Получить значение из ответа на запрос
        /// </summary>
        /// <param name="response">Ответ</param>
        /// <returns>Значение</returns>
        public string GetResponseValue(string response)
        {
            // Replies starting with ER1, ER2 or ER3 are error codes and become exceptions here.
            // ER2 throws a plain Exception so that callers can tell it apart from the two argument
            // errors.
            if (response.StartsWith("ER1"))
            {
                throw new ArgumentException(@"Command not exists");
            }
            if (response.StartsWith("ER2"))
            {
                throw new Exception(@"Camera is in busy status");
            }
            if (response.StartsWith("ER3"))
            {
                throw new ArgumentOutOfRangeException(nameof(RequestValue));
            }
            // Assumes the reply starts with ResponsePrefix. A reply shorter than the prefix throws
            // ArgumentOutOfRangeException from Substring. A null response throws before any of the
            // checks.
            return response.Substring(ResponsePrefix.Length, response.Length - ResponsePrefix.Length);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Создание новой команды камеры или томатрона Panasonic по http
        /// </summary>
        /// <param name="command">Команда</param>
        /// <param name="request_prefix">Префикс запроса</param>
        /// <param name="response_prefix">Префикс ответа</param>
        /// <param name="request_value">Значение запроса</param>
        public PanasonicCommand(PanasonicCommandTypes command, string request_prefix, string response_prefix, string request_value)
        {
            // Both prefixes must have content, because the first character of the request prefix
            // and the last character of the response prefix decide the command type and the reply
            // parsing.
            if (string.IsNullOrWhiteSpace(request_prefix))
            {
                throw new ArgumentNullException(nameof(request_prefix));
            }
            if (string.IsNullOrWhiteSpace(response_prefix))
            {
                throw new ArgumentNullException(nameof(response_prefix));
            }
            if (request_prefix.StartsWith(@"#"))
            {
                _type = PanasonicCommandType.PanTiltHeadControl;
                // The '#' must be URL-encoded to "%23". Sent raw, it would start a URI fragment
                // and the command would never reach the camera.
                _requestPrefix = HttpUtility.UrlEncode(request_prefix);
                // For pan/tilt head commands the rule is that the response prefix must not end
                // with ':'. Camera commands require the opposite.
                if (response_prefix.EndsWith(@":"))
                {
                    throw new ArgumentException($"If { nameof(request_prefix) }.StartsWith '#' { nameof(response_prefix) } doesn't end with ':'");
                }
            }
            else
            {
                _type = PanasonicCommandType.CameraControl;
                _requestPrefix = request_prefix;
                if (!response_prefix.EndsWith(@":"))
                {
                    throw new ArgumentException($"If { nameof(request_prefix) } doesn't start with '#' { nameof(response_prefix) } ends with ':'");
                }
            }
            Command = command;
            ResponsePrefix = response_prefix;
            // A null value becomes empty, so RequestWithValue is then just the prefix, as in a
            // query.
            RequestValue = request_value ?? string.Empty;
        }

        #endregion
    }
}
