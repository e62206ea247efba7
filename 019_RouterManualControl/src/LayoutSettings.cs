using System;
using Solrovan;

namespace RouterManualControl
{
  /// <summary>
  /// Settings name.
  /// </summary>
  public class LayoutSettingsType
  {
    #region ~tors
    /// <summary>
    /// Private constructor: this class only holds static name constants and is never instantiated.
    /// </summary>
    private LayoutSettingsType()
    {
    }
    #endregion  //  ~tors

    #region Public Propertyes
    /// <summary>
    /// Layout settings name.
    /// </summary>
    public static string CmnLayoutSettings
    {
      get
      {
        // These names are the keys LayoutSettingsFactory uses to pick the class, so changing one
        // breaks reading of stored layouts.
        return "CmnLayoutSettings";
      }
    }
    /// <summary>
    /// Splitter settings name.
    /// </summary>
    public static string SplitterSettings
    {
      get
      {
        return "SplitterSettings";
      }
    }
    /// <summary>
    /// Table column settings name.
    /// </summary>
    public static string TableColumnSettings
    {
      get
      {
        return "TableColumnSettings";
      }
    }

    /// <summary>
    /// Statusbar settings name.
    /// </summary>
    public static string StatusBarSettings
    {
      get
      {
        return "StatusBarSettings";
      }
    }

    /// <summary>
    /// Settings of user.
    /// </summary>
    public static string UserDefinedSettings
    {
      get
      {
        return "UserDefinedSettings";
      }
    }
    /// <summary>
    /// RouterManual UI settings name.
    /// </summary>
    public static string RouterManualUISettings
    {
      get
      {
        return "RouterManualUISettings";
      }
    }
    #endregion  // Public Propertyes
  }

  /// <summary>
  /// Settings of layout common.
  /// </summary>
  public class LayoutSettings : ILayoutSettings
  {
    #region Priv vars
    private int width;
    private int height;
    private string id = string.Empty;

    /// <summary>
    /// Id node name.
    /// </summary>
    private string idNodeName = "Id";
    /// <summary>
    /// Width node name.
    /// </summary>
    private string widthNodeName = "Width";
    /// <summary>
    /// Height node name.
    /// </summary>
    private string heightNodeName = "Height";
    #endregion  // Priv vars

    #region ~tors
    public LayoutSettings()
    {
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="id">setting id.</param>
    /// <param name="width">width.</param>
    /// <param name="height">height.</param>
    public LayoutSettings(string id, int width, int height)
    {
      this.id = id;
      this.width = width;
      this.height = height;
    }
    #endregion  //  ~tors

    #region ILayoutSettings members
    /// <summary>
    /// Setting identifier.
    /// </summary>
    public string Id
    {
      get
      {
        return id;
      }
      set
      {
        id = value;
      }
    }

    /// <summary>
    /// Setting type.
    /// </summary>
    public string SettingType
    {
      get
      {
        return LayoutSettingsType.CmnLayoutSettings;
      }
    }

    /// <summary>
    /// Width.
    /// </summary>
    public int Width
    {
      get
      {
        return width;
      }
      set
      {
        width = value;
      }
    }

    /// <summary>
    /// Height.
    /// </summary>
    public int Height
    {
      get
      {
        return height;
      }
      set
      {
        height = value;
      }
    }

    /// <summary>
    /// Load settings.
    /// </summary>
    /// <param name="container">Settings container.</param>
    public void Load(Solrovan.IValueContainer container)
    {
      // A null container leaves every value unchanged.
      if (container == null)
      {
        return;
      }

      // The cast throws if the stored Id is not a string; it sits outside the try block, so that
      // error reaches the caller.
      id = (string)container.GetValue(idNodeName);
      // A missing or non-numeric size is ignored, leaving the current values. If Width converts
      // but Height fails, Width is already updated.
      try
      {
        this.Width = Convert.ToInt32(container.GetValue(widthNodeName));
        this.Height = Convert.ToInt32(container.GetValue(heightNodeName));
      }
      catch
      {
      }
    }

    /// <summary>
    /// Save settings.
    /// </summary>
    /// <param name="container">Setting container.</param>
    public void Save(Solrovan.IValueContainer container)
    {
      container.SetValue(idNodeName, this.Id);
      container.SetValue(widthNodeName, this.Width);
      container.SetValue(heightNodeName, this.Height);
    }
    #endregion  // ILayoutSettings members
  }

  /// <summary>
  /// Splitter settings.
  /// </summary>
  public class SplitterSettings : ILayoutSettings
  {
    #region Priv vars
    /// <summary>
    /// Splitter distance.
    /// </summary>
    private int splitterDistance;
    private string id = string.Empty;

