/*
 * Holds per-indicator text colour, text font and an OverrideCmnSettings flag, shown in the
 * property grid under localized names. Its TextColor and TextFont members satisfy both
 * IIndicatorSettings and IIndicatorGroupSettings, so one instance can be used wherever either is
 * expected. Defaults come from the parameterless constructor. Copies come from the
 * IIndicatorSettings constructor that Clone uses, and deserialized state comes from the base
 * class.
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
  public class IndicatorSettings : BaseSettings, IIndicatorSettings, IIndicatorGroupSettings, ICloneable
  {
    private const bool OverrideCmnSettingsDefault = false;
    private const string TextColorStringDefault = "Black";
    private const string TextFontStringDefault = "DefaultFont";
    /// <summary>
    /// Color and Font cannot be constants, so these fields hold the real defaults while the string
    /// constants name them for DefaultValue. The bold font is created anew for every instance,
    /// whichever constructor runs.
    /// </summary>
    private Color TextColorDefault = Color.Black;
    private Font TextFontDefault = new Font(SystemFonts.DefaultFont, FontStyle.Bold);

    #region ~tors
    public IndicatorSettings()
    {
      TextColor = TextColorDefault;
      TextFont = TextFontDefault;
      OverrideCmnSettings = OverrideCmnSettingsDefault;
    }

    /// <summary>
    /// Copies the three values from any IIndicatorSettings. The font reference is stored as the
    /// source returns it.
    /// </summary>
    public IndicatorSettings(IIndicatorSettings settings)
    {
      TextColor = settings.TextColor;
      TextFont = settings.TextFont;
      OverrideCmnSettings = settings.OverrideCmnSettings;
    }

    /// <summary>
    /// Runs only the base deserialization logic. OverrideCmnSettings and the colour and font
    /// defaults are not assigned here.
    /// </summary>
    protected IndicatorSettings(SerializationInfo info, StreamingContext context)
      : base(info, context)
    { }
    #endregion  //  ~tors

    #region ICloneable Members
    public object Clone()
    {
      return new IndicatorSettings(this);
    }
    #endregion  //  ICloneable Members

    #region IIndicatorSettings Members

    [LocalizedDisplayName("IndicatorSetting_TextColor_DisplayName", "RouterManualControl")]
    [LocalizedDescription("IndicatorSetting_TextColor_Description", "RouterManualControl")]
    [LocalizedCategory("IndicatorSetting_Category", "RouterManualControl")]
    [DefaultValue(TextColorStringDefault)]
    public Color TextColor
    {
      get;
      set;
    }

    [LocalizedDisplayName("IndicatorSetting_TextFont_DisplayName", "RouterManualControl")]
    [LocalizedDescription("IndicatorSetting_TextFont_Description", "RouterManualControl")]
    [LocalizedCategory("IndicatorSetting_Category", "RouterManualControl")]
    [DefaultValue(TextFontStringDefault)]
    public Font TextFont
    {
      get;
      set;
    }

    [LocalizedDisplayName("IndicatorSetting_OverrideCmn_DisplayName", "RouterManualControl")]
    [LocalizedDescription("IndicatorSetting_OverrideCmn_Description", "RouterManualControl")]
    [LocalizedCategory("IndicatorSetting_Category", "RouterManualControl")]
    [DefaultValue(OverrideCmnSettingsDefault)]
    public bool OverrideCmnSettings
    {
      get;
      set;
    }
    #endregion  //  IIndicatorSettings Members
  }
}
