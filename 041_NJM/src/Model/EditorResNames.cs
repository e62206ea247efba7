/*
 * Holds the string keys that tie editor attributes to resources, together with several small model
 * enums and the interfaces for the layout manager, named items, layouts and activity schedules.
 * Most keys are written as nameof of the constant itself, so each value equals its identifier.
 * That is why IButton's attributes can use either the constant or nameof of a Resources entry with
 * the same name. The enums attach a display-name resource to each member through EnumDisplayName.
 * IManager is the interface through which players, layouts, groups and phonogram buttons are
 * listed, loaded, changed and deleted.
 */
using System;
using System.Collections.Generic;
using NetHelpers;
using NJM.Properties; // Используем пространство имен ваших локализованных ресурсов

namespace NJM.Model
{
    /// <summary>
    /// The keys are const strings, so the compiler copies their values into every assembly that
    /// uses them; a changed value reaches those assemblies only after they are rebuilt.
    /// </summary>
    public static class EditorResNames
    {
        #region Tabs and Groups
        /// <summary>
        /// nameof(TabCommon) yields "TabCommon", so renaming a constant also changes its string
        /// value, and it then no longer equals strings spelled the old way elsewhere.
        /// </summary>
        public const string TabCommon = nameof(TabCommon);
        public const string GroupCommon = nameof(GroupCommon);
        public const string GroupContentAlignment = nameof(GroupContentAlignment);
        public const string GroupBackTimer = nameof(GroupBackTimer);

        /// <summary>
        /// The title-font and counter-font groups are not among the groups that IButton declares on
        /// its tab.
        /// </summary>
        public const string GroupTitleFontSettings = nameof(GroupTitleFontSettings);
        public const string GroupCounterFontSettings = nameof(GroupCounterFontSettings);
        public const string GroupButtonIconSettings = nameof(GroupButtonIconSettings);
        public const string GroupButtonRemoteSettings = nameof(GroupButtonRemoteSettings);
        public const string GroupButtonBeatSettings = nameof(GroupButtonBeatSettings);
        public const string GroupPlaybackSettings = nameof(GroupPlaybackSettings);
        public const string GroupFaderSettings = nameof(GroupFaderSettings);
        #endregion

        public const string Name = nameof(Name); // Название

        #region Page-related
        /// <summary>
        /// TimeStretch is the page-level key; IButton's time-stretch property uses
        /// ButtonTimeStretch from the button section instead.
        /// </summary>
        public const string TimeStretch = nameof(TimeStretch); // Растягивать по времени
        public const string PageBackgroundColor = nameof(PageBackgroundColor); // Цвет подложки страницы
        public const string PageBackgroundImage = nameof(PageBackgroundImage); // Фоновое изображение
        public const string PageBackgroundStretch = nameof(PageBackgroundStretch); // Растягивать фоновое изображение (Нет/Смешанно/С кропом/С добавлением полос)
        public const string PageCurrentEffect = nameof(PageCurrentEffect); // Аниматор
        public const string PageButtonsBackground = nameof(PageButtonsBackground); // Аниматор всех кнопок
        public const string PageButtonsForeground = nameof(PageButtonsForeground); // Аниматор всех кнопок
        public const string PageWidth = nameof(PageWidth); // Ширина страницы
        public const string PageHeight = nameof(PageHeight); // Высота страницы
        public const string PageCornerRoundness = nameof(PageCornerRoundness); // Закругление угорв страницы
        public const string PageReadyForAir = nameof(PageReadyForAir); // Можно в эфир
        #endregion

