using NetHelpers;
using System;
using System.ComponentModel;

namespace NJM.Model
{
    /// <summary>
    /// The numeric order is stored in the DataMember _type field, so reordering members changes
    /// saved pages.
    /// </summary>
    [TypeConverter(typeof(EnumToDisplayNameConverter))]
    public enum ActivityIntervalType
    {
        [EnumDisplayName(name: nameof(Properties.Resources.ActivityIntervalType_IntervalOfDays), type: typeof(Properties.Resources))]
        IntervalOfDays,
        [EnumDisplayName(name: nameof(Properties.Resources.ActivityIntervalType_RepeatingDaysOfWeek), type: typeof(Properties.Resources))]
        RepeatingDaysOfWeek,
        [EnumDisplayName(name: nameof(Properties.Resources.ActivityIntervalType_FixedIntervalOfDays), type: typeof(Properties.Resources))]
        FixedIntervalOfDays,
        [EnumDisplayName(name: nameof(Properties.Resources.ActivityIntervalType_WeeklyInterval), type: typeof(Properties.Resources))]
        WeeklyInterval,
    }

    /// <summary>
    /// Explicit values are part of the stored format and must not be renumbered.
    /// </summary>
    public enum AllowedBeatsEnum
    {
        [EnumDisplayName(name: nameof(Properties.Resources.AllowedBeatsEnum_None), type: typeof(Properties.Resources))]
        None = 0,
        [EnumDisplayName(name: nameof(Properties.Resources.AllowedBeatsEnum_Full), type: typeof(Properties.Resources))]
        Full = 1,
        [EnumDisplayName(name: nameof(Properties.Resources.AllowedBeatsEnum_Half), type: typeof(Properties.Resources))]
        Half = 2,
        [EnumDisplayName(name: nameof(Properties.Resources.AllowedBeatsEnum_Quarter), type: typeof(Properties.Resources))]
        Quarter = 3,
        [EnumDisplayName(name: nameof(Properties.Resources.AllowedBeatsEnum_Eighth), type: typeof(Properties.Resources))]
        Eighth = 4,
        [EnumDisplayName(name: nameof(Properties.Resources.AllowedBeatsEnum_Sixteenth), type: typeof(Properties.Resources))]
        Sixteenth = 5,
        [EnumDisplayName(name: nameof(Properties.Resources.AllowedBeatsEnum_ThirtySecond), type: typeof(Properties.Resources))]
        ThirtySecond = 6,
    }

    public enum BeatPlayerChannelEnum
    {
        [EnumDisplayName(name: nameof(Properties.Resources.BeatPlayerChannelDefault), type: typeof(Properties.Resources))]
        BeatPlayerChannelDefault = 0,
        [EnumDisplayName(name: nameof(Properties.Resources.BeatPlayerChannelA), type: typeof(Properties.Resources))]
        BeatPlayerChannelA = 1,
        [EnumDisplayName(name: nameof(Properties.Resources.BeatPlayerChannelB), type: typeof(Properties.Resources))]
        BeatPlayerChannelB = 2,
        [EnumDisplayName(name: nameof(Properties.Resources.BeatPlayerChannelC), type: typeof(Properties.Resources))]
        BeatPlayerChannelC = 3,
        [EnumDisplayName(name: nameof(Properties.Resources.BeatPlayerChannelD), type: typeof(Properties.Resources))]
        BeatPlayerChannelD = 4,
    }

    public enum ButtonContentHorizontalAlignmentEnum
    {
        [EnumDisplayName(name: nameof(Properties.Resources.Default),
            type: typeof(Properties.Resources))]
        Default,
        [EnumDisplayName(name: nameof(Properties.Resources.HorizontalAlignmentEnum_Left),
            type: typeof(Properties.Resources))]
        Left,
        [EnumDisplayName(name: nameof(Properties.Resources.HorizontalAlignmentEnum_Center),
            type: typeof(Properties.Resources))]
        Center,
        [EnumDisplayName(name: nameof(Properties.Resources.HorizontalAlignmentEnum_Right),
            type: typeof(Properties.Resources))]
        Right
    }

    public enum ButtonContentVerticalAlignmentEnum
    {
        [EnumDisplayName(name: nameof(Properties.Resources.Default),
            type: typeof(Properties.Resources))]
        Default,
        [EnumDisplayName(name: nameof(Properties.Resources.VerticalAlignmentEnum_Top),
            type: typeof(Properties.Resources))]
        Top,
        [EnumDisplayName(name: nameof(Properties.Resources.VerticalAlignmentEnum_Center),
            type: typeof(Properties.Resources))]
        Center,
        [EnumDisplayName(name: nameof(Properties.Resources.VerticalAlignmentEnum_Bottom),
            type: typeof(Properties.Resources))]
        Bottom
    }

    public enum ButtonIconTitlePositionEnum
    {
        [EnumDisplayName(name: nameof(Properties.Resources.Default),
            type: typeof(Properties.Resources))]
        Default,
        [EnumDisplayName(name: nameof(Properties.Resources.ButtonIconTitlePositionEnum_TitleAboveIcon),
            type: typeof(Properties.Resources))]
        TitleAboveIcon,
        [EnumDisplayName(name: nameof(Properties.Resources.ButtonIconTitlePositionEnum_IconAboveTitle),
            type: typeof(Properties.Resources))]
        IconAboveTitle
    }

