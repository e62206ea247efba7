using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using CommonAttributes;

namespace NJM
{
    using NJM.Model;

    /// <summary>
    /// A button of a page: what it plays, how it looks and how it starts and stops. Every setter
    /// raises PropertyChanged.
    /// </summary>
    [DataContract(Namespace = ConstName.DataContractNamespace, Name = ConstName.ButtonName)]
    [KnownType(typeof(PlayingItem))]
    [KnownType(typeof(ButtonLink))]
    [KnownType(typeof(CommonZoneSettings))]
    public class CommonJmButton : IButton
    {
        public CommonJmButton()
        {
            Init();
        }

        /// <summary>
        /// Contract deserialization skips the constructor, so lists and zones missing from the data
        /// are made here.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            Init();
        }

        private void Init()
        {
            if (_playingItems == null)
                _playingItems = new ObservableCollection<PlayingItem>();
            if (_nextButtons == null)
                _nextButtons = new List<ButtonLink>();
            if (_zoneIcon == null)
                _zoneIcon = new CommonZoneSettings();
            if (_zoneText == null)
                _zoneText = new CommonZoneSettings();
        }

        [DataMember, UndoRedoMember]
        public string Id
        {
            get => _id;
            set => Set(ref _id, value);
        }
        private string _id;

        [DataMember, UndoRedoMember]
        public string Title
        {
            get => _title;
            set => Set(ref _title, value);
        }
        private string _title;

        [DataMember, UndoRedoMember]
        public System.Collections.ObjectModel.ObservableCollection<PlayingItem> PlayingItems
        {
            get => _playingItems;
            set => Set(ref _playingItems, value);
        }
        private System.Collections.ObjectModel.ObservableCollection<PlayingItem> _playingItems;

        [DataMember, UndoRedoMember]
        public double? TitleFontSize
        {
            get => _titleFontSize;
            set => Set(ref _titleFontSize, value);
        }
        private double? _titleFontSize;

        [DataMember, UndoRedoMember]
        public float Duration
        {
            get => _duration;
            set => Set(ref _duration, value);
        }
        private float _duration;

        [DataMember, UndoRedoMember]
        public bool? TimeStretch
        {
            get => _timeStretch;
            set => Set(ref _timeStretch, value);
        }
        private bool? _timeStretch;

        [DataMember, UndoRedoMember]
        public ButtonTypes ButtonType
        {
            get => _buttonType;
            set => Set(ref _buttonType, value);
        }
        private ButtonTypes _buttonType;

        [DataMember, UndoRedoMember]
        public bool LoopOutro
        {
            get => _loopOutro;
            set => Set(ref _loopOutro, value);
        }
        private bool _loopOutro;

        [DataMember, UndoRedoMember]
        public bool LoopAll
        {
            get => _loopAll;
            set => Set(ref _loopAll, value);
        }
        private bool _loopAll;

        [DataMember, UndoRedoMember]
        public uint BackColor
        {
            get => _backColor;
            set => Set(ref _backColor, value);
        }
        private uint _backColor;

        [DataMember, UndoRedoMember]
        public ContentPositioningModeEnum ContentPositioningMode
        {
            get => _contentPositioningMode;
            set => Set(ref _contentPositioningMode, value);
        }
        private ContentPositioningModeEnum _contentPositioningMode;

        [DataMember, UndoRedoMember]
        public ButtonIconTitlePositionEnum IconTitlePosition
        {
            get => _iconTitlePosition;
            set => Set(ref _iconTitlePosition, value);
        }
        private ButtonIconTitlePositionEnum _iconTitlePosition;

        [DataMember, UndoRedoMember]
        public ButtonContentHorizontalAlignmentEnum TitleHorizontalAlignment
        {
            get => _titleHorizontalAlignment;
            set => Set(ref _titleHorizontalAlignment, value);
        }
        private ButtonContentHorizontalAlignmentEnum _titleHorizontalAlignment;

