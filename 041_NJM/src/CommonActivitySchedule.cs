using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using CommonAttributes;

namespace NJM
{
    using NJM.Model;

    /// <summary>
    /// When a page is active: its activity intervals (kept as JSON by JsonConvertHelper).
    /// </summary>
    [DataContract(Namespace = ConstName.DataContractNamespace, Name = ConstName.ActivityScheduleName)]
    public class CommonActivitySchedule : IActivitySchedule
    {
        private ObservableCollection<PageActivityInterval> _intervals;

        public CommonActivitySchedule()
        {
            _intervals = new ObservableCollection<PageActivityInterval>();
        }

        /// <summary>
        /// Contract deserialization skips the constructor; data without intervals gets an empty list.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (_intervals == null)
                _intervals = new ObservableCollection<PageActivityInterval>();
        }

        [DataMember]
        [UndoRedoMember]
        public ObservableCollection<PageActivityInterval> Intervals
        {
            get => _intervals;
            set
            {
                _intervals = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string property_name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property_name));
        }
    }
}
