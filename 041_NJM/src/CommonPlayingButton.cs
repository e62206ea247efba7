/*
 * Tracks one playing button's id, position, duration and state, serialized through private fields.
 * Each property raises PropertyChanged only when the new value differs from the stored one.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace NJM
{
    using NJM.Model;
    using System.ComponentModel;

    [DataContract(Namespace = "solrovan.ru/factorylib", Name = "IPlayingButton")]
    public class CommonPlayingButton: IPlayingButton, INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Explicit Names write "ButtonId", "PlayPosition" and so on instead of the underscored
        /// field names. Deserialization fills these fields directly, so reading data raises no
        /// PropertyChanged.
        /// </summary>
        [DataMember(Name = "ButtonId")]
        string _ButtonId;

        [DataMember(Name = "PlayPosition")]
        float _PlayPosition;

        [DataMember(Name = "PlayDuration")]
        float _PlayDuration;

        [DataMember(Name = "State")]
        private ButtonStates _State;
        #endregion

        #region properties
        public string ButtonId
        {
            get { return _ButtonId; }
            set
            {
                if (_ButtonId != value)
                {
                    _ButtonId = value;
                    OnPropertyChanged();
                }
            }
        }

        public float PlayPosition
        {
            get { return _PlayPosition; }
            set
            {
                // This is an exact float comparison, so any difference counts as a change. NaN
                // never equals itself, so assigning NaN always notifies.
                if (_PlayPosition != value)
                {
                    _PlayPosition = value;
                    OnPropertyChanged();
                }
            }
        }

        public float PlayDuration
        {
            get { return _PlayDuration; }
            set
            {
                if (_PlayDuration != value)
                {
                    _PlayDuration = value;
                    OnPropertyChanged();
                }
            }
        }

        public ButtonStates State
        {
            get { return _State; }
            set
            {
                if (_State != value)
                {
                    _State = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion
        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, for example "State" from the
        /// State setter. The handler is copied to a local before the null check, so the checked
        /// delegate is the one invoked.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string property_name = null)
        {
            PropertyChangedEventHandler my_event = this.PropertyChanged;
            if (my_event != null)
                my_event(this, new PropertyChangedEventArgs(property_name));
        }
        #endregion

        public CommonPlayingButton()
        { }
    }
}