        [DataMember, UndoRedoMember]
        public ButtonContentHorizontalAlignmentEnum IconHorizontalAlignment
        {
            get => _iconHorizontalAlignment;
            set => Set(ref _iconHorizontalAlignment, value);
        }
        private ButtonContentHorizontalAlignmentEnum _iconHorizontalAlignment;

        [DataMember, UndoRedoMember]
        public ButtonContentVerticalAlignmentEnum IconVerticalAlignment
        {
            get => _iconVerticalAlignment;
            set => Set(ref _iconVerticalAlignment, value);
        }
        private ButtonContentVerticalAlignmentEnum _iconVerticalAlignment;

        [DataMember, UndoRedoMember]
        public double TitleCustomLeftOffset
        {
            get => _titleCustomLeftOffset;
            set => Set(ref _titleCustomLeftOffset, value);
        }
        private double _titleCustomLeftOffset;

        [DataMember, UndoRedoMember]
        public double TitleCustomTopOffset
        {
            get => _titleCustomTopOffset;
            set => Set(ref _titleCustomTopOffset, value);
        }
        private double _titleCustomTopOffset;

        [DataMember, UndoRedoMember]
        public double IconCustomLeftOffset
        {
            get => _iconCustomLeftOffset;
            set => Set(ref _iconCustomLeftOffset, value);
        }
        private double _iconCustomLeftOffset;

        [DataMember, UndoRedoMember]
        public double IconCustomTopOffset
        {
            get => _iconCustomTopOffset;
            set => Set(ref _iconCustomTopOffset, value);
        }
        private double _iconCustomTopOffset;

        [DataMember, UndoRedoMember]
        public double IconCustomHeight
        {
            get => _iconCustomHeight;
            set => Set(ref _iconCustomHeight, value);
        }
        private double _iconCustomHeight;

        [DataMember, UndoRedoMember]
        public double IconCustomWidth
        {
            get => _iconCustomWidth;
            set => Set(ref _iconCustomWidth, value);
        }
        private double _iconCustomWidth;

        [DataMember, UndoRedoMember]
        public int? UserButtonPosition
        {
            get => _userButtonPosition;
            set => Set(ref _userButtonPosition, value);
        }
        private int? _userButtonPosition;

        [DataMember, UndoRedoMember]
        public PictStretch IconStretch
        {
            get => _iconStretch;
            set => Set(ref _iconStretch, value);
        }
        private PictStretch _iconStretch;

        [DataMember, UndoRedoMember]
        public StartTypeEnum StartType
        {
            get => _startType;
            set => Set(ref _startType, value);
        }
        private StartTypeEnum _startType;

        [DataMember, UndoRedoMember]
        public uint LocationX
        {
            get => _locationX;
            set => Set(ref _locationX, value);
        }
        private uint _locationX;

        [DataMember, UndoRedoMember]
        public uint LocationY
        {
            get => _locationY;
            set => Set(ref _locationY, value);
        }
        private uint _locationY;

        [DataMember, UndoRedoMember]
        public double Width
        {
            get => _width;
            set => Set(ref _width, value);
        }
        private double _width;

        [DataMember, UndoRedoMember]
        public double Height
        {
            get => _height;
            set => Set(ref _height, value);
        }
        private double _height;

        [DataMember, UndoRedoMember]
        public Figures FigureType
        {
            get => _figureType;
            set => Set(ref _figureType, value);
        }
        private Figures _figureType;

        [DataMember, UndoRedoMember]
        public double FigureParameter
        {
            get => _figureParameter;
            set => Set(ref _figureParameter, value);
        }
        private double _figureParameter;

        [DataMember, UndoRedoMember]
        public BeatPlayerChannelEnum BeatPlayerChannel
        {
            get => _beatPlayerChannel;
            set => Set(ref _beatPlayerChannel, value);
        }
        private BeatPlayerChannelEnum _beatPlayerChannel;

        [DataMember, UndoRedoMember]
        public string IconPath
        {
            get => _iconPath;
            set => Set(ref _iconPath, value);
        }
        private string _iconPath;

        [DataMember, UndoRedoMember]
        public uint IconColor
        {
            get => _iconColor;
            set => Set(ref _iconColor, value);
        }
        private uint _iconColor;

