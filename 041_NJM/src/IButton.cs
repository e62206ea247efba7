/*
 * Declares the contract for one button on a layout: what it plays, how it looks and where it sits,
 * and how it behaves on air, when fading, with beats and with remote commands. Properties with
 * GroupForItem and PropertyItem attributes are each tied, through a string key and the
 * Properties.Resources type, to one of the groups that the GroupForTab attributes on the interface
 * place on the common tab. Properties without those attributes, such as the playing items, the
 * free offsets, the next-button links and the zones, carry no editor metadata here.
 * Implementations also raise change notifications through INotifyPropertyChanged and carry Id and
 * Title through INamedUnique.
 */
using System.Collections.Generic;
using CommonAttributes.PropertyEditor;
using System.ComponentModel;
using NJM.Model;

namespace NJM
{
    namespace Model
    {
        /// <summary>
        /// The nested NJM and Model blocks form the same NJM.Model namespace that EditorResNames is
        /// declared in. All eight groups declared here sit on TabCommon, and every group named by a
        /// GroupForItem below is one of them. A property given a new group key has no matching
        /// GroupForTab line unless one is added here.
        /// </summary>
        [Tab(EditorResNames.TabCommon, typeof(Properties.Resources))]
        [GroupForTab(EditorResNames.GroupCommon, typeof(Properties.Resources), EditorResNames.TabCommon)]
        [GroupForTab(EditorResNames.GroupContentAlignment, typeof(Properties.Resources), EditorResNames.TabCommon)]
        [GroupForTab(EditorResNames.GroupBackTimer, typeof(Properties.Resources), EditorResNames.TabCommon)]
        [GroupForTab(EditorResNames.GroupButtonIconSettings, typeof(Properties.Resources), EditorResNames.TabCommon)]
        [GroupForTab(EditorResNames.GroupFaderSettings, typeof(Properties.Resources), EditorResNames.TabCommon)]
        [GroupForTab(EditorResNames.GroupButtonRemoteSettings, typeof(Properties.Resources), EditorResNames.TabCommon)]
        [GroupForTab(EditorResNames.GroupButtonBeatSettings, typeof(Properties.Resources), EditorResNames.TabCommon)]
        [GroupForTab(EditorResNames.GroupPlaybackSettings, typeof(Properties.Resources), EditorResNames.TabCommon)]
        public interface IButton : INamedUnique, INotifyPropertyChanged
        {
            //###################################################################################################
            //******************************************* ОСНОВНОЕ ***************************************
            //###################################################################################################        
            /// <summary>
            /// Выполняемая элементом операция
            /// </summary>
            System.Collections.ObjectModel.ObservableCollection<PlayingItem> PlayingItems { get; set; }
            
            /// <summary>
            /// The nullable double, with IsNullable set on its PropertyItem, lets a button hold no
            /// title font size at all instead of a number.
            /// </summary>
            [GroupForItem(EditorResNames.GroupCommon)]
            [PropertyItem(nameof(Properties.Resources.FontSize), typeof(Properties.Resources), IsNullable = true)]
            double? TitleFontSize { get; set; }
            /// <summary>
            /// Длительность
            /// </summary>
            float Duration { get; set; }

            /// <summary>
            /// As a bool? this has three states, true, false and no value, unlike the plain bool
            /// properties of this interface.
            /// </summary>
            [GroupForItem(EditorResNames.GroupPlaybackSettings)]
            [PropertyItem(nameof(Properties.Resources.ButtonTimeStretch), typeof(Properties.Resources))]
            bool? TimeStretch { get; set; }

            [GroupForItem(EditorResNames.GroupCommon)]
            [PropertyItem(nameof(Properties.Resources.ButtonType), typeof(Properties.Resources))]
            ButtonTypes ButtonType { get; set; }

            /// <summary>
            /// LoopOutro and LoopAll have no editor attributes, unlike LoopEnumValue below, which
            /// is the looping setting tagged for the playback group.
            /// </summary>
            bool LoopOutro { get; set; }

