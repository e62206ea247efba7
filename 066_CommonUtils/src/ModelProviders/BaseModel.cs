using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace CommonUtils.ModelProviders {
    /// <summary>
    /// Base of the models: an integer Id (written as "id", also under MemberSerialization.OptIn)
    /// and change notification.
    /// </summary>
    public abstract class BaseModel : INotifyPropertyChanged {

        [JsonProperty("id")]
        public int Id { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string property_name = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property_name));
        }

    }
}