        [DataMember, UndoRedoMember]
        public List<ButtonLink> NextButtons
        {
            get => _nextButtons;
            set => Set(ref _nextButtons, value);
        }
        private List<ButtonLink> _nextButtons;

        [DataMember, UndoRedoMember]
        public bool BackTimerEnabled
        {
            get => _backTimerEnabled;
            set => Set(ref _backTimerEnabled, value);
        }
        private bool _backTimerEnabled;

        [DataMember, UndoRedoMember]
        public float BackTimerMaxValue
        {
            get => _backTimerMaxValue;
            set => Set(ref _backTimerMaxValue, value);
        }
        private float _backTimerMaxValue;

        [DataMember, UndoRedoMember]
        public float BackTimerLastSeconds
        {
            get => _backTimerLastSeconds;
            set => Set(ref _backTimerLastSeconds, value);
        }
        private float _backTimerLastSeconds;

        [DataMember, UndoRedoMember]
        public float BackTimerFontSize
        {
            get => _backTimerFontSize;
            set => Set(ref _backTimerFontSize, value);
        }
        private float _backTimerFontSize;

        [DataMember, UndoRedoMember]
        public PrerollModes PrerollMode
        {
            get => _prerollMode;
            set => Set(ref _prerollMode, value);
        }
        private PrerollModes _prerollMode;

        [DataMember, UndoRedoMember]
        public string IndId
        {
            get => _indId;
            set => Set(ref _indId, value);
        }
        private string _indId;

        [DataMember, UndoRedoMember]
        public uint CmdId
        {
            get => _cmdId;
            set => Set(ref _cmdId, value);
        }
        private uint _cmdId;

        [DataMember, UndoRedoMember]
        public IndicatorFireEnum ByStop
        {
            get => _byStop;
            set => Set(ref _byStop, value);
        }
        private IndicatorFireEnum _byStop;

        [DataMember, UndoRedoMember]
        public uint? FadeOutMs
        {
            get => _fadeOutMs;
            set => Set(ref _fadeOutMs, value);
        }
        private uint? _fadeOutMs;

        [DataMember, UndoRedoMember]
        public uint? FadeOutNextMs
        {
            get => _fadeOutNextMs;
            set => Set(ref _fadeOutNextMs, value);
        }
        private uint? _fadeOutNextMs;

        [DataMember, UndoRedoMember]
        public uint? BalanceDbSec
        {
            get => _balanceDbSec;
            set => Set(ref _balanceDbSec, value);
        }
        private uint? _balanceDbSec;

        [DataMember, UndoRedoMember]
        public uint Bpm
        {
            get => _bpm;
            set => Set(ref _bpm, value);
        }
        private uint _bpm;

        [DataMember, UndoRedoMember]
        public AllowedBeatsEnum AllowedBeats
        {
            get => _allowedBeats;
            set => Set(ref _allowedBeats, value);
        }
        private AllowedBeatsEnum _allowedBeats;

        /// <summary>
        /// The loop mode the editor shows: LoopAll, else LoopOutro, else none.
        /// </summary>
        [UndoRedoMember]
        public ButtonLoopEnum LoopEnumValue
        {
            get => LoopAll ? ButtonLoopEnum.LoopAll : LoopOutro ? ButtonLoopEnum.LoopOutro : ButtonLoopEnum.None;
            set
            {
                LoopOutro = value == ButtonLoopEnum.LoopOutro;
                LoopAll = value == ButtonLoopEnum.LoopAll;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set by the player that sends the button; not editable.
        /// </summary>
        public bool Sliderable => _sliderable;
        [DataMember(IsRequired = false)]
        private bool _sliderable;

        public CommonZoneSettings ZoneIcon => _zoneIcon;
        [DataMember(IsRequired = false)]
        private CommonZoneSettings _zoneIcon;

        public CommonZoneSettings ZoneText => _zoneText;
        [DataMember(IsRequired = false)]
        private CommonZoneSettings _zoneText;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string property_name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property_name));
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string property_name = null)
        {
            field = value;
            OnPropertyChanged(property_name);
        }
    }
}
