using System.ComponentModel;
using System.Runtime.CompilerServices;
using D23API.Base;
using Newtonsoft.Json;

namespace CommonUtils.ModelProviders {
    /// <summary>
    /// Base of the models: an integer Id (written as "id", also under MemberSerialization.OptIn),
    /// the model's state for saving, and change notification.
    /// </summary>
    public abstract class BaseModel : IBaseModel {

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonIgnore]
        public ModelStateEnum ModelState { get; set; }

        /// <summary>
        /// Unless forced, a change (Modified) leaves a model that is still to be inserted (Added)
        /// or deleted (Deleted) as it is.
        /// </summary>
        public virtual void SetModelState(ModelStateEnum state, bool forced = false) {
            if (!forced && state == ModelStateEnum.Modified && (ModelState == ModelStateEnum.Added || ModelState == ModelStateEnum.Deleted))
                return;
            ModelState = state;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string property_name = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property_name));
        }

    }
}
