/*
 * Stores a named video template with the paths of an intro clip and an outro clip. The three
 * properties are the only serialized members, and each setter raises a change notification only
 * when the value differs. A null path means no clip: the fields start null, and the templates tab
 * sets them back to null when a clip is cleared.
 */
using Newtonsoft.Json;
using PodCasts.Infrastructure.Domain;
using CommonUtils;

namespace PodCasts.Settings.Models.Templates
{
    [JsonObject(MemberSerialization.OptIn)]
    public class VideoTemplate : BaseNotifier, IVideoTemplate
    {
        #region Properties

        [JsonProperty(PropertyName = "name")]
        public string Name
        {
            get { return _name; }
            set
            {
                // String equality compares content, so assigning an equal string from another
                // instance raises no notification.
                if (value == _name) return;
                _name = value;
                OnPropertyChanged();
            }
        }

        [JsonProperty(PropertyName = "introFilename")]
        public string IntroFilename
        {
            get { return _introFilename; }
            set
            {
                if (value == _introFilename) return;
                _introFilename = value;
                OnPropertyChanged();
            }
        }

        [JsonProperty(PropertyName = "outroFilename")]
        public string OutroFilename
        {
            get { return _outroFilename; }
            set
            {
                if (value == _outroFilename) return;
                _outroFilename = value;
                OnPropertyChanged();
            }
        }
 
        #endregion

        #region private members

        private string _name;
        private string _introFilename;
        private string _outroFilename;

        #endregion
    }
}
