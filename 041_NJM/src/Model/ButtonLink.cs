/*
 * Serializable link from one button to another by id, with an auto-start flag. Only AutoStart
 * raises PropertyChanged, so listeners are not told when BtnId changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using CommonAttributes;

namespace NJM.Model
{
    [DataContract(Namespace = ConstName.DataContractNamespace)]
    public class ButtonLink : INotifyPropertyChanged
    {
        private bool _autoStart;

        [DataMember][UndoRedoMember]
        public string BtnId { get; set; }

        [DataMember][UndoRedoMember]
        public bool AutoStart
        {
            get { return _autoStart; }
            set
            {
                // The setter raises PropertyChanged on every assignment, even when the value is
                // unchanged.
                _autoStart = value;
                OnPropertyChanged(nameof(AutoStart));
            }
        }

        #region Constructor

        public ButtonLink() { }

        /// <summary>
        /// Going through the AutoStart setter raises no visible event here, because no handler can
        /// be attached before construction ends.
        /// </summary>
        public ButtonLink(string id, bool auto_start)
        {
            BtnId = id;
            AutoStart = auto_start;
        }

        #endregion

        #region INotifyPropertyChanged methods

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string property_name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property_name));
        }

        #endregion
    }
}
