using System.Collections.ObjectModel;
using CommonUtils.ModelProviders;
using Newtonsoft.Json;
using VisualRadioPlugin.BL.Models.Types;

namespace VisualRadioPlugin.BL.Models.Configs
{
    /// <summary>
    /// A video mixer: its type, where its API listens, its inputs, and the input shown in
    /// emergency mode.
    /// </summary>
    public class MixerConfig : BaseNamedModel
    {
        [JsonProperty]
        public MixerType MixerType { get; set; }

        [JsonProperty]
        public string IpAddress { get; set; }

        [JsonProperty]
        public int Port { get; set; }

        [JsonProperty]
        public ObservableCollection<VideoSourceConfig> Sources { get; set; } = new ObservableCollection<VideoSourceConfig>();

        [JsonProperty]
        public SplashScreenConfig SplashScreenConfig { get; set; } = new SplashScreenConfig();
    }
}
