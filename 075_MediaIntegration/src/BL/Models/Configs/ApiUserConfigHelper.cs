/*
 * Converts ApiUserConfig to and from JSON text. Deserialize returns null for null, empty or
 * unparsable input instead of throwing, so every caller has to handle a missing config.
 */
using Newtonsoft.Json;

namespace MediaIntegration.BL.Models.Configs
{
    public static class ApiUserConfigHelper
    {
        public static ApiUserConfig Deserialize(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;

            try
            {
                return JsonConvert.DeserializeObject<ApiUserConfig>(value);
            }
            catch
            {
                return null;
            }
        }

        public static string Serialize(ApiUserConfig config) =>
            JsonConvert.SerializeObject(config);
    }
}
