/*
 * Stores one YouTube publishing profile as four string settings: user id, name, region code and
 * default category id. Only these JsonProperty members are serialized, under the keys given. Every
 * setter ignores an equal value and otherwise raises PropertyChanged for its own property only,
 * since nothing here is derived from another property.
 */
using Newtonsoft.Json;
using CommonUtils;

namespace PodCasts.Settings.Models.YouTube
{
    [JsonObject(MemberSerialization.OptIn)]
    public class YouTubePublishProfile : BaseNotifier
    {
        [JsonProperty(PropertyName = "userId")]
        public string UserId
        {
            get { return _userId; }
            set
            {
                if (value == _userId) return;
                _userId = value;
                OnPropertyChanged();
            }
        }

        [JsonProperty(PropertyName = "name")]
        public string Name
        {
            get { return _name; }
            set
            {
                if (value == _name) return;
                _name = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Kept as free text; this class does not check that the value is a real region code.
        /// </summary>
        [JsonProperty(PropertyName = "regionCode")]
        public string RegionCode
        {
            get { return _regionCode; }
            set
            {
                if (value == _regionCode) return;
                _regionCode = value;
                OnPropertyChanged();
            }
        }

        [JsonProperty(PropertyName = "defaultCategoryId")]
        public string DefaultCategoryId
        {
            get { return _defaultCategoryId; }
            set
            {
                if (value == _defaultCategoryId) return;
                _defaultCategoryId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// All fields start null until they are set or loaded from JSON.
        /// </summary>
        private string _userId;
        private string _name;
        private string _regionCode;
        private string _defaultCategoryId;
    }
}
