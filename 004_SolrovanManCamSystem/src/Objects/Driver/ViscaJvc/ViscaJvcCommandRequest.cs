/*
 * Pairs a command name with a JSON object of its parameters.
 */
using Newtonsoft.Json.Linq;

namespace Solrovan.ManCamSystem.Objects.Driver.ViscaJvc
{
    public class ViscaJvcCommandRequest
    {
        public string Command { get; set; }
        public JObject Params { get; set; }
    }

}
