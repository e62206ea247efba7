/*
 * Stores one indicator's configuration as a custom value: a layout settings object and a meter
 * settings object, each wrapped in a SettingsObject keyed by a resource string. Save writes
 * LocationPath as Id, then serializes both inner objects into two named child nodes of the
 * container returned by base.Save. Load reads the same node names back from a "Data" child, or
 * falls back to a plain base load. The copy constructor and Clone build fresh wrappers around
 * cloned inner settings.
 */
using System;
using Solrovan;
using Solrovan.Serialization;
using MatrixTypes;
using D3API.Common;
using D3API.Common.Serializable;
using ControlSettings;

namespace RouterManualControl
{
  public class CommonIndicatorSettings : CustomValue, ICommonIndicatorSettings, ICloneable
  {
    #region     Private Members
    /// <summary>
    /// Both wrappers are created during construction and are only ever replaced by new wrappers, so
    /// they are never null. Load only swaps their Settings when a matching node exists; otherwise
    /// the constructor-made defaults remain.
    /// </summary>
    private ISettingsObject layoutSettings = new SettingsObject( Properties.Resources.IndicatorView, new ControlSettings.IndicatorSettings() );
    private ISettingsObject meterSettings  = new SettingsObject( Properties.Resources.IndicatorCalcParams, new MeterDataSettings() );
    #endregion  //  Private Members

    #region     ~tors
    public            CommonIndicatorSettings()
    {}

    public            CommonIndicatorSettings( CommonIndicatorSettings settings )
    {
      Id              = settings.Id;
      UserName        = settings.UserName;
      State           = settings.State;
      Deleted         = settings.Deleted;
      // The casts throw InvalidCastException if the source's inner Settings hold an object of
      // another type.
      layoutSettings  = new SettingsObject( Properties.Resources.IndicatorView, ((ControlSettings.IndicatorSettings) settings.IndicatorLayoutSettings.Settings).Clone() );
      meterSettings   = new SettingsObject( Properties.Resources.IndicatorCalcParams, ((MeterDataSettings) settings.IndicatorMeterSettings.Settings).Clone() );
    }
    #endregion  //  ~tors

    #region ICommonValueLocation Members
    public string LocationId
    {
      get { return CustomValueTypeName.IndicatorSettings; }
    }

    public string LocationPath
    {
      get { return string.Format( "{0}\\{1}", CustomValueTypeName.IndicatorSettings, Id ); }
    }
    #endregion  //  ICommonValueLocation Members

    #region ICommonIndicatorSettings Members
    public ISettingsObject IndicatorLayoutSettings
    {
      get { return layoutSettings; }
    }

    public ISettingsObject IndicatorMeterSettings
    {
      get { return meterSettings; }
    }
    #endregion  //  ICommonIndicatorSettings Members

    #region     Public Overriden Methods
    public override void Load(Solrovan.IValueContainer container)
    {
      IValueContainer valueContainer = container.FindNode("Data");
      if (valueContainer != null)
      {
        base.Load(valueContainer);
        VCSerializer vcs = new VCSerializer();
        // Child nodes are matched by exact name and any other node is ignored. If a name repeats,
        // the later node wins.
        foreach (IValueContainer it in valueContainer)
        {
          if (it.ContainerName == "default_indicator_settings")
          {
            layoutSettings.Settings = vcs.Deserialize<ControlSettings.IndicatorSettings>(it);
          }
          if (it.ContainerName == "default_meter_settings")
          {
            meterSettings.Settings = vcs.Deserialize<MeterDataSettings>(it);
          }
        }
      }
      else 
      {
        base.Load(container);
        // On this path a deleted record's id carries the location prefix. For example, with
        // LocationId L, a stored id of L\7 becomes 7. Replace removes every occurrence of the
        // prefix, not only a leading one.
        if (deleted)
        {
          id = id.Replace(string.Format("{0}\\", LocationId), "");
        }
      }
    }

    public override Solrovan.IValueContainer Save(Solrovan.IValueContainer cont)
    {
      // The full path is written as Id, not the bare Id; with LocationId L and Id 7 it is L\7.
      cont.SetValue("Id", LocationPath);
      IValueContainer valueContainer = base.Save(cont);
      IValueContainer layoutContainer = valueContainer.CreateNode("default_indicator_settings");
      IValueContainer meterContainer = valueContainer.CreateNode("default_meter_settings");
      VCSerializer vcs = new VCSerializer();
      vcs.Serialize(layoutSettings.Settings, layoutContainer);
      vcs.Serialize(meterSettings.Settings, meterContainer);
      return valueContainer;
    }

    #endregion  //  Public Overriden Methods

    #region ICloneable Members
    public object Clone()
    {
      return new CommonIndicatorSettings(this);
    }
    #endregion  //  ICloneable Members
  }
}
