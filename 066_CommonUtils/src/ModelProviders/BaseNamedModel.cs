/*
 * Base for serializable models with a name; only opted-in members serialize, and assigning an
 * equal name raises no change notification.
 */
using Newtonsoft.Json;

namespace CommonUtils.ModelProviders {
    [JsonObject(MemberSerialization.OptIn)]
    public abstract class BaseNamedModel : BaseModel {

        private string _name;
        [JsonProperty("name")]
        public virtual string Name {
            get { return _name; }
            set {
                if (value == _name) return;
                _name = value;
                OnPropertyChanged();
            }
        }

    }

}
