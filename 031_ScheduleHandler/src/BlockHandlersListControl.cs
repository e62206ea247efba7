/*
 * A property page that edits the handler actions attached to a BlockHandlers object and shows them
 * in a checkable list. ObjectToGui fills a private working list with clones of the object's
 * actions. The toolbar and context menu then add, edit and remove entries in that list, and
 * GuiToObject copies clones back, so the object sees edits only when GuiToObject is called. The
 * working list can also be stored as a named preset in the data tree table or replaced by a stored
 * preset. After each change UpdateListView rebuilds every row from the working list, with each
 * row's Tag pointing at its action.
 */
using D3API.Common.BlockHandler;
using D3API.Common.Forms;
using Solrovan;
using Solrovan.Actions;
using Solrovan.Plugins;
using Solrovan.Sys;
using Solrovan.Unisex;
using D3API;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ScheduleHandler
{
  [Extender("BlockHandlerPropertyEditorExtender")]
  [DependsFrom(typeof(ExternalPlugin))]
  public partial class BlockHandlersListControl : UserControl, IBasePlugin, IPropertyWnd, IWindow
  {
    /// <summary>
    /// Working copy of the handler actions; the entries are clones, so the edited object stays as
    /// it was until GuiToObject copies them back.
    /// </summary>
    List<ActionWithArgument> HandlerSettingsList = new List<ActionWithArgument>();
    /// <summary>
    /// Taken from the edited object in ObjectToGui; the selector dialog and the argument factories
    /// read it, so adding or loading actions relies on ObjectToGui having run first.
    /// </summary>
    IExtenderSet Extenders;
    public BlockHandlersListControl()
    {
      InitializeComponent();
    }

    IPluginSite PluginSite;
    public void SetSite(IPluginSite site)
    {
      PluginSite = site;
    }

    public void Shutdown()
    {
      PluginSite = null;
    }

    /// <summary>
    /// Creates the window handle and attaches it to the host's parent window; any exception is
    /// turned into a false result instead of being rethrown.
    /// </summary>
    public bool CreateChildWnd(object parent_window)
    {
      try
      {
        CreateControl();
        WindowRelator.SetParent(this, parent_window);
      }
      catch (Exception)
      {
        return false;
      }
      return true;
    }

    public void SetWindowPosSize(int x, int y, int cx, int cy)
    {
      Location = new System.Drawing.Point(x, y);
      Size = new System.Drawing.Size(cx, cy);
    }

    public bool CanDestroyWindow()
    {
      return true;
    }

    public void DestroyWindow()
    {
      Dispose();
    }

    /// <summary>
    /// Data tree node under which presets are saved, listed and checked for duplicate names.
    /// </summary>
    const string RootDataTableNode = "SchedHandlerPresets";
    const string NewRootDataTableNode = "SchedHandlerPresets2";

    #region IPropertyWnd Members

    public virtual string PageId
    {
      get { return "BlockHandlersList"; }
    }

    public virtual string PageName
    {
      get { return Properties.Resources.Str_HandlersLabel; }
    }

    /// <summary>
    /// Handler type of the edited object, stamped onto the settings of newly created handlers.
    /// </summary>
    HandlerType HandlersType;
    /// <summary>
    /// Replaces the object's actions with clones of the working list, so later edits on the page
    /// don't reach what was stored. Returns false after logging when the argument is not
    /// BlockHandlers.
    /// </summary>
    public bool GuiToObject(object object_to_edit)
    {
      BlockHandlers bh = object_to_edit as BlockHandlers;
      if (bh == null)
      {
        DebugLog.DoDbgLog("BlockHandlerList", "HandlerParamsEdit", "GuiToObject. Bad arg type", EVT_LOG_TYPE.ELT_ERROR);
        return false;
      }
      bh.ExtenderActions.Clear();
      foreach (ActionWithArgument action in HandlerSettingsList)
      {
        bh.ExtenderActions.Add((ActionWithArgument)action.Clone());
      }
      return true;
    }

    /// <summary>
    /// Remembers the object's handler type and extenders, clones its actions into the working list
    /// and redraws. A wrong argument type is asserted and leaves the page unchanged.
    /// </summary>
    public void ObjectToGui(object object_to_edit)
    {
      BlockHandlers bh = object_to_edit as BlockHandlers;
      if (bh == null)
      {
        DigiException.AssertAndLog("Bad arg type. Object should be BlockHandlers");
        return;
      }
      
      HandlersType = bh.HandlerType;
      HandlerSettingsList.Clear();
      foreach (ActionWithArgument action in bh.ExtenderActions)
      {
        HandlerSettingsList.Add((ActionWithArgument)action.Clone());
      }
      
      Extenders = bh.AvailableExtenders;
      UpdateListView();
    }

    public virtual bool ValidateObject(object object_to_edit)
    {
      return true;
    }

    #endregion

    /// <summary>
    /// Rebuilds all rows: the first column shows the user name, followed by title and description,
    /// and the check box mirrors Enabled. Saving as a preset is possible only when there is at
    /// least one action.
    /// </summary>
    void UpdateListView()
    {
      HandlersListView.Items.Clear();
      foreach (ActionWithArgument action in HandlerSettingsList)
      {
        System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();
        item.Text = action.UserName;
        item.Checked = action.Enabled;
        item.SubItems.Add(action.ActionTitle);
        item.SubItems.Add(action.Description);
        item.Tag = action;
        HandlersListView.Items.Add(item);
      }
      SaveAsPresetToolStripButton.Enabled = HandlerSettingsList.Count > 0;
    }

    /// <summary>
    /// Edit and remove are enabled on both the toolbar and the context menu only while a row is
    /// selected.
    /// </summary>
    private void OnHandlersListSelectedIndexChanged(object sender, EventArgs e)
    {
      EditHandlerToolStripButton.Enabled =
        RemoveHandlerToolStripButton.Enabled =
        EditHandlerToolStripMenuItem.Enabled =
        RemoveHandlerToolStripMenuItem.Enabled =
        HandlersListView.SelectedItems.Count > 0;
    }

    /// <summary>
    /// Opens the property editor on the action's argument object, with the user name as its title
    /// field. On Cancel it returns false and the name is kept; otherwise the edited name is written
    /// back.
    /// </summary>
    bool DoActionSettingsEdit(ActionWithArgument action)
    {
      EditProp propForm = new EditProp(action.ActionArgument);
      propForm.Text = Properties.Resources.Str_HandlerEditorDlgTitle + action.ActionTitle;
      propForm.TitleText = Properties.Resources.Str_HandlerNameLabel;
      propForm.TitleValue = action.UserName;
      propForm.StartPosition = FormStartPosition.CenterParent;
      propForm.FormBorderStyle = FormBorderStyle.Sizable;
      propForm.MinimizeBox = false;
      propForm.MaximizeBox = false;
      propForm.MinimumSize = new System.Drawing.Size(515, 555);
      if (DialogResult.Cancel == propForm.ShowDialog())
        return false;
      action.UserName = propForm.TitleValue;
      return true;
    }

    /// <summary>
    /// Asks the user to pick an action and builds a new enabled entry with a fresh argument object,
    /// the action's UID, title and description. The entry is added only if the settings dialog is
    /// confirmed; actions without IActionWithArgs are logged and skipped.
    /// </summary>
    private void CreateHandlerToolStripButton_Click(object sender, EventArgs e)
    {
      BlockHandlersSelector actSelector = new BlockHandlersSelector(Extenders);
      if (DialogResult.OK != actSelector.ShowDialog())
        return;
      IAction action = actSelector.GetSelectedAction();
      if (!(action is IActionWithArgs))
      {
        DebugLog.DoDbgLog("BlockHandlerList", "HandlerParamsEdit", "Can`t fetch IActionWithArgs from action", EVT_LOG_TYPE.ELT_ERROR);
        return;
      }
      IActionWithArgs argsAction = (IActionWithArgs)action;
      ActionWithArgument actionWArgument = new ActionWithArgument();
      actionWArgument.ActionArgument = argsAction.CreateArgObject();
      actionWArgument.ActionID = action.Info.UID;
      actionWArgument.UserName = action.Info.Title;

      actionWArgument.Description = action.Info.Description;
      actionWArgument.ActionTitle = action.Info.Title;
      actionWArgument.Enabled = true;
      // Settings that implement IBlockHandlerSettings receive the page's handler type before they
      // are edited.
      if (actionWArgument.ActionArgument is D3API.Common.BlockHandler.IBlockHandlerSettings)
        (actionWArgument.ActionArgument as D3API.Common.BlockHandler.IBlockHandlerSettings).HandlerType = HandlersType;
      if (!DoActionSettingsEdit(actionWArgument))
        return;
      HandlerSettingsList.Add(actionWArgument);
      UpdateListView();
    }

    private void EditHandlerToolStripButton_Click(object sender, EventArgs e)
    {
      EditSelectedItemProperties();
    }

    /// <summary>
    /// Works on a clone, so cancelling leaves the original untouched; on OK the clone takes the
    /// original's index in the working list and the row's Tag.
    /// </summary>
    void EditSelectedItemProperties()
    {
      // It has to be one listitem selected maximum, so get the 1st one
      if (HandlersListView.SelectedItems.Count == 0)
        return;
      ListViewItem item = HandlersListView.SelectedItems[0];
      ActionWithArgument origAction = (ActionWithArgument)item.Tag;
      ActionWithArgument workAction = (ActionWithArgument)origAction.Clone();
      if (!DoActionSettingsEdit(workAction))
        return;
      // Update item in original list
      int index = HandlerSettingsList.IndexOf(origAction);
      // If the original is not in the list, nothing is replaced and the rebuild below shows the
      // old entry again.
      if (index >= 0)
      {
        HandlerSettingsList[index] = workAction;
        item.Tag = workAction;
      }
      UpdateListView();
    }

    private void RemoveHandlerToolStripButton_Click(object sender, EventArgs e)
    {
      if (HandlersListView.SelectedItems.Count == 0)
        return;
      // Rows carry their action in Tag, so removal finds the entry by reference.
      ActionWithArgument workAction = (ActionWithArgument)HandlersListView.SelectedItems[0].Tag;
      HandlerSettingsList.Remove(workAction);
      UpdateListView();
    }

    /// <summary>
    /// Asks for a preset name that must pass OnCheckPresetName, then writes each action as an
    /// "ActionWithArgs" node under an "ActionList" container. The XML is stored at
    /// RootDataTableNode\name, for example "SchedHandlerPresets\Daily"; its "&lt;ActionList&gt;"
    /// prefix is what loading checks for.
    /// </summary>
    private void SaveAsPresetToolStripButton_Click(object sender, EventArgs e)
    {
      EditStringItemForm editStringForm = new EditStringItemForm();
      editStringForm.OnCheckString += new CheckString(OnCheckPresetName);
      if (DialogResult.Cancel == editStringForm.ShowDialog())
        return;
      string presetName = editStringForm.StringName;
      IValueContainer handlerSettingsNodes = SolrovanEnvironment.ConfigurationImpl.CreateValueContainer("ActionList");
      foreach (ActionWithArgument action in HandlerSettingsList)
      {
        IValueContainer actionNode = handlerSettingsNodes.CreateNode("ActionWithArgs", "");
        action.Save(actionNode);
      }
      IValueContainerXmlSerialize serEngine = handlerSettingsNodes as IValueContainerXmlSerialize;
      MdbEngine.GetDataTreeTable().SetNode(String.Format("{0}\\{1}", RootDataTableNode, presetName), serEngine.SaveToXmlStr());
    }

    /// <summary>
    /// Any name is accepted while no presets exist; otherwise only in Create mode and only if no
    /// existing child has that StrId.
    /// </summary>
    bool OnCheckPresetName(string sString, EditStringItemForm.EditType editType)
    {
      List<DataTreeItem> presets = MdbEngine.GetDataTreeTable().GetChildren(RootDataTableNode);
      if (presets.Count == 0)
        return true;
      return editType == EditStringItemForm.EditType.Create && !presets.Exists(x => { return x.StrId == sString; });
    }
    /// <summary>
    /// The working list is cleared before the format is checked, so a preset that starts with
    /// neither known root leaves the list empty.
    /// </summary>
    private void SelectPresetToolStripButton_Click(object sender, EventArgs e)
    {
      PresetItemsForm form = new PresetItemsForm(RootDataTableNode);
      if (DialogResult.Cancel == form.ShowDialog())
        return;
      DataTreeItem dataTreeItem = form.PresetItem;
      if (dataTreeItem == null)
        return;
      HandlerSettingsList.Clear();
      ActionArgumentFactory factory = new ActionArgumentFactory(Extenders);
      // Older presets use a "<Settings>" root whose children hold ID, Name and UseHandler, where
      // UseHandler is an integer and any nonzero value means enabled. Entries whose argument lacks
      // IXmlStringSerializer are dropped.
      if (dataTreeItem.XmlVal.StartsWith("<Settings>"))
      {
        //Process the old-style presets in proprietary XML
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        // With no resolver, external resources referenced by the stored XML are not fetched during
        // parsing.
        doc.XmlResolver = null;
        doc.LoadXml(dataTreeItem.XmlVal);
        foreach (System.Xml.XmlNode node in doc.ChildNodes[0].ChildNodes)
        {
          string ActionID = node["ID"].InnerText;
          string ActionUserName = node["Name"].InnerText;
          bool enabled = Convert.ToBoolean(Convert.ToInt32(node["UseHandler"].InnerText));

          ActionWithArgument actionWArg = factory.CreateActionArgument(ActionID);
          actionWArg.UserName = ActionUserName;
          actionWArg.Enabled = enabled;
          IXmlStringSerializer xml = actionWArg.ActionArgument as IXmlStringSerializer;
          if (xml != null)
          {
            xml.FromXml(node);
            HandlerSettingsList.Add(actionWArg);
          }
        }
      }
      else if (dataTreeItem.XmlVal.StartsWith("<ActionList>"))
        LoadFromXMLString(dataTreeItem.XmlVal);
      UpdateListView();
    }

    /// <summary>
    /// Appends every "ActionWithArgs" child, loaded through the factory, to the working list; other
    /// child names are ignored and a child that fails to load is asserted and skipped. A string
    /// that cannot be parsed throws DigiException.
    /// </summary>
    void LoadFromXMLString(string serialized)
    {
      IValueContainerXmlSerialize serEngine = SolrovanEnvironment.ConfigurationImpl.CreateValueContainer("");
      if (! ((IXmlSerialize)serEngine).LoadFromXmlStr(serialized))
        throw new DigiException("Can not deserialize container from XML");
      if (serEngine == null)
        throw new DigiException("Can not find root node to deserialize");
      ActionArgumentFactory factory = new ActionArgumentFactory(Extenders);
      foreach (IValueContainer setting in serEngine)
      {
        if (setting.ContainerName == "ActionWithArgs")
        {
          ActionWithArgument act = ActionWithArgument.Load(setting, factory.CreateActionArgument);
          if (act == null)
            DigiException.AssertAndLog("Can not load action from node:" + setting.ContainerName);
          else
            HandlerSettingsList.Add(act);
        }
      }
    }

    /// <summary>
    /// While _enableCheck is false a toggle is reverted by restoring the current value; otherwise
    /// the new state is written to the row's action.
    /// </summary>
    private void OnHandlersListItemCheck(object sender, ItemCheckEventArgs e)
    {
      ListViewItem itemListItem = HandlersListView.Items[e.Index];
      if (itemListItem == null)
        return;
      if (_enableCheck == false)
      {
        e.NewValue = e.CurrentValue;
        return;
      }
      ((ActionWithArgument)itemListItem.Tag).Enabled = e.NewValue == CheckState.Checked;
    }


    /// <summary>
    /// Cleared on mouse down and set again on mouse up and double click; check events that arrive
    /// while it is false are undone.
    /// </summary>
    bool _enableCheck = true;
    /// <summary>
    /// Turns checking back on before opening the editor for the selected row.
    /// </summary>
    private void HandlersListView_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      _enableCheck = true;
      EditSelectedItemProperties();
    }

    private void HandlersListView_MouseDown(object sender, MouseEventArgs e)
    {
      _enableCheck = false;
    }

    private void HandlersListView_MouseUp(object sender, MouseEventArgs e)
    {
      System.Diagnostics.Trace.WriteLine("up");
      _enableCheck = true;
    }
  }
}