    public enum ButtonLoopEnum
    {
        [EnumDisplayName(name: nameof(Properties.Resources.LoopEnum_None), type: typeof(Properties.Resources))]
        None = 0,
        [EnumDisplayName(name: nameof(Properties.Resources.LoopEnum_LoopOutro), type: typeof(Properties.Resources))]
        LoopOutro = 1,
        [EnumDisplayName(name: nameof(Properties.Resources.LoopEnum_LoopAll), type: typeof(Properties.Resources))]
        LoopAll = 2
    }

    /// <summary>
    /// Values are fixed so stored settings keep their meaning.
    /// </summary>
    public enum ButtonSecondPressAction
    {
        /// <summary>
        /// Клик по кнопке ничего не делает.
        /// </summary>
        [EnumDisplayName(name: nameof(Properties.Resources.BUTTON_SECOND_PRESS_ACTION_NONE), type: typeof(Properties.Resources))]
        BUTTON_SECOND_PRESS_ACTION_NONE = 0,
        /// <summary>
        /// При каждом клике по кнопке включённый трек перезапускается.
        /// </summary>
        [EnumDisplayName(name: nameof(Properties.Resources.BUTTON_SECOND_PRESS_ACTION_RESTART), type: typeof(Properties.Resources))]
        BUTTON_SECOND_PRESS_ACTION_RESTART = 1,
        /// <summary>
        /// По одиночному клику на кнопку трек останавливается. По двойному клику воспроизведение запускается заново.
        /// </summary>
        [EnumDisplayName(name: nameof(Properties.Resources.BUTTON_SECOND_PRESS_ACTION_STOP), type: typeof(Properties.Resources))]
        BUTTON_SECOND_PRESS_ACTION_STOP = 2
    }

    /// <summary>
    /// A button can combine states, such as Next together with Playing; test them with bitwise
    /// checks.
    /// </summary>
    [Flags]
    public enum ButtonStates
    {
        None = 0,
        Awaiting = 1,
        Next = 2,
        Playing = 4
    }

    public enum ButtonTypes
    {
        Normal = 0,
        Drop = 1,
        Over = 2
    }

    /// <summary>
    /// These strings are the contract namespace and registration names; changing them breaks
    /// reading of saved data and lookups by name.
    /// </summary>
    public static class ConstName
    {
        public const string DataContractNamespace = "solrovan.ru/factorylib";
        public const string ButtonName = "IButton";
        public const string ActivityScheduleName = "IActivitySchedule";
        public const string DataName = "IData";
        public const string LayoutName = "ILayout";
        public const string PageName = "IPage";
        public const string PlayerName = "IPlayer";
        public const string PlayingButtonName = "IPlayingButton";
        public const string PlayingStateName = "IPlayingState";
        public const string ManagerName = "IManager";
        public const string ZoneSettingsName = "IZoneSettings";
        public const string D2ReciverName = "SJMEMC";
        public const string OBJID_SJM = "OBJID_SJM";
        public const string D3RecieverName = "NjmPlayer";
    }

    public enum ContentPositioningModeEnum
    {
        [EnumDisplayName(name: nameof(Properties.Resources.ContentPositioningModeEnum_Automatic),
            type: typeof(Properties.Resources))]
        Automatic,
        [EnumDisplayName(name: nameof(Properties.Resources.ContentPositioningModeEnum_Manual),
            type: typeof(Properties.Resources))]
        Manual
    }

    /// <summary>
    /// None has no display name; IntervalInfo shows "???" for it instead of converting it.
    /// </summary>
    [Flags]
    [TypeConverter(typeof(EnumToDisplayNameConverter))]
    public enum DayOfWeekFlags
    {
        None = 0,
        /// <summary>
        /// Bit order starts at Sunday like System.DayOfWeek, but the values are powers of two, so
        /// they are not the same numbers.
        /// </summary>
        [EnumDisplayName(name: nameof(Properties.Resources.DayOfWeekFlags_Sunday), type: typeof(Properties.Resources))]
        Sunday = 1,
        [EnumDisplayName(name: nameof(Properties.Resources.DayOfWeekFlags_Monday), type: typeof(Properties.Resources))]
        Monday = 2,
        [EnumDisplayName(name: nameof(Properties.Resources.DayOfWeekFlags_Tuesday), type: typeof(Properties.Resources))]
        Tuesday = 4,
        [EnumDisplayName(name: nameof(Properties.Resources.DayOfWeekFlags_Wednesday),
            type: typeof(Properties.Resources))]
        Wednesday = 8,
        [EnumDisplayName(name: nameof(Properties.Resources.DayOfWeekFlags_Thursday),
            type: typeof(Properties.Resources))]
        Thursday = 16,
        [EnumDisplayName(name: nameof(Properties.Resources.DayOfWeekFlags_Friday), type: typeof(Properties.Resources))]
        Friday = 32,
        [EnumDisplayName(name: nameof(Properties.Resources.DayOfWeekFlags_Saturday),
            type: typeof(Properties.Resources))]
        Saturday = 64
    }
}
