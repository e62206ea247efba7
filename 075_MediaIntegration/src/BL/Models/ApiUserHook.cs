/*
 * Business model of a callback hook and its configuration of extra callback headers. Each
 * ApiUserHook setter returns early when the value is unchanged; otherwise it stores the value and
 * raises a property-change notice.
 */
using CommonUtils.ModelProviders;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MediaIntegration.BL.Models
{
    public class ApiUserHookConfig
    {
        /// <summary>
        /// The dictionary starts empty, so a config deserialized without callbackHeaders still
        /// holds an empty set rather than null.
        /// </summary>
        [JsonProperty(PropertyName = "callbackHeaders")]
        public Dictionary<string, string> CallbackHeaders { get; set; } = new Dictionary<string, string>();
    }

    public class ApiUserHook : BaseModel
    {
        private int _apiUserId;
        private string _url;
        private ApiUserHookConfig _config;

        public int ApiUserId
        {
            get => _apiUserId;
            set
            {
                if (value == _apiUserId)
                    return;

                _apiUserId = value;
                OnPropertyChanged();
            }
        }

        public string Url
        {
            get => _url;
            set
            {
                if (value == _url)
                    return;

                _url = value;
                OnPropertyChanged();
            }
        }

        public ApiUserHookConfig Config
        {
            get => _config;
            set
            {
                // ApiUserHookConfig does not override Equals, so this compares references: a new
                // instance with identical headers still counts as a change.
                if (Equals(value, _config))
                    return;

                _config = value;
                OnPropertyChanged();
            }
        }
    }
}
