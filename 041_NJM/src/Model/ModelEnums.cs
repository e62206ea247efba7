/*
 * Enumerations and constants shared by the model. Most enum members carry EnumDisplayName with a
 * resource key for their display text, while ButtonStates, ButtonTypes and ConstName carry none.
 * Enums without explicit values number their members from 0 in declaration order, so the first
 * member is what an unset field holds. A change of member names or values therefore affects
 * anything already stored or compared by number.
 */
using NetHelpers;
using System;
using System.ComponentModel;

namespace NJM.Model
{
    /// <summary>
    /// Because the converter is declared through TypeConverter, code that asks TypeDescriptor for a
    /// converter for this enum gets EnumToDisplayNameConverter.
    /// </summary>
    [TypeConverter(typeof(EnumToDisplayNameConverter))]
    public enum ActivityIntervalType
    {
        [EnumDisplayName(nameof(Properties.Resources.ActivityIntervalType_IntervalOfDays), typeof(Properties.Resources))]
        IntervalOfDays,
        [EnumDisplayName(nameof(Properties.Resources.ActivityIntervalType_RepeatingDaysOfWeek), typeof(Properties.Resources))]
        RepeatingDaysOfWeek,
        [EnumDisplayName(nameof(Properties.Resources.ActivityIntervalType_FixedIntervalOfDays), typeof(Properties.Resources))]
        FixedIntervalOfDays,
        [EnumDisplayName(nameof(Properties.Resources.ActivityIntervalType_WeeklyInterval), typeof(Properties.Resources))]
        WeeklyInterval,
    }

    /// <summary>
    /// Explicit values keep the numeric codes stable even if members are reordered. None is 0 and
    /// so the default.
    /// </summary>
    public enum AllowedBeatsEnum
    {
        [EnumDisplayName(nameof(Properties.Resources.AllowedBeatsEnum_None), typeof(Properties.Resources))]
        None = 0,
        [EnumDisplayName(nameof(Properties.Resources.AllowedBeatsEnum_Full), typeof(Properties.Resources))]
        Full = 1,
        [EnumDisplayName(nameof(Properties.Resources.AllowedBeatsEnum_Half), typeof(Properties.Resources))]
        Half = 2,
        [EnumDisplayName(nameof(Properties.Resources.AllowedBeatsEnum_Quarter), typeof(Properties.Resources))]
        Quarter = 3,
        [EnumDisplayName(nameof(Properties.Resources.AllowedBeatsEnum_Eighth), typeof(Properties.Resources))]
        Eighth = 4,
        [EnumDisplayName(nameof(Properties.Resources.AllowedBeatsEnum_Sixteenth), typeof(Properties.Resources))]
        Sixteenth = 5,
        [EnumDisplayName(nameof(Properties.Resources.AllowedBeatsEnum_ThirtySecond), typeof(Properties.Resources))]
        ThirtySecond = 6,
    }

    /// <summary>
    /// Default is 0, so an unset channel means the default one. Channels A to D take 1 to 4.
    /// </summary>
    public enum BeatPlayerChannelEnum
    {
        [EnumDisplayName(nameof(Properties.Resources.BeatPlayerChannelDefault), typeof(Properties.Resources))]
        BeatPlayerChannelDefault = 0,
        [EnumDisplayName(nameof(Properties.Resources.BeatPlayerChannelA), typeof(Properties.Resources))]
        BeatPlayerChannelA = 1,
        [EnumDisplayName(nameof(Properties.Resources.BeatPlayerChannelB), typeof(Properties.Resources))]
        BeatPlayerChannelB = 2,
        [EnumDisplayName(nameof(Properties.Resources.BeatPlayerChannelC), typeof(Properties.Resources))]
        BeatPlayerChannelC = 3,
        [EnumDisplayName(nameof(Properties.Resources.BeatPlayerChannelD), typeof(Properties.Resources))]
        BeatPlayerChannelD = 4,
    }

    /// <summary>
    /// In this enum and the two after it, Default is declared first and is therefore 0, so a value
    /// never set stays Default. Members have no explicit numbers, so inserting one shifts the
    /// values of every member after it.
    /// </summary>
    public enum ButtonContentHorizontalAlignmentEnum
    {
        [EnumDisplayName(nameof(Properties.Resources.Default),
            typeof(Properties.Resources))]
        Default,
        [EnumDisplayName(nameof(Properties.Resources.HorizontalAlignmentEnum_Left),
            typeof(Properties.Resources))]
        Left,
        [EnumDisplayName(nameof(Properties.Resources.HorizontalAlignmentEnum_Center),
            typeof(Properties.Resources))]
        Center,
        [EnumDisplayName(nameof(Properties.Resources.HorizontalAlignmentEnum_Right),
            typeof(Properties.Resources))]
        Right
    }

    public enum ButtonContentVerticalAlignmentEnum
    {
        [EnumDisplayName(nameof(Properties.Resources.Default),
            typeof(Properties.Resources))]
        Default,
        [EnumDisplayName(nameof(Properties.Resources.VerticalAlignmentEnum_Top),
            typeof(Properties.Resources))]
        Top,
        [EnumDisplayName(nameof(Properties.Resources.VerticalAlignmentEnum_Center),
            typeof(Properties.Resources))]
        Center,
        [EnumDisplayName(nameof(Properties.Resources.VerticalAlignmentEnum_Bottom),
            typeof(Properties.Resources))]
        Bottom
    }