    /// <summary>
    /// Id node name.
    /// </summary>
    private string idNodeName = "Id";
    /// <summary>
    /// Splitter distance node name.
    /// </summary>
    private string splitterDistanceNodeName = "SplitterDistance";
    #endregion  // Priv vars

    #region ~tors

    /// <summary>
    /// Class constructor.
    /// </summary>
    public SplitterSettings()
    {
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="id">settings id.</param>
    /// <param name="splitterDistance">Splitter distance.</param>
    public SplitterSettings(string id, int splitterDistance)
    {
      this.id = id;
      this.splitterDistance = splitterDistance;
    }
    #endregion  //  ~tors

    #region ILayoutSettings members
    /// <summary>
    /// Setting id.
    /// </summary>
    public string Id
    {
      get
      {
        return id;
      }
      set
      {
        id = value;
      }
    }

    /// <summary>
    /// Setting type.
    /// </summary>
    public string SettingType
    {
      get
      {
        return LayoutSettingsType.SplitterSettings;
      }
    }

    /// <summary>
    /// Splitter distance.
    /// </summary>
    public int SplitterDistance
    {
      get
      {
        return splitterDistance;
      }
      set
      {
        splitterDistance = value;
      }
    }

    /// <summary>
    /// Load settings.
    /// </summary>
    /// <param name="container">Seetings container.</param>
    public void Load(Solrovan.IValueContainer container)
    {
      if (container == null)
      {
        return;
      }
      id = (string)container.GetValue(idNodeName);
      try
      {
        // A missing value converts to 0, since Convert.ToInt32(null) gives 0.
        splitterDistance = Convert.ToInt32(container.GetValue(splitterDistanceNodeName));
      }
      catch
      {
      }
    }

    /// <summary>
    /// Save settings.
    /// </summary>
    /// <param name="container">Seetings container.</param>
    public void Save(Solrovan.IValueContainer container)
    {
      container.SetValue(idNodeName, this.Id);
      container.SetValue(splitterDistanceNodeName, this.splitterDistance);
    }
    #endregion  // ILayoutSettings members
  }

  /// <summary>
  /// Table column settings.
  /// </summary>
  public class TableColumnSettings : ILayoutSettings
  {
    #region Priv vars

    private int width;
    private string id = string.Empty;
    /// <summary>
    /// -1 marks a column with no stored position.
    /// </summary>
    private int index = -1;
    private bool visible = true;

    /// <summary>
    /// Id node name.
    /// </summary>
    private string idNodeName = "Id";
    /// <summary>
    /// Table column width node name.
    /// </summary>
    private string columnWidthNodeName = "Width";
    /// <summary>
    /// Table column index node name.
    /// </summary>
    private string columnIndexNodeName = "Index";
    /// <summary>
    /// Table column visible node name.
    /// </summary>
    private string columnVisibleNodeName = "Visible";
    #endregion  // Priv vars

    #region ~tors

