/*
 * Data shapes for a camera command: a request with a command name and JSON parameters, and a
 * response with a success flag, Requested, Result, a JSON Data object and Error.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace VisualRadioPlugin.Drivers.ViscaJvc
{
	public class ViscaJvcCommandRequest
	{
		public string Command { get; set; }
		public JObject Params { get; set; }
	}

	public class ViscaJvcCommandResponse
	{
		public bool IsSuccess { get; set; }
		public string Requested { get; set; }
		public string Result { get; set; }
		public JObject Data { get; set; }
		public string Error { get; set; }
	}
}
