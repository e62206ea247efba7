/*
 * Holds the API limits and permissions stored inside ApiUserConfig, serialized opt-in as
 * daysLimit, reserveIntervalLimit and permissions. This class declares the maximum and default
 * constants but does not apply them, so a JSON object that lacks a limit leaves it at 0.
 */
using MediaIntegration.BL.Models.Permissions;
using Newtonsoft.Json;

namespace MediaIntegration.BL.Models.Configs
{
    [JsonObject(MemberSerialization.OptIn)]
    public class IntegrationApiConfig
    {
        public const int MAX_RESERVE_INTERVAL_LIMIT = 72;
        public const int DEFAULT_RESERVE_INTERVAL_LIMIT = 24;
        public const int MAX_DAYS_LIMIT = 365;
        public const int DEFAULT_DAYS_LIMIT = 180;

        [JsonProperty(PropertyName = "daysLimit")]
        public int DaysLimit { get; set; }

        [JsonProperty(PropertyName = "reserveIntervalLimit")]
        public int ReserveIntervalLimit { get; set; }

        [JsonProperty(PropertyName = "permissions")]
        public Permissions.Permissions Permissions { get; set; }
    }
}
