/*
 * Maps each command type to a fixed pair of request prefix and response prefix, and builds a
 * PanasonicCommand from that pair plus an optional request value. The PanasonicCommand constructor
 * checks each pair: a request prefix starting with '#' marks a pan-tilt head command and needs a
 * response prefix without a trailing colon, and any other prefix needs one with a colon. Many
 * control and query types share the same pair, so only the request value tells them apart, for
 * example PowerOnStandbyControl and PowerOnStandbyQuery both use "#O" and "p".
 */
using System;
using System.Collections.Generic;

namespace VisualRadioPlugin.Drivers.Panasonic
{
    /// <summary>
    /// Фабрика команд
    /// </summary>
    public static class PanasonicCommandFactory
    {
        /// <summary>
        /// Item1 is the request prefix and Item2 is the prefix stripped from the reply. For
        /// example, GainPositionQuery sends "QGU" and reads the value after "OGU:", while
        /// GainPositionControl sends "OGU:" followed by the value. A command type that is missing
        /// here cannot be built at all.
        /// </summary>
        private static readonly Dictionary<PanasonicCommandTypes, Tuple<string, string>> _dictionary =
            new Dictionary<PanasonicCommandTypes, Tuple<string, string>>
        {
            { PanasonicCommandTypes.ModelNumberQuery, new Tuple<string, string>(@"QID", @"OID:") },
            { PanasonicCommandTypes.SoftwareVersionQuery, new Tuple<string, string>(@"QSV", @"OSV:") },
            { PanasonicCommandTypes.PowerOnStandbyControl, new Tuple<string, string>(@"#O", @"p") },
            { PanasonicCommandTypes.PowerOnStandbyQuery, new Tuple<string, string>(@"#O", @"p") },
            { PanasonicCommandTypes.PanTiltPositionControl, new Tuple<string, string>(@"#APC", @"aPC") },
            { PanasonicCommandTypes.PanTiltPositionQuery, new Tuple<string, string>(@"#APC", @"aPC") },
            { PanasonicCommandTypes.PanSpeedControl, new Tuple<string, string>(@"#P", @"pS") },
            { PanasonicCommandTypes.TiltSpeedControl, new Tuple<string, string>(@"#T", @"tS") },
            { PanasonicCommandTypes.PanAndTiltSpeedsControl, new Tuple<string, string>(@"#PTS", @"pTS") },
            { PanasonicCommandTypes.PanTiltWithSpeedControl, new Tuple<string, string>(@"#APS", @"aPS") },
            { PanasonicCommandTypes.ZoomPositionControl, new Tuple<string, string>(@"#AXZ", @"axz") },
            { PanasonicCommandTypes.ZoomPositionQuery, new Tuple<string, string>(@"#GZ", @"gz") },
            { PanasonicCommandTypes.ZoomSpeedControl, new Tuple<string, string>(@"#Z", @"zS") },
            { PanasonicCommandTypes.FocusPositionControl, new Tuple<string, string>(@"#AXF", @"axf") },
            { PanasonicCommandTypes.FocusPositionQuery, new Tuple<string, string>(@"#GF", @"gf") },
            { PanasonicCommandTypes.FocusSpeedControl, new Tuple<string, string>(@"#F", @"fS") },
            { PanasonicCommandTypes.AutoFocusOnOffControl, new Tuple<string, string>(@"#D1", @"d1") },
            { PanasonicCommandTypes.AutoFocusOnOffQuery, new Tuple<string, string>(@"#D1", @"d1") },
            { PanasonicCommandTypes.SceneFileControl, new Tuple<string, string>(@"XSF:", @"XSF:") },
            { PanasonicCommandTypes.SceneFileQuery, new Tuple<string, string>(@"QSF", @"OSF:") },
            { PanasonicCommandTypes.IrisPositionControl, new Tuple<string, string>(@"#AXI", @"axi") },
            { PanasonicCommandTypes.IrisPositionQuery, new Tuple<string, string>(@"#AXI", @"axi") },
            { PanasonicCommandTypes.AutoIrisOnOffControl, new Tuple<string, string>(@"#D3", @"d3") },
            { PanasonicCommandTypes.AutoIrisOnOffQuery, new Tuple<string, string>(@"#D3", @"d3") },
            { PanasonicCommandTypes.ShutterPositionControl, new Tuple<string, string>(@"OSH:", @"OSH:") },
            { PanasonicCommandTypes.ShutterPositionQuery, new Tuple<string, string>(@"QSH", @"OSH:") },
            { PanasonicCommandTypes.GainPositionControl, new Tuple<string, string>(@"OGU:", @"OGU:") },
            { PanasonicCommandTypes.GainPositionQuery, new Tuple<string, string>(@"QGU", @"OGU:") },
            { PanasonicCommandTypes.AwbModeControl, new Tuple<string, string>(@"OAW:", @"OAW:") },
            { PanasonicCommandTypes.AwbModeQuery, new Tuple<string, string>(@"QAW", @"OAW:") },
            { PanasonicCommandTypes.ColorTemperatureB1Control, new Tuple<string, string>(@"OSD:B1:", @"OSD:B1:") },
            { PanasonicCommandTypes.ColorTemperatureB1Query, new Tuple<string, string>(@"QSD:B1", @"OSD:B1:") },
        };


        /// <summary>
        /// Создать команду по типу
        /// </summary>
        /// <param name="type">Тип команды</param>
        /// <param name="request_value">Значение запроса</param>
        /// <returns>Команда HTTP Panasonic</returns>
        public static PanasonicCommand Build(PanasonicCommandTypes type, string request_value = null)
        {
            // Any command type without an entry in the table ends in ArgumentOutOfRangeException
            // instead of producing a command.
            if (_dictionary.ContainsKey(type))
            {
                var strings = _dictionary[type];
                var prefix = strings.Item1;
                var responsePrefix = strings.Item2;
                // A null request_value becomes an empty string in the constructor, so a query such
                // as ModelNumberQuery is sent as its bare prefix "QID".
                return new PanasonicCommand(type, prefix, responsePrefix, request_value);
            }
            throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }
}
