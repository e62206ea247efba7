/*
 * Root settings object for Newtonsoft.Json. Opt-in member serialization writes only the properties
 * marked JsonProperty, under the lowercase-camel keys given. The collections and the common
 * settings start as empty instances, so a newly constructed config has no null members. The
 * observable collections let bound views pick up added or removed items.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using CommonUtils;
using PodCasts.Settings.Models.Common;
using PodCasts.Settings.Models.Templates;
using PodCasts.Settings.Models.YouTube;
// ReSharper disable CollectionNeverUpdated.Global

namespace PodCasts.Settings.Models
{
    [JsonObject(MemberSerialization.OptIn)]
    public class PodCastsConfig : BaseNotifier
    {
        /// <summary>Версия конфигурационного файла</summary>
        public const int CONFIG_VERSION = 1;

        /// <summary>
        /// Holds the version number read from the file. It defaults to 0, not CONFIG_VERSION, until
        /// something sets it.
        /// </summary>
        [JsonProperty(PropertyName = "configVersion")]
        public int ConfigVersion { get; set; }


        [JsonProperty(PropertyName = "youTubePublishProfiles")]
        public ObservableCollection<YouTubePublishProfile> YouTubePublishProfiles { get; set; } = new ObservableCollection<YouTubePublishProfile>();


        [JsonProperty(PropertyName = "videoTemplates")]
        public ObservableCollection<VideoTemplate> VideoTemplates { get; set; } = new ObservableCollection<VideoTemplate>();


        [JsonProperty(PropertyName = "commonSettings")]
        public CommonSettings CommonSettings { get; set; } = new CommonSettings();


        [JsonProperty(PropertyName = "videoEncodingTemplates")]
        public ObservableCollection<VideoEncodingTemplate> VideoEncodingTemplates { get; set; } = new ObservableCollection<VideoEncodingTemplate>();


    }
}
