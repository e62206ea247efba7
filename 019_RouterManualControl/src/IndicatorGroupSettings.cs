/*
 * Holds text colour and font for a group of indicators and shows them in the property grid under
 * localized names. The parameterless constructor applies the defaults. The copy constructor and
 * Clone copy both values from another IndicatorGroupSettings. The protected constructor lets the
 * base class restore the object during deserialization.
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
  public class IndicatorGroupSettings : BaseSettings, IIndicatorGroupSettings, ICloneable
  {
    private const string TextColorStringDefault = "Black";
    private const string TextFontStringDefault = "DefaultFont";
    /// <summary>
    /// Field initializers run for every constructor, so each instance builds its own bold copy of
    /// SystemFonts.DefaultFont. This happens even when the constructor then overwrites TextFont.
    /// </summary>
    private Color TextColorDefault = Color.Black;
    private Font TextFontDefault = new Font(SystemFonts.DefaultFont, FontStyle.Bold);

    #region ~tors

    public IndicatorGroupSettings()
    {
      TextColor = TextColorDefault;
      TextFont = TextFontDefault;
    }

    /// <summary>
    /// Takes the concrete class rather than an interface. The font object is shared with the
    /// source, not duplicated.
    /// </summary>
    public IndicatorGroupSettings(IndicatorGroupSettings settings)
    {
      TextColor = settings.TextColor;
      TextFont = settings.TextFont;
    }

    protected IndicatorGroupSettings(SerializationInfo info, StreamingContext context)
      : base(info, context)
    { }

    #endregion  //  ~tors

    #region ICloneable Members
    public object Clone()
    {
      return new IndicatorGroupSettings(this);
    }
    #endregion  //  ICloneable Members

    #region IIndicatorGroupSettings Members

    [LocalizedDisplayName("IndicatorGroup_TextColor_DisplayName", "RouterManualControl")]
    [LocalizedDescription("IndicatorGroup_TextColor_Description", "RouterManualControl")]
    [LocalizedCategory("IndicatorGroup_Category", "RouterManualControl")]
    [DefaultValue(TextColorStringDefault)]
    public Color TextColor
    {
      get;
      set;
    }

    [LocalizedDisplayName("IndicatorGroup_TextFont_DisplayName", "RouterManualControl")]
    [LocalizedDescription("IndicatorGroup_TextFont_Description", "RouterManualControl")]
    [LocalizedCategory("IndicatorGroup_Category", "RouterManualControl")]
    [DefaultValue(TextFontStringDefault)]
    public Font TextFont
    {
      get;
      set;
    }
    #endregion IIndicatorGroupSettings Members
  }
}