            bool LoopAll { get; set; }
            //###################################################################################################
            //******************************************* SETTINGS ***************************************
            //###################################################################################################
            [GroupForItem(EditorResNames.GroupPlaybackSettings)]
            [PropertyItem(nameof(Properties.Resources.ButtonLoop), typeof(Properties.Resources))]
            ButtonLoopEnum LoopEnumValue { get; set; }

            /// <summary>
            /// Get-only in this contract, so code holding an IButton can read it but can't assign
            /// it; its value comes from the implementation.
            /// </summary>
            bool Sliderable { get; }

            /// <summary>
            /// Colours are kept as a uint and are edited through the editor registered under the
            /// NjmModuleColorEditorFactory id; IconColor below uses the same editor id.
            /// </summary>
            [GroupForItem(EditorResNames.GroupCommon)]
            [PropertyItem(nameof(Properties.Resources.ButtonBackColor), typeof(Properties.Resources), EditorId = "NjmModuleColorEditorFactory")]
            uint BackColor { get; set; }
            [GroupForItem(EditorResNames.GroupContentAlignment)]
            [PropertyItem(nameof(Properties.Resources.ContentPositioningMode), typeof(Properties.Resources))]
            ContentPositioningModeEnum ContentPositioningMode { get; set; }

            /// <summary>
            /// Положение иконки относительно заголовка (Произвольное/Авто)
            /// </summary>
            [GroupForItem(EditorResNames.GroupContentAlignment)]
            [PropertyItem(nameof(Properties.Resources.ButtonIconTitlePosition), typeof(Properties.Resources))]
            ButtonIconTitlePositionEnum IconTitlePosition { get; set; }

            // === Анкорная система выравнивания ===
            [GroupForItem(EditorResNames.GroupContentAlignment)]
            [PropertyItem(nameof(Properties.Resources.ButtonTitleHorizontalAlignment), typeof(Properties.Resources))]
            ButtonContentHorizontalAlignmentEnum TitleHorizontalAlignment { get; set; }

            [GroupForItem(EditorResNames.GroupContentAlignment)]
            [PropertyItem(nameof(Properties.Resources.ButtonIconHorizontalAlignment), typeof(Properties.Resources))]
            ButtonContentHorizontalAlignmentEnum IconHorizontalAlignment { get; set; }
               
            /// <summary>
            /// The icon gets both a horizontal and a vertical alignment, while the title has only a
            /// horizontal one in this contract, although EditorResNames also defines a
            /// ButtonTitleVerticalAlignment key.
            /// </summary>
            [GroupForItem(EditorResNames.GroupContentAlignment)]
            [PropertyItem(nameof(Properties.Resources.ButtonIconVerticalAlignment), typeof(Properties.Resources))]
            ButtonContentVerticalAlignmentEnum IconVerticalAlignment { get; set; }

            // === Произвольные смещения ===
            double TitleCustomLeftOffset { get; set; }
            double TitleCustomTopOffset { get; set; }
            double IconCustomLeftOffset { get; set; }
            double IconCustomTopOffset { get; set; }
            /// <summary>
            /// The custom offsets and the custom icon size are plain doubles with no editor
            /// attributes and no range stated here. EditorResNames still holds keys with the same
            /// names as these properties.
            /// </summary>
            double IconCustomHeight { get; set; }
            double IconCustomWidth { get; set; }


            /// <summary>
            /// Nullable, so a button can carry no user position at all; it has no editor
            /// attributes.
            /// </summary>
            int? UserButtonPosition { get; set; }

            /// <summary>
            /// Растягивает изображение под кнопку
            /// </summary>
            [GroupForItem(EditorResNames.GroupButtonIconSettings)]
            [PropertyItem(nameof(Properties.Resources.ButtonIconStretch), typeof(Properties.Resources))]
            PictStretch IconStretch { get; set; }

            /// <summary>
            /// Действие при нажатии кнопки на "В эфире"
            /// </summary>
            [GroupForItem(EditorResNames.GroupPlaybackSettings)]
            [PropertyItem(nameof(Properties.Resources.ButtonStartType), typeof(Properties.Resources))]
            StartTypeEnum StartType { get; set; }

