/*
 * Holds a command's outcome: success flag, requested and result text, JSON data payload, and error
 * text.
 */
namespace Solrovan.ManCamSystem.Objects.Driver.ViscaJvc
{
    using Newtonsoft.Json.Linq;

    public class ViscaJvcCommandResponse
    {
        public bool IsSuccess { get; set; }
        public string Requested { get; set; }
        public string Result { get; set; }
        public JObject Data { get; set; }
        public string Error { get; set; }
    }
}
