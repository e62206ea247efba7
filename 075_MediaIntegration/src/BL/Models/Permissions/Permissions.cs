/*
 * JSON-bound permission set held inside IntegrationApiConfig. It has three MediaPlanPermission
 * values for creating, modifying and changing the spots of media plans, plus a map keyed by
 * MediaPlanStatus for status changes. Opt-in serialization writes only these four properties,
 * under their camelCase names.
 */
using System.Collections.Generic;
using MediaIntegration.BL.Models.Enums;
using Newtonsoft.Json;

namespace MediaIntegration.BL.Models.Permissions
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Permissions
    {
        [JsonProperty(PropertyName = "createMediaPlan")]
        public MediaPlanPermission CreateMediaPlan { get; set; }

        [JsonProperty(PropertyName = "modifyMediaPlan")]
        public MediaPlanPermission ModifyMediaPlan { get; set; }

        [JsonProperty(PropertyName = "modifyMediaPlanSpots")]
        public MediaPlanPermission ModifyMediaPlanSpots { get; set; }

        [JsonProperty(PropertyName = "changeMediaPlanStatusMap")]
        public Dictionary<MediaPlanStatus, MediaPlanPermission> ChangeMediaPlanStatusMap { get; set; }
    }
}