            /// <summary>
            /// The coordinates are unsigned, so a location can't be negative, while Width and
            /// Height below are doubles.
            /// </summary>
            [GroupForItem(EditorResNames.GroupCommon)]
            [PropertyItem(nameof(Properties.Resources.ButtonLocationX), typeof(Properties.Resources))]
            uint LocationX { get; set; }

            [GroupForItem(EditorResNames.GroupCommon)]
            [PropertyItem(nameof(Properties.Resources.ButtonLocationY), typeof(Properties.Resources))]
            uint LocationY { get; set; }

            /// <summary>
            /// Ширина кнопки
            /// </summary>
            [GroupForItem(EditorResNames.GroupCommon)]
            [PropertyItem(nameof(Properties.Resources.ButtonWidth), typeof(Properties.Resources))]
            double Width { get; set; }

            /// <summary>
            /// Высота кнопки
            /// </summary>
            [GroupForItem(EditorResNames.GroupCommon)]
            [PropertyItem(nameof(Properties.Resources.ButtonHeight), typeof(Properties.Resources))]
            double Height { get; set; }

            /// <summary>
            /// default(Figures) is Rectangle, the enum's zero member, so an implementation field
            /// left unassigned describes a rectangle.
            /// </summary>
            [GroupForItem(EditorResNames.GroupCommon)]
            [PropertyItem(nameof(Properties.Resources.ButtonFigureType), typeof(Properties.Resources))]
            Figures FigureType { get; set; }

            [GroupForItem(EditorResNames.GroupCommon)]
            [PropertyItem(nameof(Properties.Resources.ButtonFigureParameter), typeof(Properties.Resources))]
            double FigureParameter { get; set; }

            /// <summary>
            /// Номер канала или установка, на котором происходит воспроизведение моментальных дорожек
            /// </summary>
            [GroupForItem(EditorResNames.GroupPlaybackSettings)]
            [PropertyItem(nameof(Properties.Resources.BeatPlayerChannel), typeof(Properties.Resources))]
            BeatPlayerChannelEnum BeatPlayerChannel { get; set; }

            /// <summary>
            /// Edited through the editor registered under the NjmModuleVectorIconsEditorFactory id,
            /// which is a different editor id from the colour properties.
            /// </summary>
            [GroupForItem(EditorResNames.GroupButtonIconSettings)]
            [PropertyItem(nameof(Properties.Resources.ButtonIconPath), typeof(Properties.Resources), EditorId = "NjmModuleVectorIconsEditorFactory")]
            string IconPath
            {
                // An auto-property signature spread over several lines; it declares the same get
                // and set pair as the one-line properties.
                get;
                set;
            }

            [GroupForItem(EditorResNames.GroupButtonIconSettings)]
            [PropertyItem(nameof(Properties.Resources.IconColor), typeof(Properties.Resources), EditorId = "NjmModuleColorEditorFactory")]
            uint IconColor { get; set; }
            
            /// <summary>
            /// A plain List, unlike the ObservableCollection used for PlayingItems, so adding or
            /// removing links raises no collection-changed events; only assigning a new list can be
            /// announced as a property change.
            /// </summary>
            System.Collections.Generic.List<ButtonLink> NextButtons { get; set; } // Список ВСЕХ кнопок, которые можно запустить следом за текущей

            /// <summary>
            /// Both zones are get-only, so callers change the settings inside these objects rather
            /// than replacing them through IButton.
            /// </summary>
            CommonZoneSettings ZoneIcon { get; }
            CommonZoneSettings ZoneText { get; }


            //###################################################################################################
            //******************************************* SETTINGS ***************************************
            //###################################################################################################