        #region Button-related
        /// <summary>
        /// Several of these button keys have the same names as the Resources entries that IButton
        /// passes through nameof, so the constant and the nameof give the same string; ButtonLoop,
        /// for example, is "ButtonLoop" both ways.
        /// </summary>
        public const string ButtonTimeStretch = nameof(ButtonTimeStretch); // Растягивать под фоновую дорожку
        public const string ButtonType = nameof(ButtonType); // Тип кнопки
        public const string ButtonLoop = nameof(ButtonLoop);
        public const string ButtonLoopOutro = nameof(ButtonLoopOutro);
        public const string ButtonBackColor = nameof(ButtonBackColor); // Цвет фона кнопки
        public const string ButtonLocationX = nameof(ButtonLocationX); // Расположение кнопки Х
        public const string ButtonLocationY = nameof(ButtonLocationY); // Расположение кнопки Y
        public const string ButtonWidth = nameof(ButtonWidth); // Ширина
        public const string ButtonHeight = nameof(ButtonHeight); // Высота
        public const string ButtonFigureType = nameof(ButtonFigureType); // Фигура кнопки
        public const string ButtonFigureParameter = nameof(ButtonFigureParameter); // Параметр фигуры кнопки
        public const string ButtonIconPath = nameof(ButtonIconPath); // путь до иконки
        public const string IconColor = nameof(IconColor); // цвет иконки
        public const string BeatPlayerChannel = nameof(BeatPlayerChannel); // Канал для бит-плеера
        public const string ButtonHorizontalTextAlignment = nameof(ButtonHorizontalTextAlignment); // Горизонтальное положение текста на кнопке
        public const string ButtonVerticalTextAlignment = nameof(ButtonVerticalTextAlignment); // Вертикальное положение текста на кнопке
        public const string ButtonIconStretch = nameof(ButtonIconStretch); // Растягивать иконку
        public const string ButtonStartType = nameof(ButtonStartType); // Действие при нажатии кнопки на эфире

        public const string ButtonBpm = nameof(ButtonBpm); // Пульс
        public const string ButtonAllowedBeats = nameof(ButtonAllowedBeats); // Допустимые диапазоны биения
        #endregion

        #region Zone-related
        /// <summary>
        /// The zone keys are plain nameof values, so ZoneWidthRelative, for example, is the string
        /// "ZoneWidthRelative".
        /// </summary>
        public const string ZoneSettings = nameof(ZoneSettings);
        public const string ZoneLocationX = nameof(ZoneLocationX);
        public const string ZoneLocationY = nameof(ZoneLocationY);
        public const string ZoneWidthRelative = nameof(ZoneWidthRelative);
        public const string ZoneHeightRelative = nameof(ZoneHeightRelative);
        #endregion

        #region Zone-text-related
        /// <summary>
        /// This is a literal, not nameof, so its value "ZoneText" differs from the identifier and a
        /// rename leaves it unchanged. Appended to "FontSize" it gives "FontSizeZoneText".
        /// </summary>
        public const string ZoneText_Postfix = "ZoneText"; // SomePropertyName + Postfix = "NamePropertyNameZoneText" - в большинстве случаев достаточно, но НЕ в этом
        #endregion

        #region Zone-icon-related
        /// <summary>
        /// Also a literal with a value shorter than its name: "FontSize" plus this postfix gives
        /// "FontSizeZoneIcon".
        /// </summary>
        public const string ZoneIcon_Postfix = "ZoneIcon"; // SomePropertyName + Postfix = "NamePropertyNameZoneIcon"
        #endregion

        #region GroupForItem support для редактора: Текст и Иконка
        /// <summary>
        /// The group keys for the text zone and the icon zone follow the nameof pattern, unlike the
        /// two postfixes above.
        /// </summary>
        public const string ZoneTextGroup = nameof(ZoneTextGroup);
        public const string ZoneIconGroup = nameof(ZoneIconGroup);
        #endregion

        #region Content Positioning

        /// <summary>
        /// This equals the name of IButton's ContentPositioningMode property and the string that
        /// nameof(Properties.Resources.ContentPositioningMode) yields in its attribute.
        /// </summary>
        public const string ContentPositioningMode = nameof(ContentPositioningMode); // Режим позиционирования (AnchorBased / Custom)

        /// <summary>
        /// The Button-prefixed content keys are separate from the older
        /// ButtonHorizontalTextAlignment and ButtonVerticalTextAlignment keys in the button
        /// section.
        /// </summary>
        public const string ButtonIconTitlePosition = nameof(ButtonIconTitlePosition); 
        public const string ButtonTitleHorizontalAlignment = nameof(ButtonTitleHorizontalAlignment);
        public const string ButtonTitleVerticalAlignment = nameof(ButtonTitleVerticalAlignment);
        public const string ButtonIconHorizontalAlignment = nameof(ButtonIconHorizontalAlignment);
        public const string ButtonIconVerticalAlignment = nameof(ButtonIconVerticalAlignment);

