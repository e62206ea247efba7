/*
 * Holds the display settings shared by a group of buttons (column count, text colour, button
 * colour and text font) and shows them in the property grid under localized names and one
 * category. The parameterless constructor fills in the defaults. The copy constructor takes each
 * value from any IButtonGroupSettings, and Clone goes through that copy constructor. The protected
 * serialization constructor leaves restoration to the base class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using D3API.PropertyGrid;
using D3API.Common.Serializable;
using NetHelpers.Localized;

namespace RouterManualControl
{
  [Serializable]
  [KnownType(typeof(Color))]
  [KnownType(typeof(Font))]
  [KnownType(typeof(FontStyle))]
  [KnownType(typeof(GraphicsUnit))]
  public class ButtonGroupSettings : BaseSettings, IButtonGroupSettings, ICloneable
  {
    /// <summary>
    /// These constants feed the DefaultValue attributes. Color and Font values cannot be
    /// compile-time constants, so their real defaults live in the readonly instance fields, and the
    /// string constants only carry their names. Changing a default means changing both the field
    /// and its string.
    /// </summary>
    private const int ColumnsCountDefault           = 10;
    private const string TextColorStringDefault     = "Black";
    private const string ButtonColorStringDefault   = "Control";
    private const string TextFontStringDefault      = "DefaultFont";
    private readonly Color TextColorDefault         = Color.Black;
    private readonly Color ButtonColorDefault       = SystemColors.Control;
    private readonly Font  TextFontDefault          = SystemFonts.DefaultFont;

    #region ~tors
    public ButtonGroupSettings()
      : base()
    {
      Columns           = ColumnsCountDefault;
      TextColor         = TextColorDefault;
      TextFont          = TextFontDefault;
      ButtonColor       = ButtonColorDefault;
    }

    /// <summary>
    /// Copies the values one by one. The font object returned by the source is stored as is rather
    /// than duplicated, so the copy and the source share it.
    /// </summary>
    public ButtonGroupSettings(IButtonGroupSettings settings)
    {
      Columns           = settings.Columns;
      TextColor         = settings.TextColor;
      ButtonColor       = settings.ButtonColor;
      TextFont          = settings.TextFont;
    }

    /// <summary>
    /// Runs only the base deserialization logic. None of the defaults assigned by the parameterless
    /// constructor are applied on this path.
    /// </summary>
    protected ButtonGroupSettings(SerializationInfo info, StreamingContext context)
      : base(info, context)
    { }
    #endregion  //  ~tors

    #region ICloneable Members
    public object Clone()
    {
      return new ButtonGroupSettings(this);
    }
    #endregion  //  ICloneable Members

    #region IButtonGroupSettings

    [LocalizedDisplayName("ButtonGroup_ColumnsCount_DisplayName", "RouterManualControl")]
    [LocalizedDescription("ButtonGroup_ColumnsCount_Description", "RouterManualControl")]
    [LocalizedCategory("ButtonGroup_Category", "RouterManualControl")]
    [DefaultValue(ColumnsCountDefault)]
    public int Columns
    {
      get;
      set;
    }

    [LocalizedDisplayName("ButtonGroup_TextColor_DisplayName", "RouterManualControl")]
    [LocalizedDescription("ButtonGroup_TextColor_Description", "RouterManualControl")]
    [LocalizedCategory("ButtonGroup_Category", "RouterManualControl")]
    [DefaultValue(TextColorStringDefault)]
    public Color TextColor
    {
      get;
      set;
    }

    [LocalizedDisplayName("ButtonGroup_ButtonColor_DisplayName", "RouterManualControl")]
    [LocalizedDescription("ButtonGroup_ButtonColor_Description", "RouterManualControl")]
    [LocalizedCategory("ButtonGroup_Category", "RouterManualControl")]
    [DefaultValue(ButtonColorStringDefault)]
    public Color ButtonColor
    {
      get;
      set;
    }

    [LocalizedDisplayName("ButtonGroup_TextFont_DisplayName", "RouterManualControl")]
    [LocalizedDescription("ButtonGroup_TextFont_Description", "RouterManualControl")]
    [LocalizedCategory("ButtonGroup_Category", "RouterManualControl")]
    [DefaultValue(TextFontStringDefault)]
    public Font TextFont
    {
      get;
      set;
    }

    #endregion
  }
}
