using CommonUtils.ModelProviders;
using Newtonsoft.Json;

namespace VisualRadioPlugin.BL.Models.Configs
{
    /// <summary>
    /// An audio detector: the channel id under which the signal detector plug-in reports it.
    /// </summary>
    public class DetectorConfig : BaseNamedModel
    {
        [JsonProperty]
        public DetectorType Type { get; set; }

        [JsonProperty]
        public string SignalDetectorPluginId { get; set; }
    }
}