        /// <summary>
        /// Keys for the free offsets, even though IButton's offset properties carry no PropertyItem
        /// attribute that would use them.
        /// </summary>
        public const string TitleCustomLeftOffset = nameof(TitleCustomLeftOffset); 
        public const string TitleCustomTopOffset = nameof(TitleCustomTopOffset);  
        public const string IconCustomLeftOffset = nameof(IconCustomLeftOffset);  
        public const string IconCustomTopOffset = nameof(IconCustomTopOffset);

        public const string IconCustomHeight = nameof(IconCustomHeight);
        public const string IconCustomWidth = nameof(IconCustomWidth);
        #endregion // Content Positioning

        #region Content Positioning - Page Level Defaults

        /// <summary>
        /// The page-level defaults repeat the five button-level content keys with a Page prefix, so
        /// each value is the button key's value preceded by "Page".
        /// </summary>
        public const string PageButtonIconTitlePosition = nameof(PageButtonIconTitlePosition);
        public const string PageButtonTitleHorizontalAlignment = nameof(PageButtonTitleHorizontalAlignment);
        public const string PageButtonTitleVerticalAlignment = nameof(PageButtonTitleVerticalAlignment);
        public const string PageButtonIconHorizontalAlignment = nameof(PageButtonIconHorizontalAlignment);
        public const string PageButtonIconVerticalAlignment = nameof(PageButtonIconVerticalAlignment);
        #endregion // Content Positioning - Page Level Defaults

        #region Text - related
        /// <summary>
        /// nameof(Properties.Resources.FontSize) in IButton yields the same "FontSize" string as
        /// this constant.
        /// </summary>
        public const string FontFamily = nameof(FontFamily);
        public const string FontSize = nameof(FontSize);
        public const string FontBold = nameof(FontBold);
        public const string FontItalic = nameof(FontItalic);
        /// <summary>
        /// A literal that happens to equal its identifier, so it reads the same as nameof would,
        /// but a rename won't change it.
        /// </summary>
        public const string Postfix_Buttons = "Postfix_Buttons"; // Постфикс для ресурса кнопочных настроек (Единственное - заголовок страницы не имеет цифровых кнопок, поэтому приходится делать так)
        public const string Postfix_Counter = "Postfix_Counter"; // Постфикс для ресурса настроек счетчика
        #endregion

        #region Back timer settings
        /// <summary>
        /// IButton passes these five constants straight into PropertyItem as resource keys, with
        /// Order 100 to 104.
        /// </summary>
        public const string BackTimerEnabled = nameof(BackTimerEnabled);
        public const string BackTimerMaxValue = nameof(BackTimerMaxValue);
        public const string BackTimerLastSeconds = nameof(BackTimerLastSeconds);
        public const string BackTimerFontSize = nameof(BackTimerFontSize);
        public const string PrerollMode = nameof(PrerollMode);
        #endregion
        #region MainWindow
        /// <summary>
        /// The tab keys are literals with a "_ResName" suffix, so PropsTabButtons holds
        /// "PropsTabButtons_ResName" and does not equal its identifier, unlike the nameof keys.
        /// </summary>
        public const string PropsTabButtons = "PropsTabButtons_ResName";
        public const string PropsTabUserButtons = "PropsTabUserButtons_ResName";
        public const string PropsTabFader = "PropsTabFader_ResName";
        public const string PropsTabCommon = "PropsTabCommon_ResName";
        public const string PropsTabPlayback = "PropsTabPlayback_ResName";


        /// <summary>
        /// The group keys here are literals without that suffix, each equal to its identifier.
        /// </summary>
        public const string PropsGroupCommon = "PropsGroupCommon";
        public const string PropsGroupUserButtons = "PropsGroupUserButtons";
        public const string PropsGroupFader = "PropsGroupFader";