            //###  Back Timer ###
            [GroupForItem(EditorResNames.GroupBackTimer)]
            [PropertyItem(EditorResNames.BackTimerEnabled, typeof(Properties.Resources), Order =100)]
            bool BackTimerEnabled { get; set; }
            /// <summary>
            /// The back timer fields take Order 100 to 103, and PrerollMode takes 104. Their keys
            /// are EditorResNames constants instead of nameof of a resource. Each of those
            /// constants equals its own name, so BackTimerMaxValue yields the string
            /// "BackTimerMaxValue" either way.
            /// </summary>
            [GroupForItem(EditorResNames.GroupBackTimer)]
            [PropertyItem(EditorResNames.BackTimerMaxValue, typeof(Properties.Resources), Order = 101)]
            float BackTimerMaxValue { get; set; }
            [GroupForItem(EditorResNames.GroupBackTimer)]
            [PropertyItem(EditorResNames.BackTimerLastSeconds, typeof(Properties.Resources), Order = 102)]
            float BackTimerLastSeconds { get; set; }
            [GroupForItem(EditorResNames.GroupBackTimer)]
            [PropertyItem(EditorResNames.BackTimerFontSize, typeof(Properties.Resources), Order = 103)]
            float BackTimerFontSize { get; set; }

            /// <summary>
            /// Выполнять преролл перед воспроизведением (кнопочного элемента)
            /// </summary>
            [GroupForItem(EditorResNames.GroupPlaybackSettings)]
            [PropertyItem(EditorResNames.PrerollMode, typeof(Properties.Resources), Order = 104)]
            PrerollModes PrerollMode { get; set; }

            //###  Дистанционные команды ###
            [GroupForItem(EditorResNames.GroupButtonRemoteSettings)]
            [PropertyItem(nameof(Properties.Resources.IndId), typeof(Properties.Resources), Order = 250)]
            string IndId { get; set; }
            /// <summary>
            /// The remote fields use Order 250 to 252. This places them after the fader fields (220
            /// to 222) and before the beat fields (260 to 261).
            /// </summary>
            [GroupForItem(EditorResNames.GroupButtonRemoteSettings)]
            [PropertyItem(nameof(Properties.Resources.CmdId), typeof(Properties.Resources), Order = 251)]
            uint CmdId { get; set; }
            [GroupForItem(EditorResNames.GroupButtonRemoteSettings)]
            [PropertyItem(nameof(Properties.Resources.ByStop), typeof(Properties.Resources), Order = 252)]
            IndicatorFireEnum ByStop { get; set; }

            //### Fader settings ###
            /// <summary>
            /// Величина, в миллисекундах, затухания при остановке кнопки
            /// </summary>
            [GroupForItem(EditorResNames.GroupFaderSettings)]
            [PropertyItem(nameof(Properties.Resources.FadeOutMs), typeof(Properties.Resources), Order = 220, IsNullable = true)]
            uint? FadeOutMs { get; set; }
            /// <summary>
            /// Величина, в миллисекундах, затухания при запуске кнопки
            /// </summary>
            [GroupForItem(EditorResNames.GroupFaderSettings)]
            [PropertyItem(nameof(Properties.Resources.FadeOutNextMs), typeof(Properties.Resources), Order = 221, IsNullable = true)]
            uint? FadeOutNextMs { get; set; }
            /// <summary>
            /// Неопределённое число, которое задаёт величину усиления в децибелах и длительность при переходе с этой кнопки. Всегда целое, первое число - величина, число после тире - длительность
            /// </summary>
            [GroupForItem(EditorResNames.GroupFaderSettings)]
            [PropertyItem(nameof(Properties.Resources.BalanceDbSec), typeof(Properties.Resources), Order = 222, IsNullable = true)]
            uint? BalanceDbSec { get; set; }

            //### Биение настройки ###
            [GroupForItem(EditorResNames.GroupButtonBeatSettings)]
            [PropertyItem(nameof(Properties.Resources.ButtonBpm), typeof(Properties.Resources), Order = 260)]
            uint Bpm { get; set; }
            /// <summary>
            /// The beat settings close the ordered list with 261. Properties that set no Order keep
            /// whatever the PropertyItem attribute defaults to.
            /// </summary>
            [GroupForItem(EditorResNames.GroupButtonBeatSettings)]
            [PropertyItem(nameof(Properties.Resources.ButtonAllowedBeats), typeof(Properties.Resources), Order = 261)]
            AllowedBeatsEnum AllowedBeats { get; set; }
        }
    }
}