    /// <summary>
    /// Class constructor.
    /// </summary>
    public TableColumnSettings()
    {
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="id">settings id.</param>
    /// <param name="width">Column width.</param>
    /// <param name="index">Column index.</param>
    /// <param name="visible">Visible.</param>
    public TableColumnSettings(string id, int width, int index, bool visible)
    {
      this.id = id;
      this.width = width;
      this.index = index;
      this.visible = visible;
    }
    #endregion  //  ~tors

    #region ILayoutSettings members
    /// <summary>
    /// Setting id.
    /// </summary>
    public string Id
    {
      get
      {
        return id;
      }
      set
      {
        id = value;
      }
    }

    /// <summary>
    /// Setting type.
    /// </summary>
    public string SettingType
    {
      get
      {
        return LayoutSettingsType.TableColumnSettings;
      }
    }

    /// <summary>
    /// Table column width.
    /// </summary>
    public int Width
    {
      get
      {
        return width;
      }
      set
      {
        width = value;
      }
    }

    /// <summary>
    /// Table column index.
    /// </summary>
    public int Index
    {
      get
      {
        return index;
      }
      set
      {
        index = value;
      }
    }

    /// <summary>
    /// Table column visible .
    /// </summary>
    public bool Visible
    {
      get
      {
        return visible;
      }
      set
      {
        visible = value;
      }
    }

    /// <summary>
    /// Load settings.
    /// </summary>
    /// <param name="container">Seetings container.</param>
    public void Load(Solrovan.IValueContainer container)
    {
      if (container == null)
      {
        return;
      }
      id = (string)container.GetValue(idNodeName);
      try
      {
        // A missing width or index becomes 0. If Width fails to convert, Index and Visible are not
        // read.
        this.Width = Convert.ToInt32(container.GetValue(columnWidthNodeName));
        this.Index = Convert.ToInt32(container.GetValue(columnIndexNodeName));
        object visible = container.GetValue(columnVisibleNodeName);
        if (visible != null)
        {
          // Read through an integer: a stored 0 means hidden and any other number means visible. A
          // missing value keeps the default of true.
          this.Visible = Convert.ToBoolean(Convert.ToInt32(visible));
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Save settings.
    /// </summary>
    /// <param name="container">Seetings container.</param>
    public void Save(Solrovan.IValueContainer container)
    {
      container.SetValue(idNodeName, this.Id);
      container.SetValue(columnWidthNodeName, this.Width);
      container.SetValue(columnIndexNodeName, this.Index);
      // Written as a bool, yet read back through Convert.ToInt32; a bool converts to 0 or 1, so
      // both forms load.
      container.SetValue(columnVisibleNodeName, this.Visible);
    }
    #endregion  // ILayoutSettings members
  }

  /// <summary>
  /// Statusbar settings.
  /// </summary>
  public class StatusbarSettings : ILayoutSettings
  {
    #region Priv vars
    private string id = string.Empty;
    private bool visible = true;

    /// <summary>
    /// Id node name.
    /// </summary>
    private string idNodeName = "Id";
    /// <summary>
    /// Visible node name.
    /// </summary>
    private string visibleNodeName = "Visible";
    #endregion  // Priv vars

    #region ~tors

    /// <summary>
    /// Class constructor.
    /// </summary>
    public StatusbarSettings()
    {
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="id">settings id.</param>
    /// <param name="visible">Visible.</param>
    public StatusbarSettings(string id, bool visible)
    {
      this.Id = id;
      this.Visible = visible;
    }
    #endregion  //  ~tors

    #region ILayoutSettings members
    /// <summary>
    /// Setting id.
    /// </summary>
    public string Id
    {
      get
      {
        return id;
      }
      set
      {
        id = value;
      }
    }

    /// <summary>
    /// Setting type.
    /// </summary>
    public string SettingType
    {
      get
      {
        return LayoutSettingsType.StatusBarSettings;
      }
    }

    /// <summary>
    /// Statusbar visible.
    /// </summary>
    public bool Visible
    {
      get
      {
        return visible;
      }
      set
      {
        visible = value;
      }
    }

    /// <summary>
    /// Load settings.
    /// </summary>
    /// <param name="container">Seetings container.</param>
    public void Load(Solrovan.IValueContainer container)
    {
      if (container == null)
      {
        return;
      }
      id = (string)container.GetValue(idNodeName);
      try
      {
        // A missing value converts to 0 and so hides the status bar, unlike the column settings,
        // which keep true.
        visible = Convert.ToBoolean(Convert.ToInt32(container.GetValue(visibleNodeName)));
      }
      catch
      {
      }
    }

    /// <summary>
    /// Save settings.
    /// </summary>
    /// <param name="container">Seetings container.</param>
    public void Save(Solrovan.IValueContainer container)
    {
      container.SetValue(idNodeName, this.Id);
      container.SetValue(visibleNodeName, this.Visible);
    }
    #endregion  // ILayoutSettings members
  }

  /// <summary>
  /// User settings.
  /// </summary>
  public class UserDefinedSettings : ILayoutSettings
  {
    #region Priv vars
    /// <summary>
    /// Setting value.
    /// </summary>
    private object settingsValue;

    /// <summary>
    /// Id node name.
    /// </summary>
    private string idNodeName = "Id";
    
    private string settingsId = string.Empty;
    #endregion  // Priv vars

    /// <summary>
    /// Class constructor.
    /// </summary>
    public UserDefinedSettings()
    {
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="id">settings id.</param>
    /// <param name="value">Puinter to settings value.</param>
    public UserDefinedSettings(string id, object value)
    {
      this.settingsId = id;
      this.settingsValue = value;
    }

    #region ILayoutSettings members
    /// <summary>
    /// Setting id.
    /// </summary>
    public string Id
    {
      get
      {
        return settingsId;
      }
      set
      {
        settingsId = value;
      }
    }

    /// <summary>
    /// Setting type.
    /// </summary>
    public string SettingType
    {
      get
      {
        return LayoutSettingsType.UserDefinedSettings;
      }
    }

    /// <summary>
    /// Setting value.
    /// </summary>
    public object SettingsValue
    {
      get
      {
        return settingsValue;
      }
      set
      {
        settingsValue = value;
      }
    }

    /// <summary>
    /// Load settings.
    /// </summary>
    /// <param name="container">Seetings container.</param>
    public void Load(Solrovan.IValueContainer container)
    {
      if (container == null)
      {
        return;
      }

      // The stored id is also the name of the node that holds the value, so the id must be a valid
      // node name.
      settingsId = Convert.ToString(container.GetValue(idNodeName));
      try
      {
        // Only integer values are read back; a value that does not convert leaves the previous one
        // in place.
        settingsValue = Convert.ToInt32(container.GetValue(settingsId));
      }
      catch
      {
      }
    }

    /// <summary>
    /// Save settings.
    /// </summary>
    /// <param name="container">Seetings container.</param>
    public void Save(Solrovan.IValueContainer container)
    {
      container.SetValue(idNodeName, this.settingsId);
      // The value is stored under a node named by the id itself, next to the Id node.
      container.SetValue(settingsId, settingsValue);
    }
    #endregion  // ILayoutSettings members
  }

  /// <summary>
  /// RouterManual UI settings.
  /// </summary>
  public class MatrixUISettings : ILayoutSettings
  {
    #region Priv vars
    /// <summary>
    /// Panel view direction.
    /// </summary>
    private MainPanelViewDirection viewDirection;
    private string id = string.Empty;

    /// <summary>
    /// Id node name.
    /// </summary>
    private string idNodeName = "Id";
    /// <summary>
    /// Panel view direction node name.
    /// </summary>
    private string viewDirectionNodeName = "ViewDirection";
    #endregion  // Priv vars

    #region ~tors

    /// <summary>
    /// Class constructor.
    /// </summary>
    public MatrixUISettings()
    {
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="layoutId">Setting id.</param>
    public MatrixUISettings(string layoutId)
    {
      this.id = layoutId;
    }
    #endregion  //  ~tors

    #region ILayoutSettings members
    /// <summary>
    /// Setting id.
    /// </summary>
    public string Id
    {
      get
      {
        return id;
      }
      set
      {
        id = value;
      }
    }

    /// <summary>
    /// Panel view direction.
    /// </summary>
    public MainPanelViewDirection ViewDirection
    {
      get
      {
        return viewDirection;
      }
      set
      {
        viewDirection = value;
      }
    }

    /// <summary>
    /// Setting type.
    /// </summary>
    public string SettingType
    {
      get
      {
        return LayoutSettingsType.RouterManualUISettings;
      }
    }

    /// <summary>
    /// Load settings.
    /// </summary>
    /// <param name="container">Seetings container.</param>
    public void Load(Solrovan.IValueContainer container)
    {
      if (container == null)
      {
        return;
      }
      id = (string)container.GetValue(idNodeName);
      try
      {
        // The integer is cast without a range check, so an undefined number becomes an unnamed
        // enum value.
        ViewDirection = (MainPanelViewDirection)Convert.ToInt32(container.GetValue(viewDirectionNodeName));
      }
      catch
      {
      }
    }

    /// <summary>
    /// Save settings.
    /// </summary>
    /// <param name="container">Seetings container.</param>
    public void Save(Solrovan.IValueContainer container)
    {
      container.SetValue(idNodeName, this.Id);
      // Stored as an integer, so renumbering MainPanelViewDirection changes the meaning of saved
      // layouts.
      container.SetValue(viewDirectionNodeName, Convert.ToInt32(this.ViewDirection));
    }
    #endregion  // ILayoutSettings members
  }

  /// <summary>
  /// Layout settings factory.
  /// </summary>
  public class LayoutSettingsFactory
  {
    #region ~tors
    private LayoutSettingsFactory()
    {
    }
    #endregion  //  ~tors

    /// <summary>
    /// Creates a settings instance by name.
    /// </summary>
    /// <param name="layoutName">Layout name.</param>
    /// <returns>Setting instance.</returns>
    public static ILayoutSettings CreateInstance(string layoutName)
    {
      if (layoutName == LayoutSettingsType.CmnLayoutSettings)
      {
        return new LayoutSettings();
      }
      if (layoutName == LayoutSettingsType.SplitterSettings)
      {
        return new SplitterSettings();
      }
      if (layoutName == LayoutSettingsType.TableColumnSettings)
      {
        return new TableColumnSettings();
      }
      if (layoutName == LayoutSettingsType.StatusBarSettings)
      {
        return new StatusbarSettings();
      }
      if (layoutName == LayoutSettingsType.UserDefinedSettings)
      {
        return new UserDefinedSettings();
      }
      if (layoutName == LayoutSettingsType.RouterManualUISettings)
      {
        return new MatrixUISettings();
      }
      // An unknown or null name falls back to the common size settings instead of failing.
      return new LayoutSettings();
    }
  }
}