        public const string PropsGroupCommonForCommon = "PropsGroupCommonForCommon";
        public const string PropsGroupIcons = "PropsGroupIcons";
        public const string PropsGroupCommonForPlayback = "PropsGroupCommonForPlayback";
        public const string PropsGroupHeader = "PropsGroupHeader";
        /// <summary>
        /// From here on the keys go back to nameof, so each value again equals its identifier.
        /// </summary>
        public const string SjmFaderPos = nameof(SjmFaderPos);
        public const string BalanceDbSec = nameof(BalanceDbSec);
        public const string ButtonSecondPressAction = nameof(ButtonSecondPressAction);
        public const string StartNextAutoBtn = nameof(StartNextAutoBtn);
        public const string SendRemoteCommndsOffAir = nameof(SendRemoteCommndsOffAir);
        public const string FadeOutNextMs = nameof(FadeOutNextMs);
        public const string FadeOutMs = nameof(FadeOutMs);
        public const string ShowIconFader = nameof(ShowIconFader);
        public const string ShowIconTs = nameof(ShowIconTs);
        public const string ShowIconLoop = nameof(ShowIconLoop);
        public const string ShowIconDrop = nameof(ShowIconDrop);
        public const string ShowIconOver = nameof(ShowIconOver);
        public const string ShowIconNoaudio = nameof(ShowIconNoaudio);
        public const string ShowIconHavePrev = nameof(ShowIconHavePrev);
        public const string ShowIconHaveNext = nameof(ShowIconHaveNext);

        /// <summary>
        /// These match IButton's IndId, CmdId and ByStop remote properties, whose attributes use
        /// nameof of the same-named Resources entries.
        /// </summary>
        public const string IndId = nameof(IndId);
        public const string CmdId = nameof(CmdId);
        public const string ByStop = nameof(ByStop);

        public const string ManualOnAirSwitch = nameof(ManualOnAirSwitch);
        public const string OnAirDefaultState = nameof(OnAirDefaultState);
        public const string ShowPflButtonMode = nameof(ShowPflButtonMode);
        public const string ShowChannelStopButtonsMode = nameof(ShowChannelStopButtonsMode);
        #endregion MainWindow
    }

    /// <summary>
    /// Перечисление доступных кнопочных рисунков
    /// </summary>
    public enum Figures
    {
        /// <summary>
        /// The values are implicit, Rectangle = 0 through Circle = 9. Inserting or reordering a
        /// member shifts the number of every later one. Each member's attribute names its
        /// display-name entry in Resources.
        /// </summary>
        [EnumDisplayName(nameof(Resources.Figures_Rectangle), typeof(Resources))] Rectangle,
        [EnumDisplayName(nameof(Resources.Figures_TrapeciaLeft), typeof(Resources))] TrapeciaLeft,
        [EnumDisplayName(nameof(Resources.Figures_TrapeciaRight), typeof(Resources))] TrapeciaRight,
        [EnumDisplayName(nameof(Resources.Figures_ArrowLeft), typeof(Resources))] ArrowLeft,
        [EnumDisplayName(nameof(Resources.Figures_ArrowRight), typeof(Resources))] ArrowRight,
        [EnumDisplayName(nameof(Resources.Figures_ArrowTop), typeof(Resources))] ArrowTop,
        [EnumDisplayName(nameof(Resources.Figures_ArrowBottom), typeof(Resources))] ArrowBottom,
        [EnumDisplayName(nameof(Resources.Figures_TriangleRight), typeof(Resources))] TriangleRight,
        [EnumDisplayName(nameof(Resources.Figures_TriangleLeft), typeof(Resources))] TriangleLeft,
        [EnumDisplayName(nameof(Resources.Figures_Circle), typeof(Resources))] Circle
    }
    /// <summary>
    /// Используемые для уровня подложки стэйты
    /// </summary>
    public enum GainLevels
    {
        /// <summary>
        /// Implicit values High = 0, Medium = 1 and Low = 2, so default(GainLevels) is High. Unlike
        /// the other enums here, these members carry no display-name attributes.
        /// </summary>
        High,
        Medium,
        Low
    }