    public enum ButtonIconTitlePositionEnum
    {
        [EnumDisplayName(nameof(Properties.Resources.Default),
            typeof(Properties.Resources))]
        Default,
        [EnumDisplayName(nameof(Properties.Resources.ButtonIconTitlePositionEnum_TitleAboveIcon),
            typeof(Properties.Resources))]
        TitleAboveIcon,
        [EnumDisplayName(nameof(Properties.Resources.ButtonIconTitlePositionEnum_IconAboveTitle),
            typeof(Properties.Resources))]
        IconAboveTitle
    }

    /// <summary>
    /// None is 0 and so the default. The values are fixed explicitly.
    /// </summary>
    public enum ButtonLoopEnum
    {
        [EnumDisplayName(nameof(Properties.Resources.LoopEnum_None), typeof(Properties.Resources))]
        None = 0,
        [EnumDisplayName(nameof(Properties.Resources.LoopEnum_LoopOutro), typeof(Properties.Resources))]
        LoopOutro = 1,
        [EnumDisplayName(nameof(Properties.Resources.LoopEnum_LoopAll), typeof(Properties.Resources))]
        LoopAll = 2
    }

    /// <summary>
    /// Each member name matches its resource key one to one through nameof.
    /// </summary>
    public enum ButtonSecondPressAction
    {
        /// <summary>
        /// Клик по кнопке ничего не делает.
        /// </summary>
        [EnumDisplayName(nameof(Properties.Resources.BUTTON_SECOND_PRESS_ACTION_NONE), typeof(Properties.Resources))]
        BUTTON_SECOND_PRESS_ACTION_NONE = 0,
        /// <summary>
        /// При каждом клике по кнопке включённый трек перезапускается.
        /// </summary>
        [EnumDisplayName(nameof(Properties.Resources.BUTTON_SECOND_PRESS_ACTION_RESTART), typeof(Properties.Resources))]
        BUTTON_SECOND_PRESS_ACTION_RESTART = 1,
        /// <summary>
        /// По одиночному клику на кнопку трек останавливается. По двойному клику воспроизведение запускается заново.
        /// </summary>
        [EnumDisplayName(nameof(Properties.Resources.BUTTON_SECOND_PRESS_ACTION_STOP), typeof(Properties.Resources))]
        BUTTON_SECOND_PRESS_ACTION_STOP = 2
    }

    /// <summary>
    /// Flags with one bit per state, so states combine: Awaiting | Playing is 5, and None, 0, means
    /// no bit is set. Test a state with HasFlag or a mask rather than with equality.
    /// </summary>
    [Flags]
    public enum ButtonStates
    {
        None = 0,
        Awaiting = 1,
        Next = 2,
        Playing = 4
    }

    /// <summary>
    /// Sequential values without Flags, so they do not combine as bits: Drop | Over gives 3, which
    /// names no member.
    /// </summary>
    public enum ButtonTypes
    {
        Normal = 0,
        Drop = 1,
        Over = 2
    }

    /// <summary>
    /// These are constants, so they are compiled into every referencing assembly, and a change
    /// takes effect there only after that assembly is rebuilt.
    /// </summary>
    public static class ConstName
    {
        /// <summary>
        /// Namespace used by the model's DataContract attributes. Changing it makes previously
        /// serialized data no longer match these contracts.
        /// </summary>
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

    /// <summary>
    /// Automatic is 0 and so the default positioning mode.
    /// </summary>
    public enum ContentPositioningModeEnum
    {
        [EnumDisplayName(nameof(Properties.Resources.ContentPositioningModeEnum_Automatic),
            typeof(Properties.Resources))]
        Automatic,
        [EnumDisplayName(nameof(Properties.Resources.ContentPositioningModeEnum_Manual),
            typeof(Properties.Resources))]
        Manual
    }

    /// <summary>
    /// Each bit is 1 shifted left by the System.DayOfWeek number, so Sunday (0) gives 1 and
    /// Saturday (6) gives 64. Monday | Wednesday | Friday is 2 + 8 + 32 = 42, and all seven days
    /// together are 127.
    /// </summary>
    [Flags]
    [TypeConverter(typeof(EnumToDisplayNameConverter))]
    public enum DayOfWeekFlags
    {
        /// <summary>
        /// None has no display name, and IntervalInfo shows "???" for it instead of calling the
        /// converter.
        /// </summary>
        None = 0,
        [EnumDisplayName(nameof(Properties.Resources.DayOfWeekFlags_Sunday), typeof(Properties.Resources))]
        Sunday = 1,
        [EnumDisplayName(nameof(Properties.Resources.DayOfWeekFlags_Monday), typeof(Properties.Resources))]
        Monday = 2,
        [EnumDisplayName(nameof(Properties.Resources.DayOfWeekFlags_Tuesday), typeof(Properties.Resources))]
        Tuesday = 4,
        [EnumDisplayName(nameof(Properties.Resources.DayOfWeekFlags_Wednesday),
            typeof(Properties.Resources))]
        Wednesday = 8,
        [EnumDisplayName(nameof(Properties.Resources.DayOfWeekFlags_Thursday),
            typeof(Properties.Resources))]
        Thursday = 16,
        [EnumDisplayName(nameof(Properties.Resources.DayOfWeekFlags_Friday), typeof(Properties.Resources))]
        Friday = 32,
        [EnumDisplayName(nameof(Properties.Resources.DayOfWeekFlags_Saturday),
            typeof(Properties.Resources))]
        Saturday = 64
    }
}
