/*
 * Per-user configuration stored as JSON; opt-in serialization writes only the two marked
 * properties, as allowedBlocks and apiConfig.
 */
using Newtonsoft.Json;

namespace MediaIntegration.BL.Models.Configs
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ApiUserConfig
    {
        [JsonProperty("allowedBlocks")]
        public AllowedBlocks AllowedBlocks { get; set; }

        [JsonProperty(PropertyName = "apiConfig")]
        public IntegrationApiConfig ApiConfig { get; set; }
    }
}