    public interface IManager
    {
        IEnumerable<INamedUnique> AvailablePlayers { get; }
        IPlayer GetPlayer(INamedUnique player_info);
        /// <summary>
        /// Сохраняет текущую раскладку в источник данных
        /// </summary>
        string SaveLayout(ILayout layout);
        /// <summary>
        /// Загружает список групп кнопок
        /// </summary>
        IEnumerable<GroupInfo> GetGroups();
        INamedUnique SelectMdbItem();
        IEnumerable<GroupInfo> ChangeGroups(IEnumerable<GroupInfo> groups);
        void DeleteGroups(IEnumerable<string> groups);
        string GetLayoutsChangeStamp();
        /// <summary>
        /// uids defaults to null, so callers may omit it; what a null array selects is up to the
        /// implementation.
        /// </summary>
        IEnumerable<ILayoutInfo> GetLayouts(string[] uids = null);
        IEnumerable<ILayoutInfo> GetUserButtonLayouts();
        IEnumerable<ILayoutInfo> ChangeLayouts(IEnumerable<ILayoutInfo> layouts);
        void DeleteLayouts(IEnumerable<string> layouts);
        /// <summary>
        /// Загружает раскладку из источника данных
        /// </summary>
        ILayout LoadLayout(string id);
        /// <summary>
        /// The phonogram and sync methods take a button and return an IButton or a bool. The edit
        /// and sync methods also take a string id as a second argument.
        /// </summary>
        IButton AddPhonogram(IButton btn);
        IButton EditPhonogram(IButton btn, string edit_ph_id);
        IButton SyncButtonFromDb(IButton btn, string selected_ph_id);
        bool SyncButtonToDb(IButton btn, string selected_ph_id);
        bool IsDbConnected();

        long GetLastModificationTime(string layout_id);
        string[] GetAvailableDevices();
        string[] GetAvailableRemoteDevices();
        bool IsInitialized();
        bool CanSendEvents { get; set; }
    }

    /// <summary>
    /// Both members are marked with DataMemberAttribute from System.Runtime.Serialization.
    /// </summary>
    public interface INamedUnique
    {
        [System.Runtime.Serialization.DataMemberAttribute]
        string Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        string Title { get; set; }
    }

    /// <summary>
    /// ILayoutInfo already extends INamedUnique, so listing it again adds no members. The pages are
    /// a plain List, which raises no collection-changed events.
    /// </summary>
    public interface ILayout : ILayoutInfo, INamedUnique, System.ComponentModel.INotifyPropertyChanged
    {
        List<IPage> Pages { get; set; }
    }

    public interface ILayoutInfo : INamedUnique
    {
        bool ReadyForAir { get; set; }
        IEnumerable<string> LayoutGroups { get; set; }
        byte[] TmStamp { get; set; }
        bool Master { get; set; }
        int Type { get; set; }
    }

    /// <summary>
    /// Uses the same TabCommon key and resource type as IButton's Tab attribute.
    /// </summary>
    [CommonAttributes.PropertyEditor.Tab(EditorResNames.TabCommon, typeof(Properties.Resources))]
    public interface IActivitySchedule : global::System.ComponentModel.INotifyPropertyChanged
    {
        System.Collections.ObjectModel.ObservableCollection<NJM.Model.PageActivityInterval> Intervals { get; set; }
    }

    /// <summary>
    /// Горизонтальное выравнивание
    /// </summary>
    public enum HorizontalAlignmentEnum
    {
        /// <summary>
        /// The values are implicit, Left = 0 through Stretch = 3, so
        /// default(HorizontalAlignmentEnum) is Left; each member names its display-name entry in
        /// Resources.
        /// </summary>
        [EnumDisplayName(nameof(Resources.HorizontalAlignmentEnum_Left), typeof(Resources))]
        Left,

        [EnumDisplayName(nameof(Resources.HorizontalAlignmentEnum_Center), typeof(Resources))]
        Center,

        [EnumDisplayName(nameof(Resources.HorizontalAlignmentEnum_Right), typeof(Resources))]
        Right,

        [EnumDisplayName(nameof(Resources.HorizontalAlignmentEnum_Stretch), typeof(Resources))]
        Stretch

    }
}
