/*
 * Describes one page of buttons as a settings contract: its buttons and schedule, grid size,
 * button look, content alignment, background, fader timings and mode flags. It extends
 * INamedUnique and INotifyPropertyChanged. Attributes on the interface and on its members feed a
 * property editor with one tab, six groups, per-member resource keys, editor factories and
 * ordering.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CommonAttributes.PropertyEditor;
using NJM.Properties;

namespace NJM.Model
{
    /// <summary>
    /// Every group named by a GroupForItem below is declared here under TabCommon, so a new group
    /// must be added here as well.
    /// </summary>
    [Tab("TabCommon", typeof(Resources))]
    [GroupForTab("GroupCommon", typeof(Resources), "TabCommon")]
    [GroupForTab("GroupTitleFontSettings", typeof(Resources), "TabCommon")]
    [GroupForTab("GroupContentAlignment", typeof(Resources), "TabCommon")]
    [GroupForTab("GroupCounterFontSettings", typeof(Resources), "TabCommon")]
    [GroupForTab("GroupFaderSettings", typeof(Resources), "TabCommon")]
    [GroupForTab("GroupPlaybackSettings", typeof(Resources), "TabCommon")]
    public interface IPage: INamedUnique, INotifyPropertyChanged
    {
        /// <summary>
        /// Buttons and ActivitySchedule have no editor attributes, and the collection has a setter,
        /// so it can be replaced whole.
        /// </summary>
        IEnumerable<IButton> Buttons { get; set; }
        IActivitySchedule ActivitySchedule { get; set; }

        //Общие
        [GroupForItem("GroupCommon"), PropertyItem("PageReadyForAir", typeof(Resources))]
        bool ReadyForAir { get; set; }
        /// <summary>
        /// The only member placed in the playback group.
        /// </summary>
        [GroupForItem("GroupPlaybackSettings"), PropertyItem("BeatPlayerChannel", typeof(Resources))]
        BeatPlayerChannelEnum BeatPlayerChannel { get; set; }
        /// <summary>
        /// Width and height are unsigned, so negative sizes cannot be stored, though zero still
        /// can; the resource keys PageWidth and PageHeight differ from the member names.
        /// </summary>
        [GroupForItem("GroupCommon"), PropertyItem("PageWidth", typeof(Resources))]
        uint GridWidth { get; set; }
        [GroupForItem("GroupCommon"), PropertyItem("PageHeight", typeof(Resources))]
        uint GridHeight { get; set; }
        [GroupForItem("GroupCommon"), PropertyItem("TimeStretch", typeof(Resources))]
        bool TimeStretch { get; set; }
        /// <summary>
        /// Colors are held as uint and edited through the color editor factory named by EditorId,
        /// which BackgroundColor uses too.
        /// </summary>
        [GroupForItem("GroupCommon"), PropertyItem("PageButtonsBackground", typeof(Resources), EditorId = "NjmModuleColorEditorFactory")]
        uint ButtonBackColor { get; set; }
        [GroupForItem("GroupCommon"), PropertyItem("PageButtonsForeground", typeof(Resources), EditorId = "NjmModuleColorEditorFactory")]
        uint ButtonTextColor { get; set; }

        /// <summary>
        /// Both fonts use ExtractProperties instead of PropertyItem, each in its own group with its
        /// own postfix resource key, so the two FontInfo values stay apart.
        /// </summary>
        [GroupForItem("GroupTitleFontSettings"), ExtractProperties("Postfix_Buttons", typeof(Resources), UsageContextEnum.Common)]
        FontInfo ButtonTextFont { get; set; }

        [GroupForItem("GroupCounterFontSettings"), ExtractProperties("Postfix_Counter", typeof(Resources), UsageContextEnum.Common)]
        FontInfo ButtonCounterFont { get; set; }

        /// <summary>
        /// The 3D flags, the margins below, BackgroundGradient and TmStamp have no editor
        /// attributes.
        /// </summary>
        bool Buttons3d { get; set; }
        int Buttons3dDepth { get; set; }
        [GroupForItem("GroupCommon"), PropertyItem("PageCornerRoundness", typeof(Resources))]
        int ButtonsCornerRound { get; set; }

        //ПОзиция контента на кнопках
        [GroupForItem("GroupContentAlignment"), PropertyItem("PageButtonIconTitlePosition", typeof(Resources))]
        PageButtonIconTitlePositionEnum IconTitlePosition { get; set; }
        [GroupForItem("GroupContentAlignment"), PropertyItem("PageButtonTitleHorizontalAlignment", typeof(Resources))]
        PageButtonContentHorizontalAlignmentEnum TitleHorizontalAlignment { get; set; }
        [GroupForItem("GroupContentAlignment"), PropertyItem("PageButtonIconHorizontalAlignment", typeof(Resources))]
        PageButtonContentHorizontalAlignmentEnum IconHorizontalAlignment { get; set; }
        [GroupForItem("GroupContentAlignment"), PropertyItem("PageButtonIconVerticalAlignment", typeof(Resources))]
        PageButtonContentVerticalAlignmentEnum IconVerticalAlignment { get; set; }
        int MarginTop { get; set; }
        int MarginLeft { get; set; }
        int MarginBottom { get; set; }
        int MarginRight { get; set; }

        //Фоновая картинка/цвет
        object BackgroundGradient { get; set; }
        /// <summary>
        /// The image is stored as a string and edited through a separate background editor factory.
        /// </summary>
        [GroupForItem("GroupCommon"), PropertyItem("PageBackgroundImage", typeof(Resources), EditorId = "NjmModuleBackgroundEditorFactory")]
        string BackgroundImage { get; set; }
        [GroupForItem("GroupCommon"), PropertyItem("PageBackgroundColor", typeof(Resources), EditorId = "NjmModuleColorEditorFactory")]
        uint BackgroundColor { get; set; }
        [GroupForItem("GroupCommon"), PropertyItem("PageBackgroundStretch", typeof(Resources))]
        PictStretch BackgroundStretch { get; set; }
        byte[] TmStamp { get; set; }

        //FaderPanel
        [GroupForItem("GroupFaderSettings"), PropertyItem("FadeOutMs", typeof(Resources), Order = 220, IsNullable = true)]
        uint? FadeOutMs { get; set; }
        /// <summary>
        /// Like FadeOutMs above, this and BalanceDbSec are nullable uint with IsNullable set, and
        /// Order 220, 221 and 222 keep the three in that sequence.
        /// </summary>
        [GroupForItem("GroupFaderSettings"), PropertyItem("FadeOutNextMs", typeof(Resources), Order = 221, IsNullable = true)]
        uint? FadeOutNextMs { get; set; }
        [GroupForItem("GroupFaderSettings"), PropertyItem("BalanceDbSec", typeof(Resources), Order = 222, IsNullable = true)]
        uint? BalanceDbSec { get; set; }

        /// <summary>
        /// MasterId is nullable, so a page may hold no value here, and neither it nor
        /// IndependentMode has editor attributes.
        /// </summary>
        int? MasterId { get; set; }
        bool IndependentMode { get; set; }

    }
}
