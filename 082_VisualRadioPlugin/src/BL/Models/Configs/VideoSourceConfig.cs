using CommonUtils.ModelProviders;
using Newtonsoft.Json;
using VisualRadioPlugin.BL.Models.Types;

namespace VisualRadioPlugin.BL.Models.Configs
{
    /// <summary>
    /// An input of a video mixer; Name is the input as the mixer knows it.
    /// </summary>
    public class VideoSourceConfig : BaseNamedModel
    {
        [JsonProperty]
        public VideoSourceType Type { get; set; }
    }
}
