/*
 * Describes how a single button looks and behaves: text, button and highlight colours, text font,
 * an OverrideCmnSettings flag, an ApproveAction flag and a ButtonType. Values come in by one of
 * three routes. The parameterless constructor assigns the defaults, and the copy constructor reads
 * every property from an IButtonSettings. The protected constructor defers to the base class
 * during deserialization. Clone returns a new ButtonSettings built through the copy constructor.
 * The localized attributes place every property in a single property-grid category.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using D3API.PropertyGrid;
using NetHelpers.Localized;
using D3API.Common.Serializable;
using Peakmeter.Converters;

namespace RouterManualControl
{
  [Serializable]
  [KnownType(typeof(ButtonType))]
  [KnownType(typeof(Color))]
  [KnownType(typeof(Font))]
  [KnownType(typeof(FontStyle))]
  [KnownType(typeof(GraphicsUnit))]
  public class ButtonSettings : BaseSettings, IButtonSettings, ICloneable
  {
    /// <summary>
    /// Bool and enum defaults can be real constants and go straight into DefaultValue. The colour
    /// and font defaults need readonly fields, with string constants naming them for the
    /// attributes. SystemColors.Control and SystemFonts.DefaultFont are read each time an instance
    /// is constructed.
    /// </summary>
    private const bool  OverrideCmnSettingsDefault  = false;
    private const bool  ApproveActionDefault        = false;
    private const ButtonType ButtonTypeDefault      = ButtonType.Button;
    private const string TextColorStringDefault     = "Black";
    private const string ButtonColorStringDefault   = "Control";
    private const string HighlightColorStringDefault= "Lime";
    private const string TextFontStringDefault      = "DefaultFont";
    private readonly Color TextColorDefault         = Color.Black;
    private readonly Color ButtonColorDefault       = SystemColors.Control;
    private readonly Color HighlightColorDefault    = Color.Lime;
    private readonly Font  TextFontDefault          = SystemFonts.DefaultFont;

    #region ~tors
    public ButtonSettings()
    {
      TextColor         = TextColorDefault;
      ButtonColor       = ButtonColorDefault;
      TextFont          = TextFontDefault;
      HighlightColor    = HighlightColorDefault;
      OverrideCmnSettings = OverrideCmnSettingsDefault;
      ApproveAction     = ApproveActionDefault;
      ButtonType        = ButtonTypeDefault;
    }

    /// <summary>
    /// Copies all seven properties from the source, so this list must grow with IButtonSettings. A
    /// property left out here keeps its type default (false, null or an empty Color), because this
    /// constructor does not run the parameterless one.
    /// </summary>
    public ButtonSettings(IButtonSettings settings)
    {
      TextColor         = settings.TextColor;
      ButtonColor       = settings.ButtonColor;
      TextFont          = settings.TextFont;
      HighlightColor    = settings.HighlightColor;
      OverrideCmnSettings = settings.OverrideCmnSettings;
      ApproveAction     = settings.ApproveAction;
      ButtonType        = settings.ButtonType;
    }

    /// <summary>
    /// Leaves property restoration to the base constructor. The defaults from the parameterless
    /// constructor are not assigned on this path.
    /// </summary>
    protected ButtonSettings(SerializationInfo info, StreamingContext context)
      : base(info, context)
    { }
    #endregion  //  ~tors

    #region ICloneable Members
    public object Clone()
    {
      return new ButtonSettings(this);
    }
    #endregion  //  ICloneable Members

    #region IButtonSettings Members

    [LocalizedDisplayName("ButtonSetting_TextColor_DisplayName", "RouterManualControl")]
    [LocalizedDescription("ButtonSetting_TextColor_Description", "RouterManualControl")]
    [LocalizedCategory("ButtonSetting_Category", "RouterManualControl")]
    [DefaultValue(TextColorStringDefault)]
    public Color TextColor
    {
      get;
      set;
    }

    [LocalizedDisplayName("ButtonSetting_ButtonColor_DisplayName", "RouterManualControl")]
    [LocalizedDescription("ButtonSetting_ButtonColor_Description", "RouterManualControl")]
    [LocalizedCategory("ButtonSetting_Category", "RouterManualControl")]
    [DefaultValue(ButtonColorStringDefault)]
    public Color ButtonColor
    {
      get;
      set;
    }

    [LocalizedDisplayName("ButtonSetting_HighlightColor_DisplayName", "RouterManualControl")]
    [LocalizedDescription("ButtonSetting_HighlightColor_Description", "RouterManualControl")]
    [LocalizedCategory("ButtonSetting_Category", "RouterManualControl")]
    [DefaultValue(HighlightColorStringDefault)]
    public Color HighlightColor
    {
      get;
      set;
    }

    [LocalizedDisplayName("ButtonSetting_TextFont_DisplayName", "RouterManualControl")]
    [LocalizedDescription("ButtonSetting_TextFont_Description", "RouterManualControl")]
    [LocalizedCategory("ButtonSetting_Category", "RouterManualControl")]
    [DefaultValue(TextFontStringDefault)]
    public Font TextFont
    {
      get;
      set;
    }

    /// <summary>
    /// This flag is only stored, defaulted and copied in this class; nothing here reads it.
    /// </summary>
    [LocalizedDisplayName("ButtonSetting_OverrideCmn_DisplayName", "RouterManualControl")]
    [LocalizedDescription("ButtonSetting_OverrideCmn_Description", "RouterManualControl")]
    [LocalizedCategory("ButtonSetting_Category", "RouterManualControl")]
    [DefaultValue(OverrideCmnSettingsDefault)]
    public bool OverrideCmnSettings
    {
      get;
      set;
    }

    [LocalizedDisplayName("ButtonSetting_ApproveAction_DisplayName", "RouterManualControl")]
    [LocalizedDescription("ButtonSetting_ApproveAction_Description", "RouterManualControl")]
    [LocalizedCategory("ButtonSetting_Category", "RouterManualControl")]
    [DefaultValue(ApproveActionDefault)]
    public bool ApproveAction
    {
      get;
      set;
    }
    
    /// <summary>
    /// The TypeConverter attribute makes the property grid convert ButtonType values through
    /// EnumTypeConverter.
    /// </summary>
    [LocalizedDisplayName("ButtonSetting_ButtonType_DisplayName", "RouterManualControl")]
    [LocalizedDescription("ButtonSetting_ButtonType_Description", "RouterManualControl")]
    [LocalizedCategory("ButtonSetting_Category", "RouterManualControl")]
    [DefaultValue(ButtonTypeDefault)]
    [TypeConverter(typeof(EnumTypeConverter))]
    public ButtonType ButtonType
    {
      get;
      set;
    }
    #endregion IButtonSettings Members
  }
}
