/*
 * Serializable item with an id, title, label text, a main flag and an array of gain levels. Each
 * setter stores its value and then raises PropertyChanged, whether or not the value changed. One
 * routine fills in missing defaults both after construction and after deserialization.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using CommonAttributes;

namespace NJM.Model
{
    [DataContract(Namespace = ConstName.DataContractNamespace)]
    public class PlayingItem : INamedUnique, System.ComponentModel.INotifyPropertyChanged
    {
        [DataMember] private bool _main;
        [DataMember] private GainLevels[] _levels;
        [DataMember] private string _id;
        [DataMember] private string _title;
        [DataMember] private string _labelsInfo;

        public PlayingItem()
        {
            Constructor();
        }

        /// <summary>
        /// DataContract deserialization does not run constructors, so this hook reruns the same
        /// default filling once the stored values are in place.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext c)
        {
            Constructor();
        }

        /// <summary>
        /// Only null members are replaced: a missing Levels becomes a three-element array and a
        /// missing LabelsInfo an empty string, while loaded values are kept.
        /// </summary>
        private void Constructor()
        {
            if (Levels == null)
                Levels = new GainLevels[3];

            if (LabelsInfo == null)
                LabelsInfo = string.Empty;
        }

        [UndoRedoMember, DataMember]
        public bool Main
        {
            get { return _main; }
            set
            {
                _main = value;
                OnPropertyChanged(nameof(Main));
            }
        }

        [UndoRedoMember, UndoRedoForceCloneMember, DataMember]
        public GainLevels[] Levels
        {
            get { return _levels; }
            set
            {
                // The array is kept by reference, so the caller and this item share its elements.
                _levels = value;
                OnPropertyChanged(nameof(Levels));
            }
        }

        // для редкого случая, когда не поменяли сам Levels, а вместо этого поменяли
        // только содержимое отдельных полей массива. Поддержка Undo/Redo этого вообще не обнаруживает,
        // и перевычисление с 3,5дБ до Fs в StreamPlayer'е не запускает.
        // Пришлось сделать костыль.
        public void LevelsNotifyPropertyChanged() => OnPropertyChanged(nameof(Levels));

        [UndoRedoMember, DataMember]
        public string Id
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        [UndoRedoMember, DataMember]
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        [UndoRedoMember, DataMember]
        public string LabelsInfo
        {
            get { return _labelsInfo; }
            set
            {
                _labelsInfo = value;
                OnPropertyChanged(nameof(LabelsInfo));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string property_name = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(property_name));
        }
    }
}
