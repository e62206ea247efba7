/*
 * Holds one page of buttons together with its grid, colour, font, alignment, margin and timing
 * settings, in a form the data contract serializer can read and write. Most properties with bodies
 * store into private fields marked DataMember, so the serialized data uses those field names,
 * while the auto-properties are serialized under their own names. Each field-backed setter calls
 * the inherited OnPropertyChanged after storing; only ActivitySchedule skips it when the value is
 * unchanged. The constructor starts an empty button list, and the OnDeserialized hook rebuilds
 * Buttons as a List after reading.
 */
using CommonAttributes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace NJM
{
    using NJM.Model;

    /// <summary>
    /// The KnownType entries let the serializer resolve interface-typed members such as Buttons and
    /// ActivitySchedule to concrete classes. The contract name IPage, not the class name, is what
    /// appears in the data.
    /// </summary>
    [DataContract(Namespace = "solrovan.ru/factorylib", Name = "IPage")]
    [KnownType(typeof(CommonJmButton))]
    [KnownType(typeof(FontInfo))]
    [KnownType(typeof(CommonActivitySchedule))]
    [KnownType(typeof(AdvancedPageFields))]
    public class CommonJmPage : AdvancedPageFields, IPage
    {
        /// <summary>
        /// This holds whatever IEnumerable it was given, and is serialized as such; after reading,
        /// OnDeserialize replaces it with a List.
        /// </summary>
        [DataMember]
        public IEnumerable<IButton> Buttons { get; set; }

        /// <summary>
        /// This property is not a DataMember itself; it is persisted through _activitySchedule.
        /// </summary>
        [UndoRedoMember]
        public IActivitySchedule ActivitySchedule
        {
            get => _activitySchedule;
            set
            {
                // The static object.Equals is true for the same reference, for two nulls, or when
                // value.Equals says so. In each of those cases both the store and the notification
                // are skipped. The other setters notify on every assignment, even when the value
                // is the same.
                if (Equals(value, _activitySchedule)) return;
                _activitySchedule = value;
                OnPropertyChanged();
            }
        }

        [DataMember(IsRequired = false)]
        [UndoRedoMember]
        public FontInfo ButtonTextFont { get; set; }

        [DataMember(IsRequired = false)]
        [UndoRedoMember]
        public FontInfo ButtonCounterFont { get; set; }

        /// <summary>
        /// Id, Title and the other properties with bodies carry no DataMember. Their backing fields
        /// do, so a page serializes names like "_id" and "_title" rather than "Id".
        /// </summary>
        [UndoRedoMember]
        public string Id
        {
            get => _id;
            set
            {
                _id = value;
                OnPropertyChanged();
            }
        }

        [UndoRedoMember]
        [CommonAttributes.PropertyEditor.GroupForItem("GroupCommon")]
        [CommonAttributes.PropertyEditor.PropertyItem("Name", typeof(Properties.Resources))]
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                OnPropertyChanged();
            }
        }

        [UndoRedoMember]
        public bool ReadyForAir
        {
            get => _readyForAir;
            set
            {
                _readyForAir = value;
                OnPropertyChanged();
            }
        }

        [UndoRedoMember]
        public BeatPlayerChannelEnum BeatPlayerChannel
        {
            get => _beatPlayerChannel;
            set
            {
                _beatPlayerChannel = value;
                OnPropertyChanged();
            }
        }

        [UndoRedoMember]
        public uint GridWidth
        {
            get => _gridWidth;
            set
            {
                _gridWidth = value;
                OnPropertyChanged();
            }
        }

        [UndoRedoMember]
        public uint GridHeight
        {
            get => _gridHeight;
            set
            {
                _gridHeight = value;
                OnPropertyChanged();
            }
        }

        [UndoRedoMember]
        public bool TimeStretch
        {
            get => _timeStretch;
            set
            {
                _timeStretch = value;
                OnPropertyChanged();
            }
        }

        [UndoRedoMember]
        public uint ButtonBackColor
        {
            get => _buttonBackColor;
            set
            {
                _buttonBackColor = value;
                OnPropertyChanged();
            }
        }

        [UndoRedoMember]
        public uint ButtonTextColor
        {
            get => _buttonTextColor;
            set
            {
                _buttonTextColor = value;
                OnPropertyChanged();
            }
        }

        [UndoRedoMember]
        public uint BackgroundColor
        {
            get => _backgroundColor;
            set
            {
                _backgroundColor = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Auto-properties like this one are serialized directly, and setting them raises no change
        /// notification.
        /// </summary>
        [DataMember(IsRequired = false)]
        [UndoRedoMember]
        public bool Buttons3d { get; set; }

        [DataMember(IsRequired = false)]
        [UndoRedoMember]
        public int Buttons3dDepth { get; set; }

        /// <summary>
        /// The backing field is a double, while the property is an int. A whole number set here is
        /// stored exactly, but a field value read from data, such as 2.7, comes back as 2.
        /// </summary>
        [DataMember(IsRequired = false)]
        [UndoRedoMember]
        public int ButtonsCornerRound
        {
            // The explicit cast truncates toward zero, so -2.7 becomes -2.
            get => (int)_buttonsCornerRound;
            set
            {
                _buttonsCornerRound = value;

                OnPropertyChanged();
            }
        }

        [UndoRedoMember]
        public PageButtonIconTitlePositionEnum IconTitlePosition
        {
            get => _iconTitlePosition;
            set
            {
                _iconTitlePosition = value;
                OnPropertyChanged();
            }
        }

        [UndoRedoMember]
        public PageButtonContentHorizontalAlignmentEnum TitleHorizontalAlignment
        {
            get => _titleHorizontalAlignment;
            set
            {
                _titleHorizontalAlignment = value;
                OnPropertyChanged();
            }
        }

        [UndoRedoMember]
        public PageButtonContentHorizontalAlignmentEnum IconHorizontalAlignment
        {
            get => _iconHorizontalAlignment;
            set
            {
                _iconHorizontalAlignment = value;
                OnPropertyChanged();
            }
        }

        [UndoRedoMember]
        public PageButtonContentVerticalAlignmentEnum IconVerticalAlignment
        {
            get => _iconVerticalAlignment;
            set
            {
                _iconVerticalAlignment = value;
                OnPropertyChanged();
            }
        }
        
        [DataMember]
        [UndoRedoMember]
        public int MarginTop { get; set; }
        
        [DataMember]
        [UndoRedoMember]
        public int MarginLeft { get; set; }
        
        [DataMember]
        [UndoRedoMember]
        public int MarginBottom { get; set; }
        
        [DataMember]
        [UndoRedoMember]
        public int MarginRight { get; set; }
        
        #region Service

        [DataMember]
        [UndoRedoMember]
        public byte[] TmStamp { get; set; }

        /// <summary>
        /// This and the other nullable timing values start as null, and null is kept as a distinct
        /// state from zero.
        /// </summary>
        [UndoRedoMember]
        public uint? FadeOutMs
        {
            get => _fadeOutMs;
            set
            {
                _fadeOutMs = value;
                OnPropertyChanged();
            }
        }

        [UndoRedoMember]
        public uint? FadeOutNextMs
        {
            get => _fadeOutNextMs;
            set
            {
                _fadeOutNextMs = value;
                OnPropertyChanged();
            }
        }

        [UndoRedoMember]
        public uint? BalanceDbSec
        {
            get => _balanceDbSec;
            set
            {
                _balanceDbSec = value;
                OnPropertyChanged();
            }
        }

        [UndoRedoMember]
        public int? MasterId
        {
            get => _masterId;
            set
            {
                _masterId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// There is no DataMember here, so IndependentMode is left out of the serialized page and
        /// reads back as false.
        /// </summary>
        public Boolean IndependentMode { get; set; }

        #endregion

        #region Fields
        [DataMember]
        uint _backgroundColor;

        /// <summary>
        /// Field initializers like Center run only when the constructor runs. The data contract
        /// serializer creates objects without calling it, so data lacking this member leaves the
        /// enum at its zero value.
        /// </summary>
        [DataMember]
        private PageButtonContentHorizontalAlignmentEnum _titleHorizontalAlignment = PageButtonContentHorizontalAlignmentEnum.Center;

        [DataMember]
        private PageButtonContentHorizontalAlignmentEnum _iconHorizontalAlignment = PageButtonContentHorizontalAlignmentEnum.Center;

        [DataMember]
        private PageButtonContentVerticalAlignmentEnum _iconVerticalAlignment = PageButtonContentVerticalAlignmentEnum.Center;

        [DataMember]
        private string _id;

        [DataMember]
        private string _title;

        [DataMember]
        private bool _readyForAir = false;
        [DataMember]
        private uint _gridWidth;
        [DataMember]
        private uint _gridHeight;
        [DataMember]
        private bool _timeStretch;
        [DataMember]
        private uint _buttonBackColor;
        [DataMember]
        private uint _buttonTextColor;
        [DataMember]
        private double _buttonsCornerRound;

        /// <summary>
        /// A new page gets a fresh schedule. Deserialized data without this member leaves the field
        /// null, since the initializer is bypassed.
        /// </summary>
        [DataMember]
        private IActivitySchedule _activitySchedule = new CommonActivitySchedule();

        [DataMember]
        private uint? _fadeOutMs = null;

        [DataMember]
        private uint? _fadeOutNextMs = null;

        [DataMember]
        private uint? _balanceDbSec = null;

        [DataMember]
        private int? _masterId = null;

        [DataMember]
        private PageButtonIconTitlePositionEnum _iconTitlePosition;

        [DataMember]
        private BeatPlayerChannelEnum _beatPlayerChannel;
        #endregion

        /// <summary>
        /// This runs only for pages created in code, so Buttons is never null there.
        /// </summary>
        public CommonJmPage()
        {
            this.Buttons = new List<IButton>();
        }

        /// <summary>
        /// This runs after all members are read. It copies Buttons into a new List&lt;IButton&gt;,
        /// so the property holds a List whatever collection type the serializer built. The List
        /// constructor rejects null, so Buttons must be present in the data.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialize(StreamingContext context)
        {
            this.Buttons = new List<IButton>(this.Buttons);
        }
    }
}
